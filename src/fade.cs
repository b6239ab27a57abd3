/*
 * Title screen that pulses an image and loads scene 1 on any key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fade : MonoBehaviour
{
    public Camera cam;

    private float opac;
    public Image image;
    // Use this for initialization
    void Start()
    {
        cam.GetComponent<AudioListener>().enabled = false;
        opac=100f;
    }

    private void startgame()
    {
            SceneManager.LoadScene(1);
            cam.GetComponent<AudioListener>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.Input.anyKeyDown)
        {
            startgame();
        }
        // opac runs from 100 down to -100 and jumps back, so the alpha |opac|/100 fades from 1 to
        // 0 and back to 1 over about 200 frames.
        opac--;
        if (opac<-100)
        {
            opac=100;
        }

        image.color = new Color(1f, 1f, 1f, Math.Abs(opac)/100);
    }
}
