/*
 * Drives the round screen of GameUiMan through scene loads, taps and engine time, and checks the
 * results in PlayerPrefs and in the scene. It covers pausing, the level 5 start message, how a
 * finished or failed round adds experience and stars, the counting end screen, and level-up
 * badges. Most tests save PlayerPrefs first, load a scene with Play, and then act through Tap or
 * by calling GameUiMan directly. EngineHost.Frame and Run advance time so that deferred effects
 * can be checked, such as the counters running and objects being removed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// A mission whose round has earned these stars and this experience.
    /// </summary>
    static GameUiMan Round(int deff, int stars, int experience)
    {
        // These values are saved before Play so the scene loads with them. Rank 1000, Stars 7 and
        // StarsPoint 3 are the bases that the finish tests add to.
        PlayerPrefs.SetInt("deff", deff);
        PlayerPrefs.SetInt("levelNum", 1);
        PlayerPrefs.SetInt("Rank", 1000);
        PlayerPrefs.SetInt("Stars", 7);
        PlayerPrefs.SetInt("StarsPoint", 3);
        Play("Level_1");
        // The round's experience and star count are set after the scene has loaded, so ScoresSet
        // sees these values. With 175 experience, a finish gives a rank of 1000 + 175 = 1175.
        PlayerPrefs.SetInt("RankTemp", experience);
        Get<Text>("StarsCount").text = stars.ToString();
        return Get<GameUiMan>("UIControler");
    }

    [Fact]
    public void TheRoundMenuPausesShowsOptionsAndLoadsScenes()
    {
        Play("Level_1");
        // Argument 0 pauses: the pause menu opens, the on-screen controls hide and time stops.
        // Argument 1, further down, resumes.
        Tap("UIControler", "PuseGame", 0);
        Assert.True(Obj("PauseMenu").activeSelf);
        Assert.False(Obj("PauseButton").activeSelf || Obj("Controls").activeSelf || Obj("Joystick").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // OptionsMenuShow swaps between the options menu and the pause menu: 0 opens options and 1
        // returns to pause.
        Tap("UIControler", "OptionsMenuShow", 0);
        Assert.True(Obj("OptionsMenu").activeSelf);
        Assert.False(Obj("PauseMenu").activeSelf);
        Tap("UIControler", "OptionsMenuShow", 1);
        Assert.True(Obj("PauseMenu").activeSelf);
        Tap("UIControler", "PuseGame", 1);
        Assert.False(Obj("PauseMenu").activeSelf);
        Assert.True(Obj("Controls").activeSelf && Obj("Joystick").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        GameObject chopper = Obj("Chopper");
        // With Store, the test expects Level_1 to stay loaded but the Chopper to be a new object,
        // so the scene is loaded anew rather than switched.
        Tap("UIControler", "LoadLevelsName", "Store");
        Assert.Equal("Level_1", Application.loadedLevelName);
        Assert.NotSame(chopper, Obj("Chopper"));
        Tap("UIControler", "LoadLevelsNamexx", "LevelsChoise");
        Assert.Equal("LevelsChoise", Application.loadedLevelName);
    }

    [Fact]
    public void TheLevelFiveMessageHoldsTheRoundUntilDismissed()
    {
        // The sound-effects level saved before loading ends up as the cannon AudioSource volume.
        PlayerPrefs.SetFloat("soundFX", 0.25f);
        Play("Level_5");
        Assert.Equal(0.25f, Get<AudioSource>("CannonSound").volume);
        Tap("UIControler", "StartMessageOnLevel5", 0);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Obj("Controls").activeSelf || Obj("Joystick").activeSelf);
        // Dismissing restores time and the controls and removes the StartMessage object, so Obj
        // finds nothing.
        Tap("UIControler", "StartMessageOnLevel5", 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Obj("Controls").activeSelf && Obj("Joystick").activeSelf);
        Assert.Null(Obj("StartMessage"));
    }

    /// <summary>
    /// Each row pairs a difficulty with the unlock keys that a level 1 finish sets. Difficulty 3
    /// sets none, and Score16 stays 0 in every row.
    /// </summary>
    [Theory]
    [InlineData(1, new[] { "Score21", "Score12", "Score14" })]
    [InlineData(2, new[] { "Score13" })]
    [InlineData(4, new[] { "Score15" })]
    [InlineData(3, new string[0])]
    public void AFinishAddsTheTotalsOnceAndUnlocksByDifficulty(int deff, string[] unlocked)
    {
        GameUiMan ui = Round(deff, 40, 175);
        // Two finishes followed by a death must still add the totals only once: rank 1000 + 175 =
        // 1175, star points 3 + 40 = 43, and stars 7 + 40 = 47.
        ui.ScoresSet(1);
        ui.ScoresSet(1);
        ui.ScoresSet(0);

        Assert.Equal("1175", Get<Text>("TotalXp").text);
        Assert.Equal(1175, PlayerPrefs.GetInt("Rank"));
        Assert.Equal(43, PlayerPrefs.GetInt("StarsPoint"));
        Assert.Equal(47, PlayerPrefs.GetInt("Stars"));
        foreach (string key in new[] { "Score21", "Score12", "Score13", "Score14", "Score15", "Score16" })
            Assert.Equal(System.Array.IndexOf(unlocked, key) >= 0 ? 1 : 0, PlayerPrefs.GetInt(key));
        // After one frame the round is torn down: the controls are hidden and the Enemies object
        // is gone.
        EngineHost.Frame();
        Assert.False(Obj("Controls").activeSelf);
        Assert.Null(Obj("Enemies"));
    }

    [Fact]
    public void ADeathAddsTheTotalsButUnlocksAndSendsNothing()
    {
        GameUiMan ui = Round(1, 40, 175);
        // Score11 is already earned, yet a death (argument 0) still adds experience and stars
        // while unlocking no key and sending no achievement.
        PlayerPrefs.SetInt("Score11", 1);
        ui.ScoresSet(0);

        Assert.Equal(1175, PlayerPrefs.GetInt("Rank"));
        Assert.Equal(43, PlayerPrefs.GetInt("StarsPoint"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score21"));
        Assert.Empty(UM_GameServiceManager.Instance.UnlockedAchievements);
    }

    [Fact]
    public void TheEndScreenCountsExperienceThenStarsUp()
    {
        GameUiMan ui = Round(1, 40, 175);
        ui.ScoresSet(1);
        Assert.True(Obj("XpCounter").activeSelf);
        // The experience counter runs over time. At 0.1 s it reads 100, and by 0.4 s it has
        // stopped at 180, the stars show 40 and the counter is hidden.
        EngineHost.Run(0.1f);
        Assert.Equal("100", Get<Text>("RoundXp").text);
        EngineHost.Run(0.3f);

        Assert.Equal("180", Get<Text>("RoundXp").text);
        Assert.Equal("40", Get<Text>("RoundStars").text);
        Assert.False(Obj("XpCounter").activeSelf);
    }

    /// <summary>
    /// A rank of 9500 earns badge 4 and 70000 earns badge 11. A rank of 1999 earns none, and an
    /// already owned Padge4 suppresses the level-up.
    /// </summary>
    [Theory]
    [InlineData(9500, "", "4")]
    [InlineData(9500, "Padge4", null)]
    [InlineData(70000, "", "11")]
    [InlineData(1999, "", null)]
    public void TheLevelUpBadgeIsTheHighestReachedAndOnlyIfNotOwned(int rank, string owned, string badge)
    {
        Play("Level_1");
        PlayerPrefs.SetInt("Rank", rank);
        if (owned != "") PlayerPrefs.SetInt(owned, 1);
        GameUiMan ui = Get<GameUiMan>("UIControler");

        ui.SetRank();
        // A second SetRank at 20000 must award nothing more. The badge checked is still the first
        // call's, and Padge3 and Padge6 stay unset.
        PlayerPrefs.SetInt("Rank", 20000);
        ui.SetRank();

        Assert.Equal(badge, Get<Image>("RankBadge").overrideSprite?.name);
        Assert.Equal(badge != null, Obj("LevelUp").activeSelf);
        // With no badge the key becomes Padge + null, which is "Padge", and that key must stay 0.
        Assert.Equal(badge != null ? 1 : 0, PlayerPrefs.GetInt("Padge" + badge));
        Assert.Equal(0, PlayerPrefs.GetInt("Padge3") + PlayerPrefs.GetInt("Padge6"));
        Tap("UIControler", "HideLevelUP");
        Assert.False(Obj("LevelUp").activeSelf);
    }
}
