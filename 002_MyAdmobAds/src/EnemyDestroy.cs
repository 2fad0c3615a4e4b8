/*
 * Destroys any object tagged "enymeActive" that enters this trigger collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyDestroy : MonoBehaviour
{

    void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "enymeActive")
		{
			Destroy(other.gameObject);
		}
	}
}
