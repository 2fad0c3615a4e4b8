/*
 * Checks progress saved in PlayerPrefs and passes the matching achievement IDs to
 * LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments. GetArtchevments handles the
 * level-completion flags and GetKillArchevments handles the running counts of soldiers, pickups
 * and tanks. Neither method keeps any record of what it has already sent, so every call re-sends
 * each ID whose condition is still met. The saved keys and thresholds match those in Artchevments,
 * which shows the same progress on screen.
 */
using UnityEngine;
using System.Collections;

public class ArchevmentsOnline : MonoBehaviour {

    /// <summary>
    /// The 22 IDs are plain strings passed as they are: A1 to A7 go with the completion flags, A8
    /// to A12 with soldiers, A13 to A17 with pickups and A18 to A22 with tanks.
    /// </summary>
    private string TEST_ACHIEVEMENT_1_ID = "A1";
    private string TEST_ACHIEVEMENT_2_ID = "A2";
    private string TEST_ACHIEVEMENT_3_ID = "A3";
    private string TEST_ACHIEVEMENT_4_ID = "A4";
    private string TEST_ACHIEVEMENT_5_ID = "A5";
    private string TEST_ACHIEVEMENT_6_ID = "A6";
    private string TEST_ACHIEVEMENT_7_ID = "A7";
    private string TEST_ACHIEVEMENT_8_ID = "A8";
    private string TEST_ACHIEVEMENT_9_ID = "A9";
    private string TEST_ACHIEVEMENT_10_ID = "A10";
    private string TEST_ACHIEVEMENT_11_ID = "A11";
    private string TEST_ACHIEVEMENT_12_ID = "A12";
    private string TEST_ACHIEVEMENT_13_ID = "A13";
    private string TEST_ACHIEVEMENT_14_ID = "A14";
    private string TEST_ACHIEVEMENT_15_ID = "A15";
    private string TEST_ACHIEVEMENT_16_ID = "A16";
    private string TEST_ACHIEVEMENT_17_ID = "A17";
    private string TEST_ACHIEVEMENT_18_ID = "A18";
    private string TEST_ACHIEVEMENT_19_ID = "A19";
    private string TEST_ACHIEVEMENT_20_ID = "A20";
    private string TEST_ACHIEVEMENT_21_ID = "A21";
    private string TEST_ACHIEVEMENT_22_ID = "A22";


    // Use this for initialization
    IEnumerator Start () {

        // Start only waits two seconds and writes a log line; it calls neither unlock method, so a
        // caller has to invoke them.
        yield return new WaitForSeconds(2.0f);

        Debug.Log("saklhdgksaj waiting");
    }

    /// <summary>
    /// A flag counts only when it was saved as exactly 1; a missing key falls back to 0 and is
    /// skipped, so a new save sends nothing here.
    /// </summary>
    public void GetArtchevments()
    {

        if (PlayerPrefs.GetInt("completeLevel1", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_1_ID);

        if (PlayerPrefs.GetInt("completeLevel2", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_2_ID);

        if (PlayerPrefs.GetInt("completeLevel3", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_3_ID);

        if (PlayerPrefs.GetInt("completeLevel4", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_4_ID);

        if (PlayerPrefs.GetInt("completeLevel5", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_5_ID);

        if (PlayerPrefs.GetInt("AllHard", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_6_ID);

        if (PlayerPrefs.GetInt("AllNormal", 0) == 1)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_7_ID);

	}
	
    /// <summary>
    /// Each check is its own if, not else-if, so a high count also sends every lower tier: for
    /// example, Solider = 600 sends A10, A11 and A12 (500, 250 and 50) but not A8 or A9.
    /// </summary>
    public void GetKillArchevments() {
        //////////////////
        ///SoidersKilled
        if (PlayerPrefs.GetInt("Solider") >= 2000)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_8_ID);

        if (PlayerPrefs.GetInt("Solider") >= 1000)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_9_ID);

        if (PlayerPrefs.GetInt("Solider") >= 500)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_10_ID);

        if (PlayerPrefs.GetInt("Solider") >= 250)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_11_ID);

        if (PlayerPrefs.GetInt("Solider") >= 50)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_12_ID);


        /////////////////////
        ///TadsPickedUp
        if (PlayerPrefs.GetInt("PickUp") >= 2000)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_13_ID);

        if (PlayerPrefs.GetInt("PickUp") >= 1000)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_14_ID);

        if (PlayerPrefs.GetInt("PickUp") >= 500)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_15_ID);

        if (PlayerPrefs.GetInt("PickUp") >= 250)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_16_ID);

        if (PlayerPrefs.GetInt("PickUp") >= 50)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_17_ID);

        /////////////////////
        ///Tanks
        if (PlayerPrefs.GetInt("Tank") >= 250)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_18_ID);

        if (PlayerPrefs.GetInt("Tank") >= 200)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_19_ID);

        if (PlayerPrefs.GetInt("Tank") >= 150)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_20_ID);

        if (PlayerPrefs.GetInt("Tank") >= 100)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_21_ID);

        if (PlayerPrefs.GetInt("Tank") >= 50)
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments(TEST_ACHIEVEMENT_22_ID);
	
	}
}
