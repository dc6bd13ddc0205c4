/*
 * Keeps one persistent copy of the game's shared session state (score, chosen wickets and team,
 * screen flags) that other scripts read and write through the static _obj. Awake sets night mode
 * from the clock, loads the lifetime total score from PlayerPrefs, keeps only the first instance
 * alive across scene loads, and starts the ads service. The ACH_ methods turn score or boundary
 * counts into achievement reports through ThirdParties. Update routes the Escape key per scene: it
 * closes any open overlay first, otherwise it goes back a screen or offers to quit.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake to the first instance; other scripts reach all of these fields through
	/// GameManager._obj.
	/// </summary>
	public static GameManager _obj;

	public string CURRENT_SCREEN = string.Empty;

	public float CameraSize = 5f;

	public int GAME_SCORE;
	
	public int WICKETS_SELECTED=1;

	public Vector2 SCREEN_SIZE;

	public string SELECTED_TEAM = string.Empty;

	public int BALL_NUMBER;

	public string m_userName = string.Empty;

	public bool b_IsLoaderShown;

	public bool b_isGamePaused=false;

	public int TOTAL_GAME_SCORE;

	public int BALLS_FACED;
	
	public int maxNameLength=15;

	public string TEAM_NAME=string.Empty;

	public bool b_nightMode;

	public bool b_updateShown=false;

	public int gamePlayCount=0;

	public int GAME_SCORE_NEW;

	/// <summary>
	/// Star thresholds for each wickets mode, read by GameOver.GetStarCount: a score at or above
	/// entry j earns j+1 stars.
	/// </summary>
	public int[] WICKET_STAR_1=new int[5]{10,25,50,100,150};

	public int[] WICKET_STAR_3=new int[5]{30,75,150,300,450};

	public int[] WICKET_STAR_5=new int[5]{50,125,250,500,1050};
	
	public string currentPkgID=string.Empty;

	public int saveMeWickets=1;

	public int SCORE_LIMIT=150;

	public bool m_isBadWordsFetched=false;

	public bool m_isEnterNameOn=false;

	public Sprite nightBg;

	public bool b_editName=false;

	public float FADE_TIME=0.5f;
	
	public bool b_appInstalled=false;

	public bool b_installApp=false;

	public bool b_isSaveMeScreen=false;

	public bool b_isLeaderboardOn=false;

	public int rateUsPopupCount=0;

	void Awake()
		
	{

		DateTime currentTime = DateTime.Now;

		// Evening and early-morning hours count as night: 19:00 or 05:30 set night mode, while
		// 07:00 or 17:59 do not.
		if (currentTime.Hour>=18 || (currentTime.Hour>=0 && currentTime.Hour<=6) ){
			b_nightMode=true;

			GameObject mainBg=GameObject.Find("mainBG");


		}



		// PlayerPrefs.GetInt returns 0 when the key has never been saved, so a first launch starts
		// from zero.
		TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");

		// A copy created by loading a scene that already holds one destroys itself, so the first
		// instance and its state survive.
		if(_obj){
			
			Destroy(this.gameObject);

		}else{

			_obj=this;

			DontDestroyOnLoad(this);


		}

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
	}

	/// <summary>
	/// Only exact counts of 3 and 6 report anything, so the caller must pass the running streak
	/// length and not a total.
	/// </summary>
	public void ACH_HattrickFour(int count){

		if (count==3) {

			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_HATTRICK_FOURS","Hat Trick - Fours",20);

		}else if(count==6){
			

			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DOUBLE_HATTRICK_FOURS","Double Hat Trick - Fours",40);


		}



	}

	/// <summary>
	/// Checked from highest down, so a score reports just one achievement: 150 reports the 100-run
	/// one, and exactly 200 also reports 100 because the test is strict.
	/// </summary>
	public void ACH_SingleWicketScore(int score){


		if (score>200) {
			
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_INDIVIDUAL_200","Individual 200 runs",100);

		}else if(score>99){


			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_INDIVIDUAL_100","Individual 100 runs",60);



		}else if(score>49){



			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_INDIVIDUAL_50","Individual 50 runs",30);


		}


	}

	public void ACH_HattrickSix(int count){

		if (count==3) {

			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_HATTRICK_SIXES","Hat Trick - Sixes",30);

		}else if(count==6){


			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DOUBLE_HATTRICK_SIXES","Double Hat Trick - Sixes",60);


		}



	}


	public void ACH_25Fours(){

		ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_25_FOURS","25+ Fours",50);

	

	}


	public void ACH_25Sixes(){

		ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_25_SIXES","25+ Sixes",100);

	
	}


	/// <summary>
	/// Reads GAME_SCORE, not a parameter, so call it after the final score is set; 350 reports
	/// Triple Ton, 99 or less reports nothing.
	/// </summary>
	public void ACH_GameScore(){



		if (GAME_SCORE>499) {

			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_FIVE_TON","Five Ton of Score",120);


		}else if(GAME_SCORE>399){


			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_QUAD_TON","Quad Ton of Score",100);

		}else if(GAME_SCORE>299){

			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_TRIPLE_TON","Triple Ton of Score",70);


		}else if(GAME_SCORE>199){


			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DOUBLE_TON","Double Ton of Score",50);


		}else if(GAME_SCORE>99){



			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_CENTURY","Century of Score",20);

		}


	}

	public void ACH_TotalScore(){

		ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_MASTER_BLASTER","Master Blaster",150);


	}
	void Update(){


		// On Android the back button arrives as KeyCode.Escape.
		if(Input.GetKeyDown(KeyCode.Escape)) {

			if (Application.loadedLevelName=="GameOverScene") {

				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
				}else{

					Application.LoadLevel("IntroScene");
				}
				

			}else if (Application.loadedLevelName=="SRH" || Application.loadedLevelName=="RR" || Application.loadedLevelName=="RCB" || Application.loadedLevelName=="MI" || Application.loadedLevelName=="KXIP" || Application.loadedLevelName=="KKR" || Application.loadedLevelName=="DD" || Application.loadedLevelName=="CSK"){


				if(b_isSaveMeScreen){

					SoundManagaer._obj.StopAllSounds();
					
					Application.LoadLevel("GameOverScene");


				}else{

					if(!b_isGamePaused){
						PlayerController._obj.PauseGame();
					}else{
						PlayerController._obj.ResumeGame();
					}


				}


			}else if(Application.loadedLevelName=="MatchSelection"){

				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
				}else{

					Application.LoadLevel("TeamSelection");
				}

				

			}else if(Application.loadedLevelName=="TeamSelection"){
				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
				}else{
					Application.LoadLevel("IntroScene");
				}

	

			}else if(Application.loadedLevelName=="IntroScene"){

				// Priority order: leaderboard, then more-games list, then name editor, then a
				// loaded interstitial, and only then the quit prompt.
				if(b_isLeaderboardOn){
					
					LeaderboardData._obj.HideLeaderboard();

				}else if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
				}else if(b_editName){


					ButtonHandler._obj.HideEditName();

				}else if(ThirdParties.i.b_isInterstitialLoaded){
				
					ThirdParties.i.ShowInterstitial();


				}else{

					EtceteraAndroid.showAlert("Exit Game?", "Are you sure?", "Quit", "Cancel");


				}
				

			} else if(Application.loadedLevelName == "IPLSchedule"){
				
				// The first back press closes the open result panel and clears its flag; the next
				// one leaves the scene.
				if(ThirdParties.i.b_isViewResultOn)
				{
					GameObject matchResult = GameObject.Find("ViewResult");
					
					if(matchResult)
					{
						matchResult.SetActive(false);
						ThirdParties.i.b_isViewResultOn = false;
					}
				}else
				{
					ShowFullScreenAdOnBack();
					Application.LoadLevel("IntroScene");
				}
			} else if(Application.loadedLevelName == "IPLTeams")
			{
				if(ThirdParties.i.b_isTeamViewOn)
				{
					GameObject teamDetail = GameObject.Find("TeamDetail");
					
					if(teamDetail)
					{
						teamDetail.SetActive(false);
						ThirdParties.i.b_isTeamViewOn = false;
					}
				}else
				{
					ShowFullScreenAdOnBack();
					Application.LoadLevel("IntroScene");
				}
			}else if(Application.loadedLevelName == "IPLHistory")
			{
				ShowFullScreenAdOnBack();
				Application.LoadLevel("IntroScene");
			}else if(Application.loadedLevelName == "IPLPoints")
			{
				ShowFullScreenAdOnBack();
				Application.LoadLevel("IntroScene");
			}

		}


	}

	/// <summary>
	/// Called before LoadLevel, so loadedLevelName still names the screen being left; the ad shows
	/// only when isFullscreenAdActive is 1.
	/// </summary>
	private void ShowFullScreenAdOnBack()
	{
		if(Application.loadedLevelName=="IPLHistory" || Application.loadedLevelName=="IPLSchedule" || Application.loadedLevelName=="IPLTeams" || Application.loadedLevelName=="IPLPoints")
		{
			if(ThirdParties.i.isFullscreenAdActive==1){
				ThirdParties.i.ShowInterstitial();
			}
		}
	}


	/// <summary>
	/// Hiding first leaves one dialog open, and CancelInvoke restarts the 15-second auto-hide:
	/// calls at t=0 and t=10 hide it at t=25.
	/// </summary>
	public void ShowPreloader(string _title,string msg){
		
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showProgressDialog(_title, msg);
		CancelInvoke("HidePreloader");
		Invoke("HidePreloader",15f);



	}

	public void HidePreloader(){

		EtceteraAndroid.hideProgressDialog();

	}





	public void SetEvents(){


	}

	public void ResetOnReplay(){


		GAME_SCORE=0;


	}

	public void PauseGame(){
		
		// A time scale of 0 freezes time-driven motion; ResumeGame restores normal speed with 1.
		Time.timeScale=0f;


	}

	public void ResumeGame(){

		Time.timeScale=1f;

	}



}
