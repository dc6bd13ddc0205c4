/*
 * Runs when the game-over scene loads. Awake counts visits to offer a rating prompt on every fifth
 * one, puts the match score into a range label for the analytics events, and works out the star
 * count. Start schedules the interstitial check two seconds later, sets the banner, wires the
 * scene's sound controls, restores normal time and shows the best score saved for each wickets
 * mode. All shared state is read from GameManager._obj and ThirdParties.i.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;



public class GameOver : MonoBehaviour {

	public GameObject soundContainer;



	void Awake(){

		// The counter lives in the persistent GameManager, so it keeps counting across matches in
		// one session but restarts at zero on the next launch.
		GameManager._obj.rateUsPopupCount++;

		// Asks only when the player hasn't rated (the RATED key is 0), no review was shown this
		// session, and this is the 5th, 10th, 15th… visit.
		if (PlayerPrefs.GetInt("RATED")==0 && !ThirdParties.i.b_isReviewShown && GameManager._obj.rateUsPopupCount%5==0) {
			
			Invoke("RateMyApp",0.4f);
		}

		int game_score=GameManager._obj.GAME_SCORE;
		string score_range="0";
		

		// A score of 0 or below matches no bucket and keeps the label "0"; 37 falls in "26-50".
		if( game_score > 0 && GameManager._obj.GAME_SCORE <= 10 )
		{
			score_range="0-10";
		}
		else if(game_score>10 && GameManager._obj.GAME_SCORE <= 25)
		{
			score_range="11-25";
		}
		else if(game_score>25 && GameManager._obj.GAME_SCORE <= 50)
		{
			score_range="26-50";
		}
		else if(game_score>50 && GameManager._obj.GAME_SCORE <= 100)
		{
			score_range="51-100";
		}
		else if(game_score > 100  && GameManager._obj.GAME_SCORE <= 250 )
		{
			score_range="101-250";
		}
		else if(game_score>250  && GameManager._obj.GAME_SCORE <=500)
		{
			score_range="251-500";
		}
		else if(game_score>500  && GameManager._obj.GAME_SCORE <=1000 )
		{
			score_range="501-1000";
		}
		else if(game_score>1000 && GameManager._obj.GAME_SCORE <=2500 )
		{
			score_range="1001-2500";
		}
		else if(game_score >2500 && GameManager._obj.GAME_SCORE <=5000 )
		{
			score_range="2501-5000";
		}
		else if(game_score>5000 && GameManager._obj.GAME_SCORE <=10000 )
		{
			score_range="5001-10000";
		}
		else if(game_score>10000)
		{
			score_range="Master Blaster!";
		}


		ThirdParties.i.FlurryEvents("Team "+GameManager._obj.SELECTED_TEAM+" "+GameManager._obj.WICKETS_SELECTED+ " wickets Score : "+score_range);
		ThirdParties.i.GA_LogScreen("Team "+GameManager._obj.SELECTED_TEAM+" "+GameManager._obj.WICKETS_SELECTED+ " wickets Score : "+score_range);
		
		int starCount=GetStarCount();


	}

	/// <summary>
	/// With an interstitialFrequency of 4, an ad is requested when gamePlayCount is 3, then shown
	/// at 4, and the count is reset to 0.
	/// </summary>
	private void CheckForInterstitial(){

		// Request an interstitial on the (n-1)th replay and show it on the nth


		if(ThirdParties.i.isFullscreenAdActive==1){
			
			if(GameManager._obj.gamePlayCount==ThirdParties.i.interstitialFrequency-1){

				ThirdParties.i.RequestInterstitial();

			}else if(GameManager._obj.gamePlayCount==ThirdParties.i.interstitialFrequency){
				
				ThirdParties.i.ShowInterstitial();

				GameManager._obj.gamePlayCount=0;

			}
		}
		
	}


	void Start() {

		// The two-second delay lets the scene finish opening before an ad can appear.
		Invoke("CheckForInterstitial",2f);

		if (ThirdParties.i.isBannerActiveOutgame==1) {
			// Show Banner ad if isBannerActiveOutgame is 1, else hide Banner
			ThirdParties.i.ShowBanner();
			
		}else{
			
			ThirdParties.i.HideBanner();

		}

		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton();
		SoundManagaer._obj.PlayIntroMusic();

		// Undoes a pause, since leaving a match while paused would otherwise keep timeScale at 0.
		Time.timeScale=1f;

		// GameObject.Find returns only active objects, so these three labels must be active when
		// the scene starts.
		GameObject bestScore1=GameObject.Find("bestScore_1");
		bestScore1.GetComponent<Text>().text="Best : "+PlayerPrefs.GetInt("wickets_1").ToString();


		GameObject bestScore3=GameObject.Find("bestScore_3");
		bestScore3.GetComponent<Text>().text="Best : "+PlayerPrefs.GetInt("wickets_3").ToString();

		GameObject bestScore5=GameObject.Find("bestScore_5");
		bestScore5.GetComponent<Text>().text="Best : "+PlayerPrefs.GetInt("wickets_5").ToString();


	}

	/// <summary>
	/// With 3 wickets and a score of 160, the thresholds 30, 75 and 150 are reached, giving 3
	/// stars; a score of 10 stays at the base of 1, and 0 gives 0.
	/// </summary>
	private int GetStarCount(){

		int star_count=0;
		int score= GameManager._obj.GAME_SCORE;

		int wickets_selected=GameManager._obj.WICKETS_SELECTED;

		int[] starLimit=new int[5];

		if (wickets_selected==1) {
			
			starLimit=GameManager._obj.WICKET_STAR_1;
			
		}else if(wickets_selected==3){
			
			starLimit=GameManager._obj.WICKET_STAR_3;
		}else if(wickets_selected==5){
			
			starLimit=GameManager._obj.WICKET_STAR_5;
			
		}
		
		
		int starCount=1;
		
		for (int j=0;j<5;j++) {
			
			
			if(score>=starLimit[j]){
				
				starCount=j+1;
				
				
			}
			
		}
		
		
		if(starCount>5){
			starCount=5;
		}

		if(score==0){

			starCount=0;

		}

		return starCount;

	}

	void RateMyApp() {
		
		Debug.Log("Show Alert Rate My App");
		// Setting the flag stops Awake from scheduling the prompt again in this session.
		ThirdParties.i.b_isReviewShown=true;

		EtceteraAndroid.resetAskForReview ();
		EtceteraAndroid.askForReviewNow("Review IPL 2016!","If you enjoy and love our game, please take a moment to rate it? Thanks for your support!",false);


	}



}
