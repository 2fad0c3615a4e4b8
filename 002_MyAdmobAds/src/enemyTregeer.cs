/*
 * Calls activeGame on any object tagged "enymeActive" that enters this trigger.
 */
using UnityEngine;

public class enemyTregeer : MonoBehaviour {
	public GameObject Enemy;

    void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "enymeActive")
		{
			other.GetComponent<EnemyActive>().activeGame();
		}
	}
}
