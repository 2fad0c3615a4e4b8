/*
 * Turns this object every frame so its forward axis points at Main.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	public Transform Main;

	void  Update(){
		this.transform.LookAt (Main);
	}

}
