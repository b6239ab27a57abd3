/*
 * Drives one field-eating enemy on the physics step: it walks to a random field cell from the
 * map's list and removes it after eating there for three seconds. Child triggers report blocking
 * through fronttrig, frontstop, sidetrig and sidestop, moving it between walking, turning in place
 * and moving along its new heading. A repeating timer returns it to walking. Damage arrives
 * through reducehp, and death reports once to the enemy handler before the object is destroyed.
 */
using System;
using System.Linq;
using UnityEngine;

public class cuuks : MonoBehaviour
{
    public generate maphandler;
    public GameObject field;
    public Rigidbody2D cuks;
    public enemyhandler enemies;
    public CapsuleCollider2D thiscol;
    public Animator anim;
    private float rotspeed=7f;

    private float x;
    private float y;

    private int xg;
    private int yg;

    /// <summary>
    /// State 4, set only by die, is never left, since every other switch needs a different current
    /// state.
    /// </summary>
    private int state;
    //0: move to
    //1: look for defences
    //2: go around defences
    //3: destroy defences


    public AudioSource aus;
    public AudioSource deaths;
    public AudioSource eats;

    public float speed;
    private bool front;
    private bool side;

    public int health;

    private int goalnum;

    private float deathspeed=1000;
    private float deathtime;
    private float eatspeed=3000;
    private float eattime;
    private bool eating;


    // Start is called before the first frame update
   
    void Start()
    {
        eating=false;
        deathtime=Time.time*1000;
        eattime=Time.time*1000;
        health=4;
        front=false;
        side=false;
        state=0;
        speed=0.5f;
        x=transform.position.x;
        y=transform.position.y;
        int xd=(int)((x+0.11)/0.22);
        int yd=(int)((y+0.11)/0.22);
        (xg,yg)=finddest(xd,yd);
        // After one second and then every three, any avoidance or eating state returns to walking;
        // in the goal cell the next step restores eating before the walking branch runs.
        InvokeRepeating("changestate", 1.0f, 3.0f);
    }

    void changestate(){
        if (state!=4){
            state=0;
        }
    }

    /// <summary>
    /// Fields are stored as x*1000+y strings, so the starting field "48048" parses to 48 and 48;
    /// with no fields left, cell 49,49 is returned.
    /// </summary>
    public (int,int) finddest(int x, int y)
    {
        int num=maphandler.fields.Count();
        if (num==0){
            return (49, 49);
        }
        int i=UnityEngine.Random.Range(0,num);
        goalnum=i;
        int destx=int.Parse(maphandler.fields[i])/1000;
        int desty=int.Parse(maphandler.fields[i])%1000;
        return (destx,desty);
    }

    public void reducehp(int amount){
        health=health-amount;
        if (health<=0){
            die();
        } else {
            aus.Play();
        }
    }

    public void fronttrig(){
        if (state==0){
            state=1;
        }
        front=true;
    }
    public void frontstop(){
        front=false;
        if (state==1){
            if (side){
                state=2;
            }
        }
    }

    /// <summary>
    /// The state check keeps a second hit during the death animation from lowering the enemy count
    /// again.
    /// </summary>
    public void die(){
        if (state!=4){
            deaths.Play();
            enemies.gotkilled();
            state=4;
        }
        
    }

    public void sidestop(){
        side=false;
        if (state==2){
            state=0;
        }

    }
    public void sidetrig(){
        side=true;
        if (state==1){
            if (!front){
                state=2;
            }
        }
    }


    void facedir(float angle)
    {
        cuks.SetRotation(angle);
    }

    /// <summary>
    /// Turns a velocity into a rotation where 0 faces up: (0,1) gives 0, (1,0) hits the tiny y
    /// guard so atan is near 90 and the result -90, and (0,-1) adds 180 for -180.
    /// </summary>
    private float radtodeg(float x,float y){
        double offset=0;
        if (y==0)
        {
            y=0.000001f;
        }

        double arctan=Math.Atan(x/y);
        double ang = 360/(2*Math.PI)*arctan;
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



        if (state==4){
            //mirst
            thiscol.enabled=false;
            anim.Play("mirst");
            
            // deathtime stops being refreshed once dying, so destruction comes about 1000 ms after
            // the last living step.
            if (deathspeed<Time.time*1000-deathtime){
                Destroy(this.gameObject);
            }



        } else {

            deathtime=Time.time*1000;

            // Once the goal field is gone from the list, eaten or removed otherwise, a new random
            // goal is picked.
            if (maphandler.fields.IndexOf((xg*1000+yg).ToString())==-1){
            (xg,yg)=finddest(xd,yd);
            }


            

            // Checked before the branches, so the walking branch never divides by a near-zero
            // distance inside the goal cell.
            if (xd==xg&&yd==yg){
                state=3;
            }
            
            
            
            
            
            if (state==0){
                anim.speed=1f;
                anim.Play("move");
                eattime=Time.time*1000;
                //iet uz goalx
                float normal=(float)Math.Sqrt(goalx*goalx+goaly*goaly);
                cuks.velocity=new Vector3(speed*goalx/normal , speed*goaly/normal , 0);
                facedir(this.radtodeg(cuks.velocity.x , cuks.velocity.y)); 
            }


            if (state==1){
                anim.speed=1f;
                anim.Play("move");
                eattime=Time.time*1000;

                cuks.transform.eulerAngles=new Vector3(0,0,cuks.transform.eulerAngles.z-rotspeed);
            }

            if (state==2){
                anim.speed=1f;
                anim.Play("move");
                eattime=Time.time*1000;
                //brauc pa virziena kuram esi pagrieties + 90grd
                double siderad=Math.PI*(cuks.transform.eulerAngles.z+90)/180;

                float yvel=speed*(float)Math.Sin(siderad);
                float xvel=speed*(float)Math.Cos(siderad);
                
                cuks.velocity=new Vector3(xvel,yvel , 0);
            }


            if (state==3){
                if (xd!=xg||yd!=yg){
                    //in case some fool already destroyed and changed the map
                    state=0;
                    eats.Stop();
                    eating=false;

                } else {
                    anim.speed=0.3f;
                    anim.Play("eed");
                    if (eating==false){
                        eats.Play();
                        eating=true;
                    }


                    // eattime was refreshed on every non-eating step, so the field goes 3000 ms
                    // after eating began; next step a new goal is chosen and the mismatch branch
                    // stops eating.
                    if (eatspeed<Time.time*1000-eattime){
                        
                        maphandler.removestruct(xd,yd);
                        
                        
                        
                    }
                }
            }
        
        }
    }
}
