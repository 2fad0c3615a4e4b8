using UnityEngine;
using System.Collections;

public class @file : MonoBehaviour {

	
	public Transform target;
	public float turnSpeed = 100f;
	public float velocity = 10f;
	private Vector3 initialDirection = Vector3.forward;
	// Set while a Missile coroutine runs, so only one steers at a time.
	private bool steering;
	// Update is called once per frame
	void Update () {
		if (!steering)
			StartCoroutine(Missile() );

	}

	// Deactivation stops the coroutine, so steering starts again when the missile is active.
	void OnDisable () {
		steering = false;
	}
	
	/// <summary>
	/// Turns toward the target by at most turnSpeed degrees per second, flying along its current
	/// forward until aligned. For example, 100 × 0.02 s gives 2 degrees per frame.
	/// </summary>
	IEnumerator Missile(){

		steering = true;
		Quaternion lookAtTarget = Quaternion.LookRotation(initialDirection);

		lookAtTarget = Quaternion.LookRotation(target.position - transform.position);
		while(transform.rotation != lookAtTarget){

			GetComponent<Rigidbody>().velocity = transform.forward * velocity;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, lookAtTarget, Time.deltaTime * turnSpeed);
			lookAtTarget = Quaternion.LookRotation(target.position - transform.position);
			yield return new WaitForEndOfFrame();
		}
		GetComponent<Rigidbody>().velocity = transform.forward * velocity;
		steering = false;

	}
	
	
	/// <summary>
	/// Any collision destroys the missile.
	/// </summary>
	void OnCollisionEnter()
	{
		Debug.Log("Boom");
		Destroy(this.gameObject);
	}
	
	
	
	
	
	
}
