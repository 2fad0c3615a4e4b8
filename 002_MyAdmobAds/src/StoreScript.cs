/*
 * Scene loader that takes the scene name as its argument, for use from UI events.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour {
	
	public void LoadLevel(string levelName){
		Application.LoadLevel (levelName);
	}
}
