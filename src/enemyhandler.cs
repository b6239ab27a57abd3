/*
 * Starts a fight by spawning enemies on random cells with map code 1, counts them down as they
 * die, and pays out and returns to building when the count reaches zero.
 */
using System;
using UnityEngine;

public class enemyhandler : MonoBehaviour
{
    public playermovement player;
    public cuuks cuks;
    public zaglis zog;
    public generate map;

    public int enemies;

    public GameObject encuks;
    public GameObject enzaglis;
    public AudioSource money;

    // Start is called before the first frame update
    void Start()
    {
        enemies=0;
    }

    public void startfight()
    {
        //parvieno nauda uz cukulaam un lavam
        int numzog=player.money/25;
        int numcuk=map.fields.Count*10;
        // Example: 250 money and one field give 10 thieves plus 10 field eaters, so 20 enemies.
        enemies=numzog+numcuk;

        for (int i=0 ; i<numcuk ; i++)
        {
            bool pielikts=false;
            // Random cells are retried until one with code 1 turns up, so enemies appear only
            // where a generated prefab stands.
            while(!pielikts)
            {
                int x=UnityEngine.Random.Range(0,map.mapsize);
                int y=UnityEngine.Random.Range(0,map.mapsize);
                if (map.map[x,y]==1){
                    GameObject encuksi=Instantiate(encuks);
                    encuksi.transform.position=new Vector3(0.22f*x , 0.22f*y , -2f);
                    encuksi.SetActive(true);
                    pielikts=true;
                }
            }
        }

        for (int i=0 ; i<numzog ; i++)
        {
            bool pielikts=false;
            while(!pielikts)
            {
                int x=UnityEngine.Random.Range(0,map.mapsize);
                int y=UnityEngine.Random.Range(0,map.mapsize);
                if (map.map[x,y]==1){
                    GameObject enzog=Instantiate(enzaglis);
                    enzog.transform.position=new Vector3(0.22f*x , 0.22f*y , -2f);
                    enzog.SetActive(true);
                    pielikts=true;
                }
            }
        }

    }

    public void gotkilled()
    {
        enemies=enemies-1;
        if (enemies==0)
        {
            money.Play();
            stopfight();
        }
    }

    public void stopfight()
    {
        // Each field still standing pays 100, e.g. three fields give 300, before building resumes.
        player.money=player.money+map.fields.Count*100;
        player.startbuildphase();
    }



    // Update is called once per frame
    void Update()
    {
      
    }
}
