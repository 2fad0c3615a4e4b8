/*
 * Main menu buttons that load scenes by name or quit, plus a rank badge. Start resets the time
 * scale and picks the badge sprite from the Rank PlayerPrefs value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {


	public Animator fade;

	public GameObject loading;

	public Image MyRank;

	private int MyRankNumber;

	// Use this for initialization
	void Start () {

		Debug.Log(MyRankNumber);


		// Time scale carries over between scenes, so this restores normal speed on entering the
		// menu.
		Time.timeScale = 1;




		SetRank ();

	}
	#region buttonMethods
	public void PlayClicked(){

		

		Application.LoadLevel ("Store");
	}

	public void PlayArch(){

		Application.LoadLevel ("MISHINS");
	}

	public void OptionsClicked(){
		loading.SetActive (true);

		// The scene loads in the background while the loading object is shown.
		Application.LoadLevelAsync ("Options");
		
	}

	public void ExitClicked(){
		Application.Quit ();
	}
	#endregion

	/// <summary>
	/// Thresholds are checked from the top and the first one reached wins: 15000 fails 20000 and
	/// passes 14000, which loads Ranks/5. A missing Rank key reads as 0 and gives Ranks/1; a
	/// negative value matches no branch and leaves the sprite unchanged.
	/// </summary>
	public void SetRank(){

		MyRankNumber = PlayerPrefs.GetInt ("Rank");
		Debug.Log (MyRankNumber);
		if (MyRankNumber >= 70000) {

			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/11", typeof(Sprite));
		} else if (MyRankNumber >= 59000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/10", typeof(Sprite));

		} else if (MyRankNumber >= 49000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/9", typeof(Sprite));


		} else if (MyRankNumber >= 35000) {

			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/8", typeof(Sprite));

		} else if (MyRankNumber >= 27000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/7", typeof(Sprite));

		} else if (MyRankNumber >= 20000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/6", typeof(Sprite));

		} else if (MyRankNumber >= 14000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/5", typeof(Sprite));

		} else if (MyRankNumber >= 9000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/4", typeof(Sprite));

		} else if (MyRankNumber >= 5000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/3", typeof(Sprite));

		} else if (MyRankNumber >= 2000) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/2", typeof(Sprite));

		} else if (MyRankNumber >= 0) {
			MyRank.overrideSprite = (Sprite)Resources.Load ("Ranks/1", typeof(Sprite));

		}
	}
}
