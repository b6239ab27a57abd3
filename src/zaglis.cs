/*
 * Drives one money-stealing enemy: it walks straight toward cell 50,50, and once its child trigger
 * touches an object tagged "maja" it stays and takes 10 money each second. Hits lower its health
 * of 6 through reducehp; at zero it reports the death to the enemy handler, plays its death
 * animation and is destroyed a second later.
 */
using System;
using UnityEngine;

public class zaglis : MonoBehaviour
{
    public generate maphandler;
    public Rigidbody2D zaglitis; 
    public Animator anim;
    public playermovement player;
    public enemyhandler enemies;
    public CapsuleCollider2D thiscol;

    private float x;
    private float y;

    private int xg;
    private int yg;

    private int state;

    public AudioSource deaths;
    public AudioSource stealss;
    public AudioSource aus;

    public float speed;
    public int health;

    private float stealtime;
    private float deathtime;
    private float stealspeed=1000;
    private float deathspeed=1000;



    // Start is called before the first frame update
    void Start()
    {
        deathtime=0;
        stealtime=0;
        health=6;
        state=0;
        speed=0.4f;
        x=transform.position.x;
        y=transform.position.y;
        // Cell 50,50 is world point 11,11, the fixed goal of every thief.
        xg=50;
        yg=50;
    }

    public void reducehp(int amount){
        health=health-amount;
        if (health<=0){
            deaths.Play();
            die();
        } else {
            aus.Play();
        }
    }

    /// <summary>
    /// A dying thief stays dying; otherwise a trigger touch starts stealing.
    /// </summary>
    public void startstealing(){
        if (state!=2){
            state=1;
        }
    }

    public void die(){
        enemies.gotkilled();
        state=2;
    }

    void facedir(float angle)
    {
        zaglitis.SetRotation(angle);
    }

    private float radtodeg(float x,float y){
        double offset=0;
        if (y==0)
        {
            y=0.000001f;
        }

        double arctan=Math.Atan(x/y);
        double ang = 360f/(2*Math.PI)*arctan;
        if (y<0){
            offset = 180;
        } else {
            offset = 0;
        }
        return -(float)(ang+offset);
    }

    void FixedUpdate()
    {

        x=transform.position.x;
        y=transform.position.y;

        int xd=(int)((x+0.11)/0.22);
        int yd=(int)((y+0.11)/0.22);

        float goalx=0.22f*xg-x;
        float goaly=0.22f*yg-y;

        if (state==0)
        {
            //iet kuramjau
            anim.Play("lavas");
            float normal=(float)Math.Sqrt(goalx*goalx+goaly*goaly);
            zaglitis.velocity=new Vector3(speed*goalx/normal , speed*goaly/normal , 0);
            facedir(this.radtodeg(zaglitis.velocity.x , zaglitis.velocity.y)); 
            // Both timers follow the clock while walking, so the first theft comes 1000 ms after
            // stealing starts.
            stealtime=Time.time*1000;
            deathtime=Time.time*1000;
        }

        if (state==1)
        {
            //zaaga
            
            anim.speed=0.7f;
            anim.Play("zog");

            // Example: 3.5 seconds of stealing takes 30 money, one cut each time 1000 ms pass
            // since the last.
            if (stealspeed<Time.time*1000-stealtime){
                stealss.Play();
                player.money=player.money-10;
                stealtime=Time.time*1000;
            }

            
            deathtime=Time.time*1000;
        }

        if (state==2)
        {
            // Disabling the collider takes the dying body out of contact while its death animation
            // plays for 1000 ms.
            thiscol.enabled=false;
            anim.Play("beigts");
            if (deathspeed<Time.time*1000-deathtime){
                
                Destroy(this.gameObject);
            }
        }
    }
}
