/*
 * Builds and owns a 100 by 100 grid. map holds a code per cell: 0 empty, 1 a random prefab, 2
 * field, 3 and 4 the two wall kinds, 5 the four centre cells. structures holds each cell's game
 * object, and fields lists field cells as x*1000+y strings for enemies to target. The player's
 * tools and the enemies change cells only through cutdown, the add methods and removestruct, which
 * keep all three in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class generate : MonoBehaviour
{

    public GameObject[,] structures;
    public int[,] map;

    public List<string> fields;


    public GameObject treetype1;
    public GameObject treetype2;
    public GameObject treetype3;
    public GameObject treetype4;
    public GameObject treetype5;

    public GameObject field;

    public GameObject wallh;
    public GameObject wallv;

    public cuuks cuks;

    public int mapsize;

    // Start is called before the first frame update
    void Start()
    {
        fields=new List<string>();
        int centresize=10;
        mapsize=100;
        GameObject[] types={treetype1,treetype2,treetype3,treetype4,treetype5};           
        structures=new GameObject[mapsize,mapsize];
        map=new int[mapsize,mapsize];
        for (int i=0 ; i<mapsize ; i++)
        {
            for (int j=0 ; j<mapsize ; j++)
            {
                float random =UnityEngine.Random.Range(0.0f,1.0f);
                map[i,j]=0;
                // About 95% of cells get one of the five prefabs at z -5 with code 1.
                if (random<0.95f)
                {
                    int k=(int)UnityEngine.Random.Range(0.0f,5.0f);
                    structures[i,j]=Instantiate(types[k]);
                    map[i,j]=1;
                    structures[i,j].transform.position=new Vector3(0.22f*i , 0.22f*j , -5f);
                }
            }
        }

        // Clears a centresize-wide square around the centre: cells 45 to 54 when mapsize is 100.
        for (int i=mapsize/2-centresize/2 ; i<mapsize/2-centresize/2+centresize ; i++)
        {
            for (int j=mapsize/2-centresize/2 ; j<mapsize/2-centresize/2+centresize ; j++)
            {
                map[i,j]=0;
                Destroy(structures[i,j]);
                if (fields.IndexOf((i*1000+j).ToString())!=-1)
                {
                    fields.RemoveAt(fields.IndexOf((i*1000+j).ToString()));
                }
            }
        }
        
        // The starting field sits at 48,48 inside the cleared square and is listed as "48048".
        structures[mapsize/2-2,mapsize/2-2]=Instantiate(field);
        map[mapsize/2-2,mapsize/2-2]=2;
        fields.Add(((mapsize/2-2)*1000+(mapsize/2-2)).ToString());
        structures[mapsize/2-2,mapsize/2-2].transform.position=new Vector3(0.22f*(mapsize/2-2) , 0.22f*(mapsize/2-2) , -2f);
        // Code 5 blocks every add method, since they build only on code 0.
        map[49,49]=5;

        map[50,50]=5;
        map[50,49]=5;
        map[49,50]=5;



    }

    /// <summary>
    /// Fields are recognised by Unity's name for an instantiated copy, prefab name plus "(Clone)";
    /// a destroyed object compares equal to null, so cleared cells are refused.
    /// </summary>
    public bool cutdown(int x, int y){
        //funkcija izziaavas vai koku varees izcirst
       
        if (structures[x,y]==null || structures[x,y].name==field.name+"(Clone)"){
            
            return false;
        }else{
            Destroy(structures[x,y]);
            map [x,y]=0;
            if (fields.IndexOf((x*1000+y).ToString())!=-1){
                    fields.RemoveAt(fields.IndexOf((x*1000+y).ToString()));
            }
            return true;
        }
    }

    public bool addwallh(int x, int y){
        // Building only on code 0 keeps each cell to one object.
        if (map[x,y]==0){
            map[x,y]=3;
            structures[x,y]=Instantiate(wallh);
            structures[x,y].transform.position=new Vector3(0.22f*x , 0.22f*y , -5f);
            return true;
        } else {
            return false;
        }
    }

    public bool addwallv(int x, int y){
        if (map[x,y]==0){
            map[x,y]=4;
            structures[x,y]=Instantiate(wallv);
            structures[x,y].transform.position=new Vector3(0.22f*x , 0.22f*y , -5f);
            return true;
        } else {
            return false;
        }
    }


    public bool addfield(int x, int y){
        if (map[x,y]==0){
            map[x,y]=2;
            structures[x,y]=Instantiate(field);
            structures[x,y].transform.position=new Vector3(0.22f*x , 0.22f*y , -2f);
            // Listing the field makes it a target for cuuks.finddest and adds to the fight's enemy
            // count and reward.
            fields.Add((x*1000+y).ToString());

            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Only fields and walls can be removed; prefab, empty and centre cells return false. Dropping
    /// a field's key is how cuuks notices its goal is gone.
    /// </summary>
    public bool removestruct(int x, int y){
        if (map[x,y]==2){
            Destroy(structures[x,y]);
            map [x,y]=0;
            if (this.fields.IndexOf((x*1000+y).ToString())!=-1){
                this.fields.RemoveAt(this.fields.IndexOf((x*1000+y).ToString()));
            }
            return true;
        } else if (map[x,y]==3) {
            Destroy(structures[x,y]);
            map [x,y]=0;
            return true;
        } else if (map[x,y]==4) {
            Destroy(structures[x,y]);
            map [x,y]=0;
            return true;
        } else {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
