/*
 * Switches the Light on and off for as long as the object lives, with each state lasting at least
 * time seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour 
{
    private float timer;
    public float time = 0.05f;
    
    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker ()
    { 
        // The do-while always waits at least one frame, even when time is 0; at 50 fps (0.02 s per
        // frame) the default 0.05 gives about three frames per state.
        while (true) 
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;

            do 
            {   
                timer -= Time.deltaTime;
                yield return null;
            } while (timer > 0);    

            // Reset to the full time instead of carrying over the overshoot, so each state can run
            // slightly longer than time.
            timer = time;               
        }
    }
}
