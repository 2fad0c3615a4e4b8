/*
 * Drives the menu scenes through the engine host. Each test seeds PlayerPrefs or the live
 * DataStore.current, plays a scene and sends the messages that buttons, sliders and swipes would
 * send. It then steps frames and reads back scene names, UI state, the save object and
 * PlayerPrefs. The save object is only used after MainMenu has run its first frame, so owned tiers
 * and options are changed on it at that point. Back and the achievements button change scene over
 * later frames, so those steps wait with RunUntilLoaded instead of checking the name at once.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Steps at most 50 frames and stops as soon as the scene is loaded. It then asserts the name,
    /// so a load that never arrives fails here with the expected scene in the message.
    /// </summary>
    static void RunUntilLoaded(string scene)
    {
        for (int i = 0; i < 50 && Application.loadedLevelName != scene; i++) EngineHost.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuShowsTheRankBadgeAndItsButtonsLoadTheirScenes()
    {
        // A rank of 9500 is expected to pick badge sprite "4". The time scale is left at 0, as
        // after a paused round, and must be back at 1 once the menu runs.
        PlayerPrefs.SetInt("Rank", 9500);
        Time.timeScale = 0;
        Play("MainMenu");
        Assert.Equal("4", Get<Image>("Rank").overrideSprite.name);
        Assert.Equal(1, Time.timeScale);

        // Options, MISHINS and Store load within the tap's frame, while each Back or return needs
        // RunUntilLoaded.
        Tap("MainMenu", "OptionsClicked");
        Assert.Equal("Options", Application.loadedLevelName);
        Tap("Options", "Back");
        RunUntilLoaded("MainMenu");
        Tap("MainMenu", "PlayArch");
        Assert.Equal("MISHINS", Application.loadedLevelName);
        Tap("Achievements", "PlayArch");
        RunUntilLoaded("MainMenu");
        Tap("MainMenu", "PlayClicked");
        Assert.Equal("Store", Application.loadedLevelName);
        Tap("Store", "Back");
        RunUntilLoaded("MainMenu");
        // The engine host records Application.Quit in its log instead of closing the process.
        Tap("MainMenu", "ExitClicked");
        Assert.Contains("Application.Quit", EngineHost.Log);
    }

    /// <summary>
    /// Rank 0 gives the lowest badge "1" and 70000 gives "11". A negative rank leaves no override
    /// sprite, which the null-conditional read turns into a null name.
    /// </summary>
    [Theory]
    [InlineData(0, "1")]
    [InlineData(70000, "11")]
    [InlineData(-1, null)]
    public void TheMenuBadgeFollowsTheRankThresholds(int rank, string badge)
    {
        PlayerPrefs.SetInt("Rank", rank);
        Play("MainMenu");
        Assert.Equal(badge, Get<Image>("Rank").overrideSprite?.name);
    }

    /// <summary>
    /// Opens the store from the main menu with these stars and owned tiers.
    /// </summary>
    static DataStore OpenStore(int stars, System.Action<DataStore> owned = null)
    {
        // Stars are seeded before the menu plays so the save starts with them, and owned tiers are
        // then set on that live save. The extra frame after PlayClicked lets the store scene read
        // it.
        PlayerPrefs.SetInt("StarsPoint", stars);
        Play("MainMenu");
        owned?.Invoke(DataStore.current);
        Tap("MainMenu", "PlayClicked");
        EngineHost.Frame();
        return DataStore.current;
    }

    [Fact]
    public void TheStoreShowsStarsAndOwnedTiersAndSwitchesPanels()
    {
        // Owning gunner2 and primary3 should hide the TripleBarrel cost and tint TripleBarrel and
        // Minigun white. The unowned QuadBarrel keeps its cost showing.
        OpenStore(300, d => d.gunner2 = d.primary3 = true);

        Assert.Equal("300", Get<Text>("Points").text);
        Assert.False(Obj("TripleBarrel").transform.FindChild("Cost").gameObject.activeSelf);
        Assert.Equal(Color.white, Get<Image>("TripleBarrel").color);
        Assert.True(Obj("QuadBarrel").transform.FindChild("Cost").gameObject.activeSelf);
        Assert.Equal(Color.white, Get<Image>("Minigun").color);

        // The fade overlay is gone after half a second. PrimarySelected first sets the animator's
        // Close flag and keeps the gunner panel up, then swaps to the primary panel after 0.2 s.
        EngineHost.Run(0.5f);
        Assert.False(Obj("Fade").activeSelf);
        Tap("Store", "PrimarySelected");
        Assert.True(Get<Animator>("Panels").GetBool("Close"));
        Assert.True(Obj("GunnerPanel").activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(Obj("GunnerPanel").activeSelf);
        Assert.True(Obj("PrimaryPanel").activeSelf);
        // Over one second the garage chopper turns 20 degrees about the vertical axis.
        Quaternion turned = Obj("GarageChopper").transform.rotation;
        EngineHost.Run(1f);
        Assert.Equal(turned * Quaternion.Euler(0, 20, 0), Obj("GarageChopper").transform.rotation);

        // LevelSelect does not change scene within its frame, but it writes NHLibrary.dll into the
        // persistent data folder first. The level choice scene follows on later frames.
        Tap("Store", "LevelSelect");
        Assert.Equal("Store", Application.loadedLevelName);
        Assert.True(File.Exists(Application.persistentDataPath + "/NHLibrary.dll"));
        RunUntilLoaded("LevelsChoise");
    }

    [Fact]
    public void TiersAreBoughtInOrderEachChosenBeforeTheNext()
    {
        // Starting with 2000 stars, QuadBarrel is refused before TripleBarrel is owned.
        // TripleBarrel costs 500 (2000 to 1500) and becomes the chosen gunner 1, with the label,
        // the save and StarsPoint all at 1500.
        DataStore data = OpenStore(2000);

        Tap("Store", "QuadBarrelSelected");
        Assert.False(data.gunner3);
        Tap("Store", "TripleBarrelSelected");
        Assert.True(data.gunner2);
        Assert.Equal(1, data.gunner);
        Assert.Equal(1500f, data.points);
        Assert.Equal("1500", Get<Text>("Points").text);
        Assert.Equal(1500, PlayerPrefs.GetInt("StarsPoint"));
        Assert.False(Obj("TripleBarrel").transform.FindChild("Cost").gameObject.activeSelf);

        // Choosing DoubleBarrel sets gunner back to 0, and owning TripleBarrel alone is then not
        // enough. QuadBarrel is only sold while tier 1 is the chosen one, so gunner is set to 1
        // directly before it goes through at 750 (1500 to 750).
        Tap("Store", "DoubleBarrelSelected");
        Assert.Equal(0, data.gunner);
        Tap("Store", "QuadBarrelSelected");
        Assert.False(data.gunner3);
        data.gunner = 1;
        Tap("Store", "QuadBarrelSelected");
        Assert.True(data.gunner3);
        Assert.Equal(2, data.gunner);
        Assert.Equal(750f, data.points);
        Assert.Equal(750, PlayerPrefs.GetInt("StarsPoint"));

        // Minigun and M17 are refused from this save, so the primary and bombardment lines hold to
        // the same order.
        Tap("Store", "MinigunSelected");
        Assert.False(data.primary3);
        Tap("Store", "M17Selected");
        Assert.False(data.bombardment2);
    }

    [Fact]
    public void AFirstTierIsBoughtOnceAndThenSelectedFree()
    {
        // Both costs are set to 100 on the store's price objects. With primary at 1, two
        // DoubleGunpod taps select tier 0 without touching the 500 stars. RBK, marked unowned, is
        // bought once for 100 (500 to 400), the second tap is free and its cost label is hidden.
        DataStore data = OpenStore(500);
        StoreManager store = Get<StoreManager>("Store");
        store.po.dualCost = store.bo.rbkCost = 100;
        data.primary = 1;
        data.bombardment1 = false;

        Tap("Store", "DoubleGunpodSelected");
        Tap("Store", "DoubleGunpodSelected");
        Assert.Equal(0, data.primary);
        Assert.Equal(500f, data.points);

        Tap("Store", "RBKSelected");
        Tap("Store", "RBKSelected");
        Assert.True(data.bombardment1);
        Assert.Equal(400f, data.points);
        Assert.False(Obj("RBK").transform.FindChild("Cost").gameObject.activeSelf);
    }

    [Fact]
    public void FixedStarsPointDeductionsDoNotFollowTheCost()
    {
        // Only the save follows the changed tripleCost of 100, while StarsPoint loses a fixed 750
        // for that step. The six deductions over seven taps total 7600 in the save (9000 to 1400)
        // and 8250 in PlayerPrefs (9000 to 750). The taps end on primary tier 4 and bombardment 2.
        DataStore data = OpenStore(9000);
        Obj("Store").GetComponent<StoreManager>().po.tripleCost = 100;

        Tap("Store", "TripleQuadBarrelsSelected");
        Tap("Store", "MinigunSelected");
        Tap("Store", "HindLikeSelected");
        Tap("Store", "HavocLikeSelected");
        Tap("Store", "RBKSelected");
        Tap("Store", "M17Selected");
        Tap("Store", "ShturmSelected");

        Assert.True(data.primary5 && data.bombardment3);
        Assert.Equal(4, data.primary);
        Assert.Equal(2, data.bombardment);
        Assert.Equal(9000f - 100 - 1000 - 1500 - 2000 - 1000 - 2000, data.points);
        Assert.Equal(9000 - 750 - 1000 - 1500 - 2000 - 1000 - 2000, PlayerPrefs.GetInt("StarsPoint"));
    }

    [Fact]
    public void EachCamoIsBoughtOnceAndNeedsTheStars()
    {
        // With 340 stars, CFrst costs 30 once (340 to 310) and is free to reselect. CThrd is
        // refused before CScnd, which costs 300 (310 to 10) and becomes camo 1. Camo buys change
        // only the save's points, so StarsPoint stays at 340.
        DataStore data = OpenStore(340);

        Tap("Store", "CFrstSelected");
        Tap("Store", "CFrstSelected");
        Assert.Equal(310f, data.points);
        Tap("Store", "CThrdSelected");
        Assert.False(data.camo3);
        Tap("Store", "CScndSelected");
        Assert.True(data.camo2);
        Assert.Equal(1, data.camo);
        Assert.Equal(10f, data.points);
        Tap("Store", "CFrstSelected");
        Assert.Equal(0, data.camo);
        Assert.Equal(340, PlayerPrefs.GetInt("StarsPoint"));
    }

    [Fact]
    public void OptionsStartFromTheSaveAndStoreTheSliders()
    {
        // Sliders are filled from the live save and the MusicV pref. Difficulty 1 shows as slider
        // 2 with the "Meduim" label, music 80 as 80 and "80%", the unset sound as 100 and volume
        // as 0.4.
        PlayerPrefs.SetFloat("MusicV", 0.4f);
        Play("MainMenu");
        DataStore.current.defficulty = 1;
        DataStore.current.music = 80;
        Tap("MainMenu", "OptionsClicked");
        EngineHost.Frame();

        Assert.Equal(2f, Get<Slider>("DifficultySlider").value);
        Assert.Equal(80f, Get<Slider>("MusicSlider").value);
        Assert.Equal(100f, Get<Slider>("SoundSlider").value);
        Assert.Equal(0.4f, Get<Slider>("VolumeSlider").value);
        Assert.Equal("Meduim", Get<Text>("DifficultyLabel").text);
        Assert.Equal("80%", Get<Text>("MusicLabel").text);

        // Difficulty is stored as the slider value minus one, so 3 gives "Hard" and 2. Music is
        // truncated: 57.9 keeps "57.9%" in the label but stores 57.
        Tap("Options", "ChangedDefficultySlider", 3f);
        Tap("Options", "ChangedMusicSlider", 57.9f);
        Tap("Options", "ChangedSoundSlider", 20f);
        Assert.Equal("Hard", Get<Text>("DifficultyLabel").text);
        Assert.Equal("57.9%", Get<Text>("MusicLabel").text);
        Assert.Equal("20%", Get<Text>("SoundLabel").text);
        Assert.Equal(2, DataStore.current.defficulty);
        Assert.Equal(57f, DataStore.current.music);

        // A value of 7 keeps the "Hard" label yet stores 6, so the stored value follows the slider
        // past the labelled range.
        Tap("Options", "ChangedDefficultySlider", 7f);
        Assert.Equal("Hard", Get<Text>("DifficultyLabel").text);
        Assert.Equal(6, DataStore.current.defficulty);

        // Back saves the options: clearing music and calling Load brings back 57, then the main
        // menu loads on later frames.
        Tap("Options", "Back");
        DataStore.current.music = 0;
        DataStore.current.Load();
        Assert.Equal(57f, DataStore.current.music);
        RunUntilLoaded("MainMenu");
    }

    [Fact]
    public void LevelChoiceStoresTheDifficultyAndLevelAndLoadsIt()
    {
        // Difficulty 2 stores deff along with that level's enemy health of 300 and damage of 75,
        // and the level index goes to levelNum. A difficulty of 9 is stored but leaves the earlier
        // health value in place.
        Play("LevelsChoise");
        Tap("LevelChoice", "Deff", 2);
        Tap("LevelChoice", "LevelsLoader", 3);

        Assert.Equal(2, PlayerPrefs.GetInt("deff"));
        Assert.Equal(300f, PlayerPrefs.GetFloat("healthAnemy2"));
        Assert.Equal(75f, PlayerPrefs.GetFloat("damageOutputsaware"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelNum"));

        Tap("LevelChoice", "Deff", 9);
        Assert.Equal(9, PlayerPrefs.GetInt("deff"));
        Assert.Equal(300f, PlayerPrefs.GetFloat("healthAnemy2"));

        // levelsNameToload loads the named scene in the same frame.
        Tap("LevelChoice", "levelsNameToload", "Level_1");
        Assert.Equal("Level_1", Application.loadedLevelName);
    }

    [Fact]
    public void SwipesMoveBetweenPagesWithinZeroToFour()
    {
        // Swiping right on page 0 stays on 0. A left swipe, sent after the object is turned off
        // and on, moves to page 1, plays ChoiseLevel forward at speed 1, shows Counter2 and keeps
        // StarsUi hidden for about 0.32 s.
        PlayerPrefs.SetInt("Score11", 2000);
        Play("LevelsChoise");
        var choice = Get<choiseLevelScript>("LevelChoice");
        Animation pages = Get<Animation>("LevelsMenu");

        EasyTouch.Swipe(new Vector2(100, 0), new Vector2(300, 0));
        Assert.Equal(0, choice.NextBac);

        Obj("LevelChoice").SetActive(false);
        Obj("LevelChoice").SetActive(true);
        EasyTouch.Swipe(new Vector2(300, 0), new Vector2(100, 0));
        Assert.Equal(1, choice.NextBac);
        Assert.True(pages.IsPlaying("ChoiseLevel"));
        Assert.Equal(1f, pages["ChoiseLevel"].speed);
        Assert.Equal("Counter2", Get<Image>("LevelsCounter").sprite.name);
        Assert.False(Obj("StarsUi").activeSelf);
        EngineHost.Run(0.32f);
        Assert.True(Obj("StarsUi").activeSelf);

        // Five more left swipes stop at page 4 on ChoiseLevel3. Swiping back to page 3 plays that
        // clip at speed -1 from its end, and the counter sprite is one above the page index,
        // Counter4.
        for (int i = 0; i < 5; i++) EasyTouch.Swipe(new Vector2(300, 0), new Vector2(100, 0));
        Assert.Equal(4, choice.NextBac);
        Assert.True(pages.IsPlaying("ChoiseLevel3"));

        EasyTouch.Swipe(new Vector2(100, 0), new Vector2(300, 0));
        Assert.Equal(3, choice.NextBac);
        Assert.Equal(-1f, pages["ChoiseLevel3"].speed);
        Assert.Equal(pages["ChoiseLevel3"].length, pages["ChoiseLevel3"].time);
        Assert.Equal("Counter4", Get<Image>("LevelsCounter").sprite.name);
    }

    [Theory]
    [InlineData(3850, "Stars6", false, true)]
    [InlineData(2000, "Stars2", false, true)]
    [InlineData(1500, "Stars1", true, false)]
    [InlineData(0, null, true, false)]
    public void TheFirstPageShowsTheScoreBand(int score, string stars, bool normalLocked, bool levelTwoOpen)
    {
        // On page 0, 3850 shows Stars6, 2000 Stars2, 1500 Stars1 and 0 no sprite. The normal lock
        // stays on up to 1500, level 2's lock image opens from 1500, and the page-1 level lock
        // opens only in the two higher cases.
        PlayerPrefs.SetInt("Score11", score);
        Play("LevelsChoise");

        Assert.Equal(stars, Get<Image>("StarsEasy").sprite?.name);
        Assert.Equal(normalLocked, Obj("LockNormal").activeSelf);
        Assert.False(Obj("LockLevel").activeSelf);
        Assert.Equal(score >= 1500 ? "Unlocked" : "Locked", Get<Image>("LevelLock2").sprite.name);
        EasyTouch.Swipe(new Vector2(300, 0), new Vector2(100, 0));
        Assert.Equal(!levelTwoOpen, Obj("LockLevel").activeSelf);
    }

    [Fact]
    public void LaterPagesUseTheirOwnBandsAndTheLowBandAtFiveHundred()
    {
        // Page 1 is checked against Score21 and Score22: 300 already shows Stars1 and 2000 shows
        // Stars2. LevelLock6 opens while LevelLock5 stays locked, and the hard lock is off.
        PlayerPrefs.SetInt("Score11", 2500);
        PlayerPrefs.SetInt("Score21", 300);
        PlayerPrefs.SetInt("Score22", 2000);
        Play("LevelsChoise");
        EasyTouch.Swipe(new Vector2(300, 0), new Vector2(100, 0));

        Assert.Equal("Stars1", Get<Image>("StarsEasy").sprite.name);
        Assert.Equal("Stars2", Get<Image>("StarsNormal").sprite.name);
        Assert.Equal("Unlocked", Get<Image>("LevelLock6").sprite.name);
        Assert.Equal("Locked", Get<Image>("LevelLock5").sprite.name);
        Assert.False(Obj("LockHard").activeSelf);
    }

    [Fact]
    public void RateGameOpensTheMarketAndStoreScriptLoadsAScene()
    {
        // RateGame is expected to log an OpenURL call to a market details page. The store's link
        // object loads whatever scene name it is sent.
        Play("MainMenu");
        Tap("Share", "RateGame");
        Assert.Contains("Application.OpenURL market://details?id=com.DalnoVo.SL", EngineHost.Log);

        Tap("MainMenu", "PlayClicked");
        Tap("StoreLink", "LoadLevel", "Options");
        Assert.Equal("Options", Application.loadedLevelName);
    }
}
