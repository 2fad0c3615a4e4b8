/*
 * Options screen that shows the stored difficulty and volumes on sliders and writes slider changes
 * straight into DataStore.current. Back saves them and returns to the main menu after a short
 * fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour {


	public Animator fade;

	public Text[] deff;
	public Text[] music;
	public Text[] sound;

	public Slider deffS;
	public Slider musicS;
	public Slider soundS;





	// Use this for initialization
	IEnumerator Start () {
		

		// The slider works in 1 to 3 while DataStore keeps 0 to 2; ChangedDefficultySlider
		// subtracts the 1 again.
		deffS.value = ( DataStore.current.defficulty + 1);





		musicS.value = DataStore.current.music;
		soundS.value = DataStore.current.sfx;



		yield return new WaitForSeconds (0.2f);
		fade.SetTrigger ("Out");

		yield return new WaitForSeconds (0.2f);
		fade.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Example: value 2 shows Meduim and stores difficulty 1. A value outside 1 to 3 changes no
	/// label but is still stored minus one.
	/// </summary>
	public void ChangedDefficultySlider(float value){

		int convertToInt = (int) value;
		switch (convertToInt) {
		case 1:
			foreach(Text txt in deff){
				txt.text = "Easy";
			}

			break;
		case 2:
			foreach(Text txt in deff){
				txt.text = "Meduim";
			}
			break;
		case 3:
			foreach(Text txt in deff){
				txt.text = "Hard";
			}
			break;


		}


		DataStore.current.defficulty = (int)(value-=1);
	}
	public void ChangedMusicSlider(float value){

		foreach(Text txt in music){
			txt.text = value.ToString()+"%";
		}
			

		// The cast truncates, so 57.6 is stored as 57.
		DataStore.current.music =(int) value;
	}
	public void ChangedSoundSlider(float value){

		foreach(Text txt in sound){
			txt.text = value.ToString()+"%";
		}

		DataStore.current.sfx =(int) value;
	}
	public void Back(){
		fade.gameObject.SetActive (true);
		fade.SetTrigger ("In");



		StartCoroutine (LoadLevel ("MainMenu"));

		// Save runs at once, before the coroutine's 0.2 second wait ends and the scene changes.
		DataStore.current.Save ();
	}

	IEnumerator LoadLevel(string levelToLoad){
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel (levelToLoad);

	}
}
