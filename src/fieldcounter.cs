using UnityEngine;

public class fieldcounter : MonoBehaviour
{

    public int Fields;
    // Use this for initialization
    void Start()
    {
        Fields=0;
    }

    /// <summary>
    /// Only ever grows; Start sets it to zero.
    /// </summary>
    public void add()
    {
            Fields+=1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
