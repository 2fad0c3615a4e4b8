/*
 * Drives the in-level UI and the end-of-level bookkeeping: pausing, the options menu, scene
 * loading, sound volume and the results screen. When a level ends, ScoresSet adds this game's
 * totals to values stored in PlayerPrefs, may show a new rank badge and may unlock achievements.
 * EndGame then starts XpCounter, which counts up the rank figure on screen and then starts XpStart
 * to count up the stars. Integer fields guard each stage so that repeated calls do no further
 * work. Every count read or written here lives in PlayerPrefs under string keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUiMan : MonoBehaviour
{
    /// <summary>
    /// Holds this game's RankTemp value, read when the results are saved.
    /// </summary>
    private int RangGameInt;
    public GameObject PuseMenu;
    public GameObject PuseMenuButton;
    public Text TotalXp;
    public Text TotalXXXp2;
    public Text ThisGameStars;
    public Text RankGame;
    public GameObject gameXpCounter;
    /// <summary>
    /// Stays false; nothing in this class reads or sets it.
    /// </summary>
    bool Count;
    public GameObject optionsMenu;
    public GameObject ControlsUi;
    public GameObject Joystic;
    public bool DeletePlayerPrefs;
    public GameObject DisableMessage;
    public AudioSource[] audios;
    /// <summary>
    /// Guard for ScoresSet: 0 until the first call finishes, then 1, so results are saved once per
    /// scene load.
    /// </summary>
    private int StopThis;
    public GameObject EnemysEndGame;
    public GameObject LevelUpXp;
    public Image MyRank;
    private int MyRankNumber;
    public Text ScoreText;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public float timer;
    /// <summary>
    /// Targets and running values for the two count-up coroutines. i and x are fields, so they keep
    /// their values between frames and are never reset.
    /// </summary>
    int Score;
    int Scorez;
    int i;
    int x;

    /// <summary>
    /// Cleared by XpStart when its count finishes, which ends that loop.
    /// </summary>
    private bool XpStars = true;
    /// <summary>
    /// Guard for SetRank: set to 1 after the first run, so the badge check happens at most once per
    /// component.
    /// </summary>
    private int IsFInish;
    /// <summary>
    /// Badge flags loaded from keys Padge0 to Padge11, so only indices 0 to 11 are filled.
    /// </summary>
    private int[] Padge = new int[15];

    /// <summary>
    /// If i is not 1, the game freezes and the controls and joystick are hidden. If i is 1, they
    /// are shown again, time resumes and DisableMessage is destroyed.
    /// </summary>
    public void StartMessageOnLevel5(int i)
    {
        Time.timeScale = 0;
        ControlsUi.SetActive(false);
        Joystic.SetActive(false);
        if (i==1)
        {
            ControlsUi.SetActive(true);
            Joystic.SetActive(true);
            Time.timeScale = 1;
            Destroy(DisableMessage);

        }
    }

    void Start()
    {
        // Restores normal time in case the previous scene left the game paused or frozen.
        Time.timeScale = 1;
        // FindObjectsOfType only returns active objects, so sources that are inactive at this
        // point keep their own volume.
        audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        for (int i = 0; i < audios.Length; i++)
        {
            // The object named AudioSources is skipped because it carries the music that
            // LevelFSound changes. Every other source takes the soundFX volume, which defaults to
            // 1.
            if (audios[i].gameObject.name != "AudioSources")
            {
                audios[i].volume = PlayerPrefs.GetFloat("soundFX", 1);
            }
        }
        if (Application.loadedLevelName == "Level_5")
        {
            StartCoroutine(LevelFSound());
        }
        // RankTemp is zeroed on each scene start, so the totals added in ScoresSet only count
        // values stored after this point.
        PlayerPrefs.SetInt("RankTemp",0);
        if (DeletePlayerPrefs)
        {
            // Wipes every stored key, including the RankTemp just written.
            PlayerPrefs.DeleteAll();
        }
        
    }

    IEnumerator LevelFSound()
    {
        // WaitForSeconds uses scaled time, so any time spent paused with timeScale 0 delays the
        // music change.
        yield return new WaitForSeconds(37.42f);
        GameObject.Find("AudioSources").GetComponent<AudioSource>().clip = Resources.Load("game_music/Lv52") as AudioClip;
        GameObject.Find("AudioSources").GetComponent<AudioSource>().Play();
    }
    public void ScoresSet(int IsDethOrFinish)
    {
        // Only the first call does anything. 0 and 1 share the saving steps, and 1 also writes
        // level keys and checks achievements. Any other value just sets the guard.
        if (StopThis == 0)
        {
            if (IsDethOrFinish == 0)
            {
                EndGame();
                // SetRank runs before Rank is rewritten below, so it reads the stored Rank without
                // this game's RankTemp.
                SetRank();
                ControlsUi.SetActive(false);
                Joystic.SetActive(false);
                // The label shows the stored Rank plus RankTemp, and is then parsed back to store
                // the new Rank. For example, Rank 4000 plus RankTemp 1500 gives 5500. int.Parse
                // throws FormatException if TotalXp or this label is not an integer.
                TotalXXXp2.text = (PlayerPrefs.GetInt("Rank", 0) + PlayerPrefs.GetInt("RankTemp")).ToString();
                RangGameInt = PlayerPrefs.GetInt("RankTemp", 0);
                PlayerPrefs.SetInt("StarsPoint", PlayerPrefs.GetInt("StarsPoint") + int.Parse(TotalXp.text));
                PlayerPrefs.SetInt("Rank", int.Parse(TotalXXXp2.text));
                Destroy(EnemysEndGame);
            }
            else if (IsDethOrFinish == 1)
            {
                EndGame();
                SetRank();
                ControlsUi.SetActive(false);
                Joystic.SetActive(false);
                TotalXXXp2.text = (PlayerPrefs.GetInt("Rank", 0) +
                                   PlayerPrefs.GetInt("RankTemp")).ToString();
                RangGameInt = PlayerPrefs.GetInt("RankTemp", 0);
                PlayerPrefs.SetInt("StarsPoint", PlayerPrefs.GetInt("StarsPoint") + int.Parse(TotalXp.text));
                PlayerPrefs.SetInt("Rank", int.Parse(TotalXXXp2.text));

                if (PlayerPrefs.GetInt("deff") == 1)
                {
                    // The keys join "Score", a number and the difficulty as text. For example,
                    // with levelNum 2 and deff 1, these three lines write Score31, Score22 and
                    // Score24. With deff 2, the line in the next branch writes Score23. deff 3 and
                    // other values write no key.
                    PlayerPrefs.SetInt("Score" + (PlayerPrefs.GetInt("levelNum") + 1) + PlayerPrefs.GetInt("deff"), 1);
                    PlayerPrefs.SetInt("Score" + PlayerPrefs.GetInt("levelNum") + (PlayerPrefs.GetInt("deff") + 1), 1);
                    PlayerPrefs.SetInt("Score" + PlayerPrefs.GetInt("levelNum") + (PlayerPrefs.GetInt("deff") + 3), 1);
                }

                else if (PlayerPrefs.GetInt("deff") == 2)
                {
                    PlayerPrefs.SetInt("Score" + PlayerPrefs.GetInt("levelNum") + (PlayerPrefs.GetInt("deff") + 1), 1);
                }
                else if (PlayerPrefs.GetInt("deff") == 4 || PlayerPrefs.GetInt("deff") == 5)
                {
                    PlayerPrefs.SetInt("Score" + PlayerPrefs.GetInt("levelNum") + (PlayerPrefs.GetInt("deff") + 1), 1);
                }

                // These calls come after the keys above are written, so an achievement earned by
                // this finish unlocks at once.
                SetArtchevments();
                GetKillArchevments();


                Destroy(EnemysEndGame);
            }

            StopThis = 1;
        }
    }

    public void EndGame()
    {
        // Adds this game's stars to the stored total. ScoresSet also adds them to StarsPoint.
        PlayerPrefs.SetInt("Stars", int.Parse(TotalXp.text) + PlayerPrefs.GetInt("Stars"));
        StartCoroutine(XpCounter());
    }
    public void PuseGame(int ispuse)
    {
        if (ispuse == 0)
        {
            PuseMenu.SetActive(true);
            PuseMenuButton.SetActive(false);
            ControlsUi.SetActive(false);
            Joystic.SetActive(false);
            Time.timeScale = 0;
        }
        else if (ispuse == 1)
        {
            PuseMenu.SetActive(false);
            Joystic.SetActive(true);
            PuseMenuButton.SetActive(true);
            ControlsUi.SetActive(true);
            Time.timeScale = 1;
        }
    }

    public void OptionsMenuShow(int isOptions)
    {
        if (isOptions == 0)
        {
            PuseMenu.SetActive(false);
            optionsMenu.SetActive(true);
        }
        else if (isOptions == 1)
        {
            optionsMenu.SetActive(false);
            PuseMenu.SetActive(true);
        }

    }

    public void LoadLevelsName(string level)
    {
        // Reloads the scene that is currently loaded, whatever string is passed.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LoadLevelsNamexx(string level)
    {
        Application.LoadLevel(level);
    }
    public void HideLevelUP()
    {
        LevelUpXp.SetActive(false);
    }

    IEnumerator XpCounter()
    {
        Score = PlayerPrefs.GetInt("RankTemp", 0);
        // Time is resumed so that WaitForSeconds, which uses scaled time, can advance.
        Time.timeScale = 1;
       
        gameXpCounter.SetActive(true);
        while (true)
        {
            // A wait this short resumes on the next frame, so the count rises by 20 each frame.
            yield return new WaitForSeconds(0.001f);
            if (i < Score)
            {
                // The count steps by 20 and can pass the target. For example, Score 50 shows 20,
                // 40 and then 60, and the next frame sees 60 ≥ 50 and stops.
                i += 20;
                RankGame.text = i.ToString();
            }
            else
            {
                // Hides the counter and hands over to the star count.
                gameXpCounter.SetActive(false);
                StartCoroutine(XpStart());
                break;
            }
        }

    }

    IEnumerator XpStart()
    {
        Debug.Log("asdjkhgasfhdjaksglsaxxxxbxbxbxbxbxb");
        // Same stepping as XpCounter, here for this game's stars read from TotalXp. It stops when
        // x reaches Scorez or when XpStars is false.
        Scorez = int.Parse(TotalXp.text);
        Debug.Log(Scorez + "    colect stars");
        Time.timeScale = 1;
        gameXpCounter.SetActive(true);
        while (XpStars)
        {
            yield return new WaitForSeconds(0.001f);
            if (x < Scorez)
            {
                x += 20;
                ThisGameStars.text = x.ToString();
                Debug.Log(Scorez + "    colect stars   " + x);
            }
            else
            {
                gameXpCounter.SetActive(false);
                XpStars = false;
                break;
            }
        }

    }


    public void SetRank()
    {
        if (IsFInish == 0)
        {
            // Loads only badges 0 to 11. Ranks below 2000 match no tier.
            for (int i = 0; i < 12; i++)
            {
                Padge[i] = PlayerPrefs.GetInt("Padge" + i, 0);
            }

            MyRankNumber = PlayerPrefs.GetInt("Rank");
            Debug.Log(MyRankNumber);


            // Only the highest tier the rank reaches is checked, and a badge is shown only if its
            // flag is still 0. For example, rank 15000 falls into the 14000 tier. If Padge5 is 0,
            // the code shows sprite Ranks/5, opens LevelUpXp and stores Padge5 = 1, so the popup
            // does not appear again. Lower badges that were never set stay unset.
            if (MyRankNumber >= 70000)
            {
                if (Padge[11] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/11");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge11", 1);
                }
            }

            else if (MyRankNumber >= 59000)
            {
                if (Padge[10] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/10");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge10", 1);
                }
            }
            else if (MyRankNumber >= 49000)
            {
                if (Padge[9] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/9");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge9", 1);
                }
            }
            else if (MyRankNumber >= 35000)
            {
                if (Padge[8] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/8");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge8", 1);
                }
            }

            else if (MyRankNumber >= 27000)
            {
                if (Padge[7] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/7");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge7", 1);
                }
            }

            else if (MyRankNumber >= 20000)
            {
                if (Padge[6] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/6");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge6", 1);
                }
            }

            else if (MyRankNumber >= 14000)
            {
                if (Padge[5] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/5");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge5", 1);
                }
            }

            else if (MyRankNumber >= 9000)
            {
                if (Padge[4] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/4");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge4", 1);
                }
            }

            else if (MyRankNumber >= 5000)
            {
                if (Padge[3] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/3");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge3", 1);
                }
            }

            else if (MyRankNumber >= 2000)
            {
                if (Padge[2] == 0)
                {
                    MyRank.overrideSprite = Resources.Load<Sprite>("Ranks/2");
                    LevelUpXp.SetActive(true);
                    PlayerPrefs.SetInt("Padge2", 1);
                }
            }

            IsFInish = 1;
        }
    }

    public void SetArtchevments()
    {
        // Reads the Score keys that ScoresSet writes. A key ending in 1 marks a level done on deff
        // 1 with levelNum one lower.
        if (PlayerPrefs.GetInt("Score11") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel1", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A1");
        }
        if (PlayerPrefs.GetInt("Score21") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel2", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A2");
        }
        if (PlayerPrefs.GetInt("Score31") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel3", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A3");
        }
        if (PlayerPrefs.GetInt("Score41") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel4", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A4");
        }
        if (PlayerPrefs.GetInt("Score51") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel5", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A5");
        }
        // Score51 also unlocks A23, and writes completeLevel5 a second time.
        if (PlayerPrefs.GetInt("Score51") >= 1)
        {
            PlayerPrefs.SetInt("completeLevel5", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A23");
        }
        // Needs keys ending in 3 for levels 1 to 6. ScoresSet writes these when deff is 2.
        if (PlayerPrefs.GetInt("Score13") >= 1 && PlayerPrefs.GetInt("Score23") >= 1 && PlayerPrefs.GetInt("Score33") >= 1 && PlayerPrefs.GetInt("Score43") >= 1 && PlayerPrefs.GetInt("Score53") >= 1 && PlayerPrefs.GetInt("Score63") >= 1)
        {
            PlayerPrefs.SetInt("AllHard", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A6");
        }
        // Needs keys ending in 2 for levels 1 to 6. ScoresSet writes these when deff is 1.
        if (PlayerPrefs.GetInt("Score12") >= 1 && PlayerPrefs.GetInt("Score22") >= 1 && PlayerPrefs.GetInt("Score32") >= 1 && PlayerPrefs.GetInt("Score42") >= 1 && PlayerPrefs.GetInt("Score52") >= 1 && PlayerPrefs.GetInt("Score62") >= 1)
        {
            PlayerPrefs.SetInt("AllNormal", 1);
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A7");
        }

    }

    public void GetKillArchevments()
    {
        // Each threshold is checked on its own, so every goal that has been met unlocks on each
        // call, not only the highest. For example, Solider 1200 unlocks A9, A10, A11 and A12.
        if (PlayerPrefs.GetInt("Solider") >= 2000)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A8");
        }

        if (PlayerPrefs.GetInt("Solider") >= 1000)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A9");
        }

        if (PlayerPrefs.GetInt("Solider") >= 500)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A10");
        }

        if (PlayerPrefs.GetInt("Solider") >= 250)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A11");
        }

        if (PlayerPrefs.GetInt("Solider") >= 50)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A12");
        }

        // PickUp uses the same thresholds as Solider, from 2000 down to 50, for A13 to A17.
        if (PlayerPrefs.GetInt("PickUp") >= 2000)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A13");
        }

        if (PlayerPrefs.GetInt("PickUp") >= 1000)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A14");
        }

        if (PlayerPrefs.GetInt("PickUp") >= 500)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A15");
        }

        if (PlayerPrefs.GetInt("PickUp") >= 250)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A16");
        }

        if (PlayerPrefs.GetInt("PickUp") >= 50)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A17");
        }

        // Tank uses thresholds from 250 down to 50, in steps of 50, for A18 to A22.
        if (PlayerPrefs.GetInt("Tank") >= 250)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A18");
        }

        if (PlayerPrefs.GetInt("Tank") >= 200)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A19");
        }

        if (PlayerPrefs.GetInt("Tank") >= 150)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A20");
        }

        if (PlayerPrefs.GetInt("Tank") >= 100)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A21");
        }

        if (PlayerPrefs.GetInt("Tank") >= 50)
        {
            LeadrBoardAndArchevmentsISOAndroid.UnlockArchevments("A22");
        }
    }
}
