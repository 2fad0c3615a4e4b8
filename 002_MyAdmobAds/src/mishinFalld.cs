/*
 * Calls MishenFaild on the assigned ChopperHealth whenever an object tagged "mishinFaild" enters
 * this trigger.
 */
using UnityEngine;

public class mishinFalld : MonoBehaviour {

    public ChopperHealth Helecopters;
	// Use this for initialization
	void Start () {
		
	}
	
    void OnTriggerEnter(Collider other){
        
         if (other.gameObject.tag == "mishinFaild"){

            Helecopters.MishenFaild();
			
		}
    }
    


}
