using UnityEngine;

public class EnemyController : MonoBehaviour {

	public Transform player;
	public Transform barrel;
	public Transform turret;
	public Transform muzzle;
	public Transform target;

	public float ROF;
	public float distToFire;

	public ObjectPoolerScript tankPooler;

	private NavMeshAgent nav;
	public float dist;

	private Quaternion rotation;

	public int animyTybe = 1;
	public float timeLeft = 0.50f;


	// Use this for initialization
	void Start () 
	{
		// Firing repeats every ROF seconds from the first second on, and ROF must be greater than
		// zero.
		InvokeRepeating ("Fire",1f,ROF);

	}
	
	// Update is called once per frame
	void Update ()
	{
		muzzle.LookAt (target);
		rotation = Quaternion.LookRotation(target.position - muzzle.position);
		muzzle.rotation = Quaternion.Slerp(muzzle.rotation, rotation, Time.deltaTime * 5.0f);
		dist = Vector3.Distance(transform.position, target.position);

	}

	void Fire()
	{
		// Shots are fired only when the distance is between 50 and distToFire, so a target closer
		// than 50 is never shot at.
		if (dist <= distToFire && dist > 50f) {
			// The pooler is assumed to always return an object.
			GameObject bullet = tankPooler.GetPooledObject ();
			bullet.transform.position = muzzle.position;
			bullet.transform.rotation = muzzle.rotation;
			bullet.SetActive (true);
		}
	}




}
