using UnityEngine;

/// <summary>
/// The soldier's animation: Death plays its death clip through the Animator's "Death" trigger.
/// </summary>
public class animtestaa : MonoBehaviour {

	public void Death(){
		GetComponent<Animator> ().SetTrigger ("Death");
	}
}
