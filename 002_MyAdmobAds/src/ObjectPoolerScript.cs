using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out inactive copies of pooledObject and makes one more when every copy is in use.
/// </summary>
public class ObjectPoolerScript : MonoBehaviour {

	public GameObject pooledObject;

	List<GameObject> pooledObjects = new List<GameObject> ();

	public GameObject GetPooledObject(){
		foreach (GameObject obj in pooledObjects) {
			if (!obj.activeInHierarchy) {
				return obj;
			}
		}
		GameObject created = (GameObject)Instantiate (pooledObject);
		created.SetActive (false);
		pooledObjects.Add (created);
		return created;
	}
}
