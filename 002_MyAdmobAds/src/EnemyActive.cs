using UnityEngine;

public class EnemyActive : MonoBehaviour
{
	public GameObject SleepEnemy;

	public void activeGame()
	{
		// Wakes the enemy group that was left inactive.
		SleepEnemy.SetActive (true);
	}
}
