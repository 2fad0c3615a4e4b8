using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Tracks craft health, drives the health bar and smoke, and runs the scripted slow-downs, warnings
/// and the two mission endings.
/// </summary>
public class ChopperHealth : MonoBehaviour
{
	public float health;
	public GameObject controller;
	public GameObject GameOverMenu;
	public Image healthBar;
	public GameObject Smoke;
	public GameObject HelicopterMesh;
	public BoxCollider HelecopCol;
	public GameObject GameOver;
	public Controller cont;
	public GameObject AnemyActivator;
	public GameObject BoatWarning;
	public GameObject TrucksWarning;
	public GameObject FireButoon;
	public GameObject FireButoon_0;
	public GameObject BulidingOK;
	public GameObject BulidingDm;
	public GameObject BulletEXOver;
	public GameObject endEx;
	private int xplo;
	private bool myCinamtic;
	public GameObject CHopercontrols;
	public GameObject worning;
	public GameObject HelecopterFinish;
	public float health2 = 50f;
	private bool MyMishenFaild = true;
	private int xxx = 2;
	private int xxx2 = 1;
	public SplineAnimator splineAnimator;

	public void Damage(float damageOuput)
	{
		health -= damageOuput;
		// The bar is health divided by health2, so with health2 at 50 a health of 25 fills it
		// halfway.
		healthBar.fillAmount = health/health2;
		if (health <= 0)
		{
			// Death can start more than once, but the xplo check inside lets only the first run
			// play out.
			StartCoroutine (Death());
		}
		if (health < 250)
		{
			Smoke.SetActive (true);
		}
	}

	public void MishenFaild()
	{
		// The flag makes a failed mission start Death at most once.
		if (MyMishenFaild) {
			StartCoroutine (Death ());
			MyMishenFaild = false;
		}
	}

	public void AddHealthToChopper(float helth)
	{
		// Health is capped at 1000, so 900 plus 300 gives 1000.
		if (helth + health >= 1000f) {
			health = 1000f;
		} else {
			health = health + helth;
		}
			healthBar.fillAmount = health / health2;
		if (health < 250)
		{
			Smoke.SetActive (true);
		}
	}

	IEnumerator Death()
	{
		// xplo works as a one-shot latch, and once it is set to 1 every later call does nothing.
		if (xplo == 0) {
			xplo = 1;
			if (AnemyActivator != null) {
				AnemyActivator.SetActive (false);
			}
			GameOver.SetActive (true);
			GameObject.FindWithTag("UIControler").GetComponent<GameUiMan>().ScoresSet (0);
			HelicopterMesh.GetComponent<Animation> ().Play ();
			// The three explosions are spaced half a second apart before the game over menu
			// appears and controls are disabled.
			yield return new WaitForSeconds (0.5f);
			Instantiate (endEx, this.gameObject.transform.position, this.gameObject.transform.rotation);
			yield return new WaitForSeconds (.5f);
			Instantiate (endEx, this.gameObject.transform.position, this.gameObject.transform.rotation);
			yield return new WaitForSeconds (.5f);
			GameOver.SetActive (true);
			Instantiate (endEx, this.gameObject.transform.position, this.gameObject.transform.rotation);
			GameOverMenu.SetActive (true);
			gameObject.GetComponent<Controller> ().enabled = false;
			gameObject.GetComponent<WeaponController> ().enabled = false;
		}
	}

	void On(Collision col)
	{
		if (col.gameObject.tag == "Grownd")
		{
			Instantiate (BulletEXOver, this.gameObject.transform.position, this.gameObject.transform.rotation);
			// Setting xplo here blocks the Death sequence afterwards.
			xplo = 1;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Finish")
		{
			StartCoroutine(FinishGame());
			cont.IsFinish = true;
		}
		if (other.gameObject.tag == "Snipers" && xxx2 == 1) {
			// Time slows to a tenth, and fixedDeltaTime is scaled with it so physics steps keep
			// pace with the slowed time, 0.02 times 0.1 giving 0.002.
			Time.timeScale = 0.1f;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			Instantiate (worning, this.gameObject.transform.position, this.gameObject.transform.rotation);
			StartCoroutine (WaitCinamtic ());
			// xxx2 and xxx act as one-shot flags, so the sniper and boat events fire only on their
			// first trigger.
			xxx2 = 3;
		}
		if (other.gameObject.tag == "boatM" && xxx == 2) {
			StartCoroutine (WaitBoats ());
			xxx = 4;
		}
		if (other.gameObject.tag == "Trucks")
		{
			other.gameObject.GetComponent<EnemyActive> ().activeGame ();
			StartCoroutine (WaitTrucks ());
		}
	}

	public void DestroyBilding()
	{
		FireButoon.SetActive (true);
		FireButoon_0.SetActive (false);
	}

	public void TargetIsFound()
	{
		BulidingOK.SetActive (false);
		BulidingDm.SetActive (true);
		StartCoroutine (WaitExblo ());
		FireButoon.SetActive (false);
		// Setting this before WaitCinamtic ends keeps that coroutine from starting Death.
		myCinamtic = true;
	}
	IEnumerator WaitExblo()
	{
		yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
		// This restores normal time and the default physics step after the sniper slow-down.
		Time.fixedDeltaTime = 0.02f;
	}
	IEnumerator WaitCinamtic()
	{
		FireButoon_0.SetActive (true);
		splineAnimator.speed = 0.0009f;
		yield return new WaitForSeconds(0.8f);
		splineAnimator.speed = 0.005f;
		FireButoon_0.SetActive (false);
		// If the target was not found within the 0.8 second window, the mission fails.
		if (!myCinamtic) {
			StartCoroutine (Death ());
		}
	}
	IEnumerator WaitBoats()
	{
		BoatWarning.SetActive (true);
		splineAnimator.speed = 0.0001f;
		yield return new WaitForSeconds(4f);
		splineAnimator.speed = 0.005f;
		BoatWarning.SetActive (false);
	}

	IEnumerator WaitTrucks()
	{
		TrucksWarning.SetActive (true);
		splineAnimator.speed = 0.0001f;
		yield return new WaitForSeconds(2f);
		splineAnimator.speed = 0.005f;
		TrucksWarning.SetActive (false);
	}
	IEnumerator FinishGame()
	{
		if (splineAnimator != null) {
			// The route is nearly stopped rather than set to zero.
			splineAnimator.speed = 0.00001f;
		}
		CHopercontrols.SetActive (false);
		gameObject.GetComponent<Controller> ().enabled = false;
		gameObject.GetComponent<WeaponController> ().enabled = false;
		HelecopterFinish.GetComponent<Animation>().Play();
		yield return new WaitForSeconds (3f);
		// A score of 1 marks success, while Death passes 0.
		GameObject.FindWithTag("UIControler").GetComponent<GameUiMan>().ScoresSet (1);
		GameOverMenu.SetActive (true);
	}

}
