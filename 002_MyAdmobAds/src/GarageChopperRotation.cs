using UnityEngine;

public class GarageChopperRotation : MonoBehaviour {

	public float rotationSpeed;
	// Update is called once per frame
	void Update () {

		// Degrees per second around local Y. Multiplying by deltaTime keeps the spin speed
		// independent of frame rate.
		transform.Rotate (new Vector3(0,rotationSpeed*Time.deltaTime,0));
	}
}
