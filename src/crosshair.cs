/*
 * Moves a cursor to the mouse each frame and, while the player builds, snaps a preview to the grid
 * cell under the mouse with the image and turn of the selected tool.
 */
using UnityEngine;

public class crosshair : MonoBehaviour
{
    public Camera cam;
    public GameObject cross;
    public playermovement player;

    public GameObject highlight;
    public SpriteRenderer high;

    public Sprite krusts;
    public Sprite wall;
    public Sprite Field;

    private int highlighter;

    void Start()
    {
        highlighter=0;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mpos=cam.ScreenToWorldPoint(Input.mousePosition);
        cross.transform.position=new Vector3(mpos.x,mpos.y , -6f);
        highlighter=player.weapon;


        if (player.buildphase)
        {
            // Adding half of the 0.22 cell before truncating rounds non-negative positions to the
            // nearest cell, e.g. x 0.30 gives 0.41/0.22 = 1.86, so cell 1 at 0.22.
            int x=(int)((mpos.x+0.11)/0.22);
            int y=(int)((mpos.y+0.11)/0.22);
            highlight.transform.position=new Vector3(0.22f*x , 0.22f*y , -6f);

            if (highlighter==0||highlighter==1){
                highlight.transform.eulerAngles=new Vector3(0,0,0);
                high.sprite=krusts;
            }

            if (highlighter==2){
                highlight.transform.eulerAngles=new Vector3(0,0,0);
                high.sprite=wall;
            }

            if (highlighter==3){
                high.sprite=wall;
                highlight.transform.eulerAngles=new Vector3(0,0,90);
            }

            if (highlighter==4){
                highlight.transform.eulerAngles=new Vector3(0,0,0);
                high.sprite=Field;
            }


        } else {
            // In the fight phase the preview is parked at a fixed point rather than hidden.
            highlight.transform.position=new Vector3(-1.66f , -1.22f , -6f);
        }
    }
}
