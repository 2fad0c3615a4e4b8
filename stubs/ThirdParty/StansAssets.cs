// Stand-ins for Stan's Assets mobile services: the game-service sign-in, achievements and
// leaderboards (UM_GameServiceManager, GooglePlayConnection, GooglePlayManager) and the ad network
// (UM_AdManager). They answer locally and log each call: connecting succeeds at once, scores and
// achievements are kept, and no real ad is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
    static T current;

    static SA_Singleton()
    {
        EngineHost.resets.Add(() => current = null);
    }

    public static T Instance
    {
        get { return current ?? (current = new T()); }
    }

    public static T instance { get { return Instance; } }
}

public static class SA_StatusBar
{
    public static string text;
}

/// <summary>
/// The base of the plug-in's feature samples; here only a behaviour.
/// </summary>
public class BaseIOSFeaturePreview : MonoBehaviour
{
}

public enum UM_ConnectionState
{
    UNDEFINED,
    CONNECTED,
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;

    public UM_ConnectionState ConnectionSate = UM_ConnectionState.UNDEFINED;
    public readonly List<string> UnlockedAchievements = new List<string>();
    public readonly Dictionary<string, long> SubmittedScores = new Dictionary<string, long>();

    static UM_GameServiceManager()
    {
        EngineHost.resets.Add(() => OnPlayerConnected = OnPlayerDisconnected = null);
    }

    public void Connect()
    {
        Debug.Log("UM_GameServiceManager.Connect");
        ConnectionSate = UM_ConnectionState.CONNECTED;
        OnPlayerConnected?.Invoke();
    }

    public void UnlockAchievement(string id)
    {
        Debug.Log("UM_GameServiceManager.UnlockAchievement " + id);
        if (!UnlockedAchievements.Contains(id)) UnlockedAchievements.Add(id);
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        Debug.Log("UM_GameServiceManager.SubmitScore " + leaderboardId + " " + score);
        SubmittedScores[leaderboardId] = score;
    }

    public void ShowLeaderBoardsUI()
    {
        Debug.Log("UM_GameServiceManager.ShowLeaderBoardsUI");
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        Debug.Log("UM_GameServiceManager.ShowLeaderBoardUI " + leaderboardId);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("UM_GameServiceManager.ShowAchievementsUI");
    }
}

public static class UM_AdManager
{
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialLoadFail;
    public static event Action OnInterstitialClosed;

    static int banners;
    static bool interstitialLoaded;

    static UM_AdManager()
    {
        EngineHost.resets.Add(() =>
        {
            ResetActions();
            banners = 0;
            interstitialLoaded = false;
        });
    }

    public static void Init()
    {
        Debug.Log("UM_AdManager.Init");
    }

    public static void ResetActions()
    {
        OnInterstitialLoaded = OnInterstitialLoadFail = OnInterstitialClosed = null;
    }

    public static void LoadInterstitialAd()
    {
        Debug.Log("UM_AdManager.LoadInterstitialAd");
        interstitialLoaded = true;
        OnInterstitialLoaded?.Invoke();
    }

    public static void StartInterstitialAd()
    {
        LoadInterstitialAd();
        ShowInterstitialAd();
    }

    /// <summary>
    /// Shows nothing: a loaded interstitial closes at once; without one the load fails.
    /// </summary>
    public static void ShowInterstitialAd()
    {
        Debug.Log("UM_AdManager.ShowInterstitialAd");
        if (!interstitialLoaded)
        {
            OnInterstitialLoadFail?.Invoke();
            return;
        }
        interstitialLoaded = false;
        OnInterstitialClosed?.Invoke();
    }

    public static int CreateAdBanner(TextAnchor anchor)
    {
        banners++;
        Debug.Log("UM_AdManager.CreateAdBanner " + anchor + " -> " + banners);
        return banners;
    }

    public static bool IsBannerLoaded(int id)
    {
        return id > 0 && id <= banners;
    }

    public static void ShowBanner(int id)
    {
        Debug.Log("UM_AdManager.ShowBanner " + id);
    }

    public static void HideBanner(int id)
    {
        Debug.Log("UM_AdManager.HideBanner " + id);
    }
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_CONNECTED,
}

public class GooglePlayConnectionResult
{
    public string code = "SUCCESS";
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GPConnectionState State { get; private set; }
    public static GPConnectionState state { get { return State; } }

    static GooglePlayConnection()
    {
        EngineHost.resets.Add(() =>
        {
            State = GPConnectionState.STATE_UNCONFIGURED;
            ActionPlayerConnected = ActionPlayerDisconnected = null;
            ActionConnectionResultReceived = null;
        });
    }

    public void connect()
    {
        Debug.Log("GooglePlayConnection.connect");
        State = GPConnectionState.STATE_CONNECTED;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
        ActionPlayerConnected?.Invoke();
    }
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS,
}

public enum GPBoardTimeSpan
{
    ALL_TIME,
}

public class GPScore
{
    public int rank;
    public string playerId;
    public long score;
}

/// <summary>
/// Holds the local player's best score, the only entry in every list.
/// </summary>
public class GPLeaderBoard
{
    internal GPScore playerScore = new GPScore { rank = 1, playerId = "local-player" };

    public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return new List<GPScore> { playerScore };
    }

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return playerScore;
    }
}

public class GooglePlayResult
{
}

public class GP_LeaderboardResult : GooglePlayResult
{
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionScoresListLoaded;

    readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

    static GooglePlayManager()
    {
        EngineHost.resets.Add(() =>
        {
            ActionScoreSubmited = null;
            ActionScoresListLoaded = null;
        });
    }

    /// <summary>
    /// Keeps the best score per leaderboard, then reports the submit and the reloaded list.
    /// </summary>
    public void SubmitScoreById(string leaderboardId, long score)
    {
        Debug.Log("GooglePlayManager.SubmitScoreById " + leaderboardId + " " + score);
        if (!boards.TryGetValue(leaderboardId, out GPLeaderBoard board)) boards[leaderboardId] = board = new GPLeaderBoard();
        board.playerScore.score = Math.Max(board.playerScore.score, score);
        ActionScoreSubmited?.Invoke(new GP_LeaderboardResult());
        ActionScoresListLoaded?.Invoke(new GooglePlayResult());
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        return boards.TryGetValue(leaderboardId, out GPLeaderBoard board) ? board : null;
    }

    public void LoadLeaderBoards()
    {
        Debug.Log("GooglePlayManager.LoadLeaderBoards");
        ActionScoresListLoaded?.Invoke(new GooglePlayResult());
    }

    public void ShowLeaderBoardsUI()
    {
        Debug.Log("GooglePlayManager.ShowLeaderBoardsUI");
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GooglePlayManager.ShowAchievementsUI");
    }
}
