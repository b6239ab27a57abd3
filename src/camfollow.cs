/*
 * Each frame places the camera three quarters of the way from the mouse's world point to the
 * player, e.g. player x 4 and mouse x 8 give x 5, with z kept at -10.
 */
using UnityEngine;

public class camfollow : MonoBehaviour
{
    public Camera cam;
    public Rigidbody2D player;

    // Use this for initialization
    void Start()
    {
        cam.GetComponent<AudioListener>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mpos=cam.ScreenToWorldPoint(Input.mousePosition);
        Vector3 ppos=player.transform.position;

        Vector3 newpos=new Vector3((3*ppos.x+mpos.x)/4,(3*ppos.y+mpos.y)/4 , -10f);

        cam.transform.position=newpos;

        
    }
}
