using UnityEngine;

public class stealtrig : MonoBehaviour
{

    private zaglis parentScript;

    // Start is called before the first frame update
    void Start()
    {
        this.parentScript = transform.parent.GetComponent<zaglis>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a collider tagged maja starts stealing; in zaglis only death ends it.
        if (collision.tag=="maja")
        {
            parentScript.startstealing();
        }
    }
    
}
