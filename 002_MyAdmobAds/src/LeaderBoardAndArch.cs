/*
 * Connects to Google Play Games and submits the locally saved score to one leaderboard. Start
 * waits, reads the float "Score", subscribes to connection and score events, then requests a
 * connection if there is none. SubmitScore runs on player connect, on every connection result, and
 * once right after the connect request, so the same score can be sent several times. Loaded score
 * lists are only written to the log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public class LeaderBoardAndArch : MonoBehaviour
{


	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	private GPLeaderBoard loadedLeaderBoard;
	private float score;



	private GPCollectionType displayCollection = GPCollectionType.FRIENDS;
	private GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;


    IEnumerator Start()
    {
        // Everything below waits for these two seconds, so the score and event handlers are not
        // set up before then.
        yield return new WaitForSeconds(2);
        score = PlayerPrefs.GetFloat("Score");
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
		
		GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;

		// Handles a connection made before the handlers were added, because the connected event
		// would not fire again for it.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}

        ConncetButtonPress();
	}
	
	public void OpenUI () {
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI ();
	}
	public void OpenUIArch () {
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}

    
	
	private void ActionScoreRequestReceived(GooglePlayResult obj) {

		loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);

		if(loadedLeaderBoard == null) {
			UnityEngine.Debug.Log("No Leaderboard found");
			return;
		}
		
		// Logs the global all-time list, while the player's own entry below uses the friends and
		// all-time settings from the fields.
		List<GPScore> allScores = loadedLeaderBoard.GetScoresList(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
		foreach(GPScore loadedScore in allScores) {
			UnityEngine.Debug.Log("OnScoreUpdated " + loadedScore.rank + " " +loadedScore.playerId+ " " +loadedScore.score);
		}
		GPScore currentPlayerScore = loadedLeaderBoard.GetCurrentPlayerScore(displayTime, displayCollection);
		UnityEngine.Debug.Log("currentPlayerScore: " + currentPlayerScore.score + " rank:"+ currentPlayerScore.rank);

	}





	private void SubmitScore() {
		// The cast drops the fraction, so a score of 1234.9 is submitted as 1234.
		SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, (long) score);
	}
	
	

    private static LeaderBoardAndArch LLeaderBoardAndArch = null;

	private void OnPlayerDisconnected() {
	}
	
	private void OnPlayerConnected() {
		SubmitScore();
	}

	
	private void OnConnectionResult(GooglePlayConnectionResult result) {

		SubmitScore();

		UnityEngine.Debug.Log(result.code.ToString());
	}	
	
    

	private void ConncetButtonPress() {
		
		UnityEngine.Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());

		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		} 
		SubmitScore();
		
		
	}

	
	private static bool IsInitialized = false;


	private void OnScoreSbumitted(GP_LeaderboardResult result) {
		
	}
	


	
	public void showAchievementsUI() {
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}
	private void loadLeaderBoards() {
		SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
		SA_StatusBar.text = "Loading Leader Boards Data...";	
	}



}
