using UnityEngine;

/// <summary>
/// Forwards the front sensor's trigger enter and exit, for any collider, to the parent cuuks.
/// </summary>
public class frontcol : MonoBehaviour
{
    private cuuks parentScript;

    // Start is called before the first frame update
    void Start()
    {
        this.parentScript = transform.parent.GetComponent<cuuks>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        parentScript.fronttrig();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        parentScript.frontstop();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
