using UnityEngine;

public  class LeadrBoardAndArchevmentsISOAndroid : BaseIOSFeaturePreview 
{
   public int  hiScore = 100;

   
   string leaderBoardId = "NHLB_ar";//used same leaderboard for both android and ios
	string Achevment_1 = "Ach1";
	string Achevment_2 = "Ach2";
	string Achevment_3 = "Ach3";
	string Achevment_4 = "Ach4";
	string Achevment_5 = "Ach5";

    // Use this for initialization
    void Awake() 
	{

        // The saved Rank replaces the default 100 and is submitted as the score; a missing key
        // gives 0.
        hiScore = PlayerPrefs.GetInt("Rank");//setting score variable to that saved in prefrences




		// Connect is requested before subscribing; the state check below covers a connection
		// already made.
		SA_Singleton<UM_GameServiceManager>.Instance.Connect();//connecting to playservices

		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
           OnPlayerConnected();
		}
	}

	void OnDestroy()
	{
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}
	
	

    //called to show android default view containing all leaderboards
   public void ShowLeadersFuckers()
   {
     // Opens the list of all leaderboards, then this game's own leaderboard.
     SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
     //Android and ios both.

     
     SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderBoardId);

   }

   public void ShowAchevments()
   {

        SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();

   }


   /// <summary>
   /// Static so callers need no instance; Arch is an achievement id.
   /// </summary>
   public static void UnlockArchevments(string Arch)
   {

        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(Arch);

   }
   void OnPlayerConnected()
	{

	SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderBoardId, hiScore);
        



	}

   void OnPlayerDisconnected()
   {
	   
   }




}
