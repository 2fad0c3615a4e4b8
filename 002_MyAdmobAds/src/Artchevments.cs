/*
 * Shows the same saved progress that ArchevmentsOnline reports, on the screen. Unlocked entries in
 * the Artchevment image array are set to opaque white. On Start it logs the three counters, then
 * runs the completion checks and the count checks. PlayArch fades out and returns to the MainMenu
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Artchevments : MonoBehaviour {

    public Animator fade;
    /// <summary>
    /// Must hold at least 22 images, because indices 0 to 21 are written. A shorter array throws as
    /// soon as a condition for a missing index is met.
    /// </summary>
    public Image[] Artchevment;

    // Use this for initialization
    void Start () {
        Debug.Log(PlayerPrefs.GetInt("PickUp") + "PickUp");
        Debug.Log(PlayerPrefs.GetInt("Tank") + "Tank");
        Debug.Log(PlayerPrefs.GetInt("Solider") + "Solider");
        GetArtchevments();
        GetKillArchevments();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The fade object is turned on before its "In" trigger is set, and the scene load is delayed
    /// so the fade has time to start.
    /// </summary>
    public void PlayArch() {

        fade.gameObject.SetActive(true);
        fade.SetTrigger("In");
        StartCoroutine(LoadLevel("MainMenu"));
	}

    IEnumerator LoadLevel(string levelToLoad)
    {
        // The 0.2 second wait gives the fade animation time to begin before Application.LoadLevel
        // swaps the scene by name.
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel(levelToLoad);
    }

    /// <summary>
    /// Images 0 to 6 follow the same order as IDs A1 to A7. An image whose flag is not 1 keeps
    /// whatever colour it already had.
    /// </summary>
    public void GetArtchevments()
    {
        if (PlayerPrefs.GetInt("completeLevel1", 0) == 1)
            Artchevment[0].color = new Color(1, 1, 1, 1);

        if (PlayerPrefs.GetInt("completeLevel2", 0) == 1)
            Artchevment[1].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("completeLevel3", 0) == 1)
            Artchevment[2].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("completeLevel4", 0) == 1)
            Artchevment[3].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("completeLevel5", 0) == 1)
            Artchevment[4].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("AllHard", 0) == 1)
            Artchevment[5].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("AllNormal", 0) == 1)
            Artchevment[6].color = new Color(1, 1, 1, 1);;

    }

    /// <summary>
    /// Within each group the index rises with the threshold, the reverse of the ID order: Solider =
    /// 600 lights images 9, 8 and 7, while ArchevmentsOnline sends A10, A11 and A12 for the same
    /// count.
    /// </summary>
    public void GetKillArchevments()
    {
        //////////////////
        ///SoidersKilled
        if (PlayerPrefs.GetInt("Solider") >= 2000)
            Artchevment[11].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Solider") >= 1000)
            Artchevment[10].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Solider") >= 500)
            Artchevment[9].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Solider") >= 250)
            Artchevment[8].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Solider") >= 50)
            Artchevment[7].color = new Color(1, 1, 1, 1); ;


        /////////////////////
        ///TadsPickedUp
        if (PlayerPrefs.GetInt("PickUp") >= 2000)
            Artchevment[16].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("PickUp") >= 1000)
            Artchevment[15].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("PickUp") >= 500)
            Artchevment[14].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("PickUp") >= 250)
            Artchevment[13].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("PickUp") >= 50)
            Artchevment[12].color = new Color(1, 1, 1, 1); ;

        /////////////////////
        ///Tanks
        if (PlayerPrefs.GetInt("Tank") >= 250)
            Artchevment[21].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Tank") >= 200)
            Artchevment[20].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Tank") >= 150)
            Artchevment[19].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Tank") >= 100)
            Artchevment[18].color = new Color(1, 1, 1, 1); ;

        if (PlayerPrefs.GetInt("Tank") >= 50)
            Artchevment[17].color = new Color(1, 1, 1, 1); ;
	
	}
}
