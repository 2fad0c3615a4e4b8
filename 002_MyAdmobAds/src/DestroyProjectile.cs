using UnityEngine;

/// <summary>
/// Pooled objects deactivate themselves after timeToDie seconds instead of being destroyed.
/// </summary>
public class DestroyProjectile : MonoBehaviour
{
	public float timeToDie = 3f;

	// Use this for initialization
	void Start ()
	{

		if (gameObject.GetComponent<AudioSource> () != null) {
			gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundFX", 1f);
		}
	}

	void OnEnable()
	{
		Invoke ("Destroy", timeToDie);
	}

	//Deactivate itself
	void Destroy()
	{
		gameObject.SetActive(false); 
	}

	void OnDisable ()
	{
		// Cancelling the pending call stops a timer from a previous use from disabling the object
		// after it is reused.
		CancelInvoke ();
	}
}
