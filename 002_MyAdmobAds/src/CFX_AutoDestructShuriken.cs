/*
 * Removes a particle effect after all its particles, children included, have finished. It checks
 * twice a second and either deactivates the object, for reuse, or destroys it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

    public bool OnlyDeactivate;

	void OnEnable()
    {
        // The check restarts on every enable, so a deactivated and reused object is watched again.
        StartCoroutine("CheckIfAlive");        
    }

    IEnumerator CheckIfAlive () 
    {
	    while(true) {

		    yield return new WaitForSeconds(0.5f);

		    // IsAlive(true) includes child particle systems, so the object stays while any child
		    // is still emitting or has live particles.
		    if( !GetComponent<ParticleSystem>().IsAlive(true) ) 
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                break;
		    }
	    }
    }
}
