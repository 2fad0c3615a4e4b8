/*
 * Checks what the game sends to the game-service, Google Play and ad managers. It covers
 * achievements unlocked from the achievements screen and from a level finish, leaderboard
 * connection and score submission, and ad loading and banners. Each test seeds PlayerPrefs, loads
 * a scene and taps named objects. It then reads the managers' recorded unlocks and scores or the
 * lines written to EngineHost.Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Copies the unlocked achievement IDs in the order they were sent, so tests can compare exact
    /// sequences.
    /// </summary>
    static string[] Sent { get { return UM_GameServiceManager.Instance.UnlockedAchievements.ToArray(); } }

    [Fact]
    public void TheAchievementsScreenLightsEarnedIconsAndSendsThem()
    {
        PlayerPrefs.SetInt("completeLevel1", 1);
        PlayerPrefs.SetInt("AllNormal", 1);
        PlayerPrefs.SetInt("Solider", 600);
        PlayerPrefs.SetInt("PickUp", 50);
        PlayerPrefs.SetInt("Tank", 250);
        Play("MainMenu");
        Tap("MainMenu", "PlayArch");
        EngineHost.Frame();

        // Icon numbers and achievement IDs do not map one to one. Icons 8, 9 and 13 light up but
        // A8, A9 and A13 are not sent, while A11, A12 and A17 are sent without their icons lit.
        int[] lit = { 1, 7, 8, 9, 10, 13, 18, 19, 20, 21, 22 };
        for (int i = 1; i <= 22; i++)
            Assert.Equal(lit.Contains(i), Get<Image>("Achievement" + i).color.Equals(Color.white));

        Tap("AchievementsOnline", "GetArtchevments");
        Tap("AchievementsOnline", "GetKillArchevments");
        Assert.Equal(new[] { "A1", "A7", "A10", "A11", "A12", "A17", "A18", "A19", "A20", "A21", "A22" }, Sent);

        // Leaving the screen activates the Fade object with its In flag set, and the main menu has
        // loaded after 0.2 s of run time.
        Tap("Achievements", "PlayArch");
        Assert.True(Obj("Fade").activeSelf);
        Assert.True(Get<Animator>("Fade").GetBool("In"));
        EngineHost.Run(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AFinishedLevelSendsTheLevelAndKillAchievements()
    {
        PlayerPrefs.SetInt("deff", 1);
        PlayerPrefs.SetInt("levelNum", 1);
        PlayerPrefs.SetInt("Score51", 1);
        PlayerPrefs.SetInt("Solider", 2000);
        // Saves Score13, Score23 and so on up to Score63, one key per level ending in 3. After the
        // finish, AllHard is expected to be set.
        foreach (int level in new[] { 1, 2, 3, 4, 5, 6 }) PlayerPrefs.SetInt("Score" + level + "3", 1);
        Play("Level_1");

        Get<GameUiMan>("UIControler").ScoresSet(1);

        // The order is fixed: A2 and A5 come first, A23 sits between A5 and A6, and A8 to A12 come
        // last.
        Assert.Equal(new[] { "A2", "A5", "A23", "A6", "A8", "A9", "A10", "A11", "A12" }, Sent);
        Assert.Equal(1, PlayerPrefs.GetInt("completeLevel2"));
        Assert.Equal(1, PlayerPrefs.GetInt("AllHard"));
    }

    [Fact]
    public void TheLeaderboardsConnectSubmitAndLogTheLoadedScores()
    {
        PlayerPrefs.SetFloat("Score", 12.9f);
        Play("MISHINS");
        // The connection completes between 1.9 s and 2.1 s after load. The saved float score of
        // 12.9 is then submitted and read back as 12.
        EngineHost.Run(1.9f);
        Assert.NotEqual(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);

        EngineHost.Run(0.2f);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.Equal(12, GooglePlayManager.Instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);
        Assert.Contains("OnScoreUpdated 1 local-player 12", EngineHost.Log);
        Assert.Contains("currentPlayerScore: 12 rank:1", EngineHost.Log);

        Tap("LeaderBoards", "OpenUI");
        Tap("LeaderBoards", "OpenUIArch");
        Assert.Contains("GooglePlayManager.ShowLeaderBoardsUI", EngineHost.Log);
        Assert.Contains("GooglePlayManager.ShowAchievementsUI", EngineHost.Log);
    }

    [Fact]
    public void TheMainMenuConnectsAndSubmitsTheRank()
    {
        PlayerPrefs.SetInt("Rank", 5000);
        Play("MainMenu");
        // Loading the main menu submits the saved Rank to the NHLB_ar leaderboard without any tap.
        Assert.Equal(5000, UM_GameServiceManager.Instance.SubmittedScores["NHLB_ar"]);

        Tap("LeaderBoard", "ShowLeadersFuckers");
        Tap("LeaderBoard", "ShowAchevments");
        Assert.Contains("UM_GameServiceManager.ShowLeaderBoardsUI", EngineHost.Log);
        Assert.Contains("UM_GameServiceManager.ShowLeaderBoardUI NHLB_ar", EngineHost.Log);
        Assert.Contains("UM_GameServiceManager.ShowAchievementsUI", EngineHost.Log);
    }

    [Fact]
    public void AdsLoadAnInterstitialAndShowTheBanner()
    {
        Play("Level_1");
        Assert.Contains("Interstitial ad content ready", EngineHost.Log);
        // Without disableAds, loading Level_1 readies an interstitial and creates banner 1 at the
        // lower centre.
        Assert.Contains("UM_AdManager.CreateAdBanner LowerCenter -> 1", EngineHost.Log);

        Tap("Ads", "showINTERS");
        Assert.Contains("Interstitial Ad was closed", EngineHost.Log);
        Tap("Ads", "HideBanner");
        Tap("Ads", "ShowBanner");
        Assert.Contains("UM_AdManager.HideBanner 1", EngineHost.Log);
        Assert.Contains("UM_AdManager.ShowBanner 1", EngineHost.Log);
    }

    [Fact]
    public void DisableAdsSkipsTheAdSetupAndInterstitialsButNotBanners()
    {
        // With disableAds set, no ad Init or interstitial line appears. ShowBanner still creates a
        // banner, this time at the upper centre.
        PlayerPrefs.SetInt("disableAds", 10);
        Play("Level_1");
        Tap("Ads", "showINTERS");
        Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("UM_AdManager.Init") || line.Contains("Interstitial"));

        Tap("Ads", "ShowBanner");
        Assert.Contains("UM_AdManager.CreateAdBanner UpperCenter -> 1", EngineHost.Log);
        Assert.Contains("UM_AdManager.ShowBanner 1", EngineHost.Log);
    }
}
