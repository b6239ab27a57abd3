using UnityEngine;

/// <summary>
/// Forwards the side sensor's trigger enter and exit to the parent cuuks; together with the front
/// sensor it drives the avoid states.
/// </summary>
public class sidecol : MonoBehaviour
{

    private cuuks parentScript;

    // Start is called before the first frame update
    void Start()
    {
        this.parentScript = transform.parent.GetComponent<cuuks>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        parentScript.sidetrig();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        parentScript.sidestop();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
