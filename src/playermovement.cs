/*
 * Reads keyboard and mouse each frame to move the player, pick a tool and act on clicks, and keeps
 * the HUD numbers current. While building, clicks spend money to change the map cell under the
 * mouse. Pressing G starts the fight phase, where enemyhandler spawns enemies and clicks damage
 * whatever the hit box touches, until enemyhandler calls startbuildphase. Facing and animation
 * speed follow the body's velocity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playermovement : MonoBehaviour
{
    public Camera cam;
    public Rigidbody2D player;      
    public Animator plan;
    public generate maphandler;
    public fieldcounter field;

    public Text h;
    public Text m;
    public Text e;
    public Text etxt;

    public hit hitterbox;
    public Image UIaxe;
    public Image UIhammer;
    public Image UIfenceh;
    public Image UIfencev;
    public Image UIfield;

    public enemyhandler enemies;
    public float attacklength;
    private float attacktime;
    public AudioSource woosh;

    public int weapon;
    public bool buildphase;
    public int health;
    public int money;

    private float speed;
    public AudioSource build;
    public AudioSource bre;

    /// <summary>
    /// Grid cell size, matching the 0.22 spacing used by the map and enemies.
    /// </summary>
    double objsize=0.22;

    // Start is called before the first frame update
    void Start()
    {
        etxt.color = new Color(1f, 0.625f, 0f, 0f);
        e.color = new Color(1f, 0.625f, 0f, 0f);
        // weapon still holds its default 0 here, so the axe icon is lit, as it is by the
        // selectweapon(1) after it.
        startbuildphase();
        selectweapon(1);
        health=100;
        money=250;
        weapon=0;
        speed=0.5f;
        plan.Play("move", 0, 0.0f);
    }

    public void startbuildphase(){
        etxt.color = new Color(1f, 0.625f, 0f, 0f);
        e.color = new Color(1f, 0.625f, 0f, 0f);
        this.buildphase=true;
        // Tool n is stored as weapon n-1 but passed as n, so weapon+1 relights the icon of the
        // tool kept from the last build phase.
        selectweapon(weapon+1);
    }
    void stopbuildphase()
    {
        // Holding G calls this every frame; the guard starts only one fight.
        if (buildphase){
            etxt.color = new Color(1f, 0.625f, 0f, 1f);
            e.color = new Color(1f, 0.625f, 0f, 1f);
            this.buildphase=false;
            selectweapon(0);
            enemies.startfight();
        }
    }

    void selectweapon(int sel)
    {
        float opac=0.5f;
        Image[] weapons={UIaxe,UIhammer,UIfenceh,UIfencev,UIfield};

        // 0 dims all five icons to half opacity; any other value also lights icon sel-1 fully.
        if (sel==0){
            for (int i=0 ; i<weapons.Length ; i++)
            {
                weapons[i].color=new Color(1,1,1 , opac);
            }
            
        } else {
            for (int i=0 ; i<weapons.Length ; i++)
            {
                weapons[i].color=new Color(1,1,1 , opac);
            }
            weapons[sel-1].color=new Color(1,1,1 , 1);
        }
    }

    void moveup()
    {
        // Each key sets only one velocity component, so two keys combine into a diagonal of 0.5 on
        // each axis.
        player.velocity = new Vector3(player.velocity.x, speed, 0);
    }

    void movedown()
    {
        player.velocity = new Vector3(player.velocity.x, -speed, 0);
    }


    void moveleft()
    {
        player.velocity = new Vector3(-speed, player.velocity.y, 0);
    }

    void moveright()
    {
        player.velocity = new Vector3( speed, player.velocity.y, 0);
    }

    void facedir(float angle)
    {
        player.SetRotation(angle);
    }

    private void mouseclick(Vector3 pos)
    {
        if (this.buildphase)
        {
            int x=(int)((pos.x+objsize/2)/objsize);
            int y=(int)((pos.y+objsize/2)/objsize);

            // Money is checked before the map call, so nothing changes when too poor; clearing
            // costs 50, a wall 100, a field 150, the hammer nothing.
            if (weapon==0 && money>=50 && maphandler.cutdown(x,y)){
                    bre.Play();
                    this.money=this.money-50;
            }

            if (weapon==1){
                if (maphandler.removestruct(x,y)){
                    maphandler.removestruct(x,y);
                    bre.Play();
                }
                
            }

            if (weapon==2 && money>=100 && this.maphandler.addwallh(x,y)){
                    this.build.Play();
                    this.money=this.money-100;
            }

            if (weapon==3 && money>=100 && this.maphandler.addwallv(x,y)){
                    this.build.Play();
                    this.money=this.money-100;
            }

            if (weapon==4 && money>=150 && this.maphandler.addfield(x,y)){
                    this.build.Play();
                    this.money=this.money-150;
            }
            
        }

        if (!this.buildphase)
        {
            // Every collider in the hit box takes 2 damage, so a field eater with 4 health dies on
            // the second hit and a thief with 6 on the third.
            List<Collider2D> cols=this.hitterbox.GetColliders();
            // attacktime keeps the hit animation running until attacklength milliseconds pass,
            // checked in Update.
            this.attacktime=Time.time*1000;
            woosh.Play();
            plan.speed=1;
            plan.Play("hit");
            for (int i=0 ; i<cols.Count ; i++)
            {
                GameObject hitobject=cols[i].gameObject;
                if (hitobject.tag=="cukulis")
                {
                    cuuks cukulis =hitobject.GetComponent<cuuks>();
                    cukulis.reducehp(2);
                }
                if (hitobject.tag=="zags")
                {
                    zaglis zagulis =hitobject.GetComponent<zaglis>();
                    zagulis.reducehp(2);
                }
            }             
        }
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

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("w"))
        {
            moveup();
        }
        if (Input.GetKey("s"))
        {
            movedown();
        }
        if (Input.GetKey("a"))
        {
            moveleft();
        }
        if (Input.GetKey("d"))
        {
            moveright();
        }
        if (Input.GetKey("g"))
        {
            stopbuildphase();
        }
        // Tool keys work only while building; in the fight weapon keeps its last value while every
        // icon stays dimmed.
        if (buildphase){
            if (Input.GetKey("1"))
            {
                selectweapon(1);
                this.weapon=0;
            }
            if (Input.GetKey("2"))
            {
                selectweapon(2);
                this.weapon=1;
            }
            if (Input.GetKey("3"))
            {
                selectweapon(3);
                this.weapon=2;
            }
            if (Input.GetKey("4"))
            {
                selectweapon(4);
                this.weapon=3;
            }
            if (Input.GetKey("5"))
            {
                selectweapon(5);
                this.weapon=4;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 posworld=cam.ScreenToWorldPoint(Input.mousePosition);
            mouseclick(posworld);        
        }

        // Facing follows velocity, 0 up and -90 right, as radtodeg computes.
        facedir(this.radtodeg(player.velocity.x , player.velocity.y));
        if (Time.time*1000-this.attacktime > attacklength)
        {
            // Animation speed is twice the speed, e.g. 0.5 gives 1; near standstill the move clip
            // restarts at its first frame every frame, holding it still.
            plan.speed=(float)(Math.Sqrt(player.velocity.x*player.velocity.x + player.velocity.y * player.velocity.y))*2;
            if (Math.Abs(player.velocity.x)+Math.Abs(player.velocity.y) <0.01)
            {
                plan.Play("move", 0, 0f);
            }
        }
        
        h.text = health.ToString();
        m.text = money.ToString();
        e.text = enemies.enemies.ToString();
    }
}
