/*
 * Keeps an online score table for three wicket modes (1, 3 and 5), each with an overall list and a
 * daily list. In the game-over scene, Start either registers the device with the server or posts
 * the finished game's score; a successful overall post starts a fetch, and the fetched JSON fills
 * the per-mode lists and the player's own rank structs. SetLeaderboardData then writes the chosen
 * list into a pool of row objects. The button handlers share selectedWicket and lb_type to pick a
 * cached list, and they fetch only when that mode's overall list is empty. Each score post carries
 * a SHA-1 digest of the score text joined with the key that RegisterUser saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Single scene component that other code reaches through the static _obj, which Awake assigns.
/// </summary>
public class LeaderboardData : MonoBehaviour 
{
	/// <summary>
	/// The player's own row for one mode, read from the first entry of "position" or
	/// "positionDaily". Every field stays as the raw JSON text until SetLeaderboardData parses the
	/// score.
	/// </summary>
	public struct RankData
	{
		public string m_myRank;
		public string m_myName;
		public string m_myScore;
		public string m_myBalls;
	}
	
	/// <summary>
	/// One row of a fetched table, holding name, high score and balls as text.
	/// </summary>
	public struct SetLeaderboradData
	{
		public string s_name;
		public string s_score;
		public string s_balls;
	}

	/// <summary>
	/// Assigned in Awake. GetLeaderBoard renders rows only while it is non-null.
	/// </summary>
	public static LeaderboardData _obj;
	/// <summary>
	/// Pool of instantiated row objects. SetGridSize only adds to it and hides the spare rows, so
	/// it never shrinks.
	/// </summary>
	private List<GameObject> LeaderboardStripArray;
	public GameObject m_strip;
	public GameObject _parentLeaderboardData;
	public GameObject youRank;
	public Transform buttonsParent;
	public Transform teamLeaderboard;
	/// <summary>
	/// These three URLs receive a UTF-8 JSON body. Passing data to WWW makes each request a POST.
	/// </summary>
	public string link_register_user;
	public string link_update_score;
	public string link_get_leaderboard;

	/// <summary>
	/// Filled from SystemInfo.deviceUniqueIdentifier when RegisterUser runs.
	/// </summary>
	private string m_uID;
	public string m_userName;

	/// <summary>
	/// Set to the number of overall entries in the last successful fetch.
	/// </summary>
	public int TOTAL_PLAYERS;
	//Leaberboard
	public LeaderboardData.RankData rankDaily_1_wicket, rankDaily_3_wicket, rankDaily_5_wicket;

	public LeaderboardData.RankData rank_1_wicket, rank_3_wicket, rank_5_wicket;

	/// <summary>
	/// Awake creates these lists empty, and GetLeaderBoard replaces the list for the fetched mode.
	/// SetWicketWiseLeaderboard treats a non-empty overall list as cached data.
	/// </summary>
	public List<LeaderboardData.SetLeaderboradData> m_LeaderboardData_1, m_LeaderboardData_3, m_LeaderboardData_5;

	public List<LeaderboardData.SetLeaderboradData> m_LeaderboardData_Daily_1, m_LeaderboardData_Daily_3, m_LeaderboardData_Daily_5;

	/// <summary>
	/// Start compares the date part of lastDateTime and curDateTime to detect a new day.
	/// b_dateChanged is never reset, so it stays true for this object's lifetime once set.
	/// </summary>
	private DateTime curDateTime;
	private DateTime lastDateTime;
	private bool b_dateChanged;

	public GameObject m_leaderboard;

	public Sprite _btnSprite;
	public Sprite _btnOriginalSprite;
	/// <summary>
	/// Holds 1, 3 or 5 once a mode is picked. Before that it is 0, and SetTypeWiseLeaderBoard then
	/// matches no branch and shows nothing.
	/// </summary>
	private int selectedWicket;
	private int lb_type;//0=Daily ,1 = Overall
	/// <summary>
	/// Longer names are cut to this length and given "...". A 15-character name shows as its first
	/// 12 characters plus "...".
	/// </summary>
	public int maxNameLength = 12;
	/// <summary>
	/// Prefix added to the network log lines so they can be filtered in the console.
	/// </summary>
	string filterStr = "Oblano";

	void Awake () 
	{
		// Highlights the button for the mode just played. Children 5, 6 and 7 are the 1-, 3- and
		// 5-wicket buttons, as SwapImage also assumes.
		if(GameManager._obj.WICKETS_SELECTED == 1)
		{
			SwapImage (buttonsParent.GetChild (5).GetComponentsInChildren<Image>(), 1);
		}
		else if(GameManager._obj.WICKETS_SELECTED == 3)
		{
			SwapImage (buttonsParent.GetChild (6).GetComponentsInChildren<Image>(), 3);
		}
		else if(GameManager._obj.WICKETS_SELECTED == 5)
		{
			SwapImage (buttonsParent.GetChild (7).GetComponentsInChildren<Image>(), 5);
		}

		// Moving child 2 to index 4 shifts the former children 3 and 4 down by one. Indices 5 to
		// 9, which SwapImage uses, stay unchanged.
		buttonsParent.GetChild(2).SetSiblingIndex(4);
		m_LeaderboardData_1=new List<LeaderboardData.SetLeaderboradData>();
		m_LeaderboardData_3=new List<LeaderboardData.SetLeaderboradData>();
		m_LeaderboardData_5=new List<LeaderboardData.SetLeaderboradData>();

		m_LeaderboardData_Daily_1=new List<LeaderboardData.SetLeaderboradData>();
		m_LeaderboardData_Daily_3=new List<LeaderboardData.SetLeaderboradData>();
		m_LeaderboardData_Daily_5=new List<LeaderboardData.SetLeaderboradData>();

		// SubmitScore and the hash both read GAME_SCORE_NEW, so it must hold the finished game's
		// score before Start runs.
		GameManager._obj.GAME_SCORE_NEW = GameManager._obj.GAME_SCORE;

		_obj = this;

		LeaderboardStripArray = new List<GameObject>();
	}

	/// <summary>
	/// Resets all five tab buttons to the plain sprite and white text. It then gives the highlight
	/// sprite to every Image under the picked button, including the button's own Image. Black text
	/// marks the active type (child 8 for daily, 9 for overall) and the picked wicket mode.
	/// </summary>
	void SwapImage(Image[] btnImage,int num)
	{
		Image overall_1 = buttonsParent.GetChild (5).GetComponent<Image>();
		Image overall_3 = buttonsParent.GetChild (6).GetComponent<Image>();
		Image overall_5 = buttonsParent.GetChild (7).GetComponent<Image>();
		Image daily = buttonsParent.GetChild (8).GetComponent<Image>();
		Image overall =buttonsParent.GetChild (9).GetComponent<Image>();

		overall_1.sprite= _btnOriginalSprite;
		overall_3.sprite= _btnOriginalSprite;
		overall_5.sprite= _btnOriginalSprite;

		daily.sprite		= _btnOriginalSprite;
		overall.sprite		= _btnOriginalSprite;

		foreach(Image img in btnImage)
		{
			img.sprite=_btnSprite;
		}

		buttonsParent.GetChild (5).transform.GetChild (0).GetComponent<Text> ().color = Color.white;
		buttonsParent.GetChild (6).transform.GetChild (0).GetComponent<Text> ().color = Color.white;
		buttonsParent.GetChild (7).transform.GetChild (0).GetComponent<Text> ().color = Color.white;

		buttonsParent.GetChild (8).transform.GetChild (0).GetComponent<Text> ().color = Color.white;
		buttonsParent.GetChild (9).transform.GetChild (0).GetComponent<Text> ().color = Color.white;

		if(lb_type == 0)
		{
			daily.sprite= _btnSprite;
			buttonsParent.GetChild (8).transform.GetChild (0).GetComponent<Text> ().color = Color.black;
		}
		else
		{
			overall.sprite= _btnSprite;
			buttonsParent.GetChild (9).transform.GetChild (0).GetComponent<Text> ().color =Color.black;
		}

		// A num other than 1, 3 or 5 leaves every wicket label white.
		if(num == 1)
		{
			buttonsParent.GetChild (5).transform.GetChild (0).GetComponent<Text> ().color= Color.black;
		}
		else if(num == 3)
		{
			buttonsParent.GetChild (6).transform.GetChild (0).GetComponent<Text> ().color= Color.black;
		}
		else if(num == 5)
		{
			buttonsParent.GetChild (7).transform.GetChild (0).GetComponent<Text> ().color= Color.black;
		}
	}

	void Start () 
	{
		// Network work happens only in the game-over scene, and only when IsInternetAvailable
		// reports true. In every other case the object named "Leaderboard" is hidden, but only in
		// that scene.
		if(ThirdParties.i.IsInternetAvailable() && Application.loadedLevelName == "GameOverScene")
		{
			// A registered device posts its score right away. An unregistered one registers first,
			// and this Start does not post a score afterwards.
			if (PlayerPrefs.GetInt ("P_REGISTEREDUSER") == 1)
			{
				m_SubmitScore();
			}
			else
			{
				m_RegisterGamer();
			}
	
		}
		else
		{
			Debug.Log("*************Disable Leader board**************");
			GameObject obj_leader = GameObject.Find("Leaderboard");
			if(obj_leader && Application.loadedLevelName == "GameOverScene")
			{
				obj_leader.SetActive(false);
			}
		}

		//Daily Leader board
		curDateTime = System.DateTime.Now; 
		// GetString returns an empty string when the key is missing, so the first run stores the
		// current time as the baseline date.
		string saveDate = PlayerPrefs.GetString("LAST_DATE");
		Debug.Log("-------------savedDate----------"+ saveDate);
		
		if(saveDate == string.Empty)
		{
			saveDate = curDateTime.ToString();
			PlayerPrefs.SetString("LAST_DATE",curDateTime.ToString());	
			Debug.Log("-------------XXXXXXXXXXXXXXXXXXXx----------   "+b_dateChanged);								
		}
		
		// Parse and ToString both use the current culture, so the stored text reads back in the
		// same format.
		lastDateTime = DateTime.Parse(saveDate);
		
		Debug.Log ("lastDateTime.DayOfYear : " + lastDateTime.DayOfYear);
		Debug.Log ("curDateTime.DayOfYear : " + curDateTime.DayOfYear);
		
		// Only calendar dates are compared. A save at 23:59 on one day followed by a run at 00:01
		// the next day counts as a new day.
		if(lastDateTime.Date <  curDateTime.Date)
		{
			b_dateChanged = true;
		}
		
		// Posts a zero daily score for all three modes when no daily post has succeeded yet or a
		// new day has begun. The posts are made only for registered devices, and only then is
		// LAST_DATE moved to now.
		if(PlayerPrefs.GetInt ("DAILY_SUBMIT") == 0 || b_dateChanged)
		{
			if (PlayerPrefs.GetInt ("P_REGISTEREDUSER") == 1)
			{
				saveDate = curDateTime.ToString();
				PlayerPrefs.SetString("LAST_DATE",curDateTime.ToString());
				
				Debug.Log("-------------in update daily score----------   "+b_dateChanged);
				
				Debug.Log("-------------PlayerPrefs.GetInt (\"DAILY_SUBMIT\")----------------"+PlayerPrefs.GetInt ("DAILY_SUBMIT"));
				
				// Three independent coroutines run here, and their requests may finish in any
				// order.
				StartCoroutine(SubmitScoreDaily("1",0,"0"));
				StartCoroutine(SubmitScoreDaily("3",0,"0"));   
				StartCoroutine(SubmitScoreDaily("5",0,"0"));  
			}
		}

	}

	/// <summary>
	/// Tops the pool up to m_max rows and activates exactly the first m_max. For example, with 20
	/// pooled rows and m_max 8, 8 rows show and 12 are hidden.
	/// </summary>
	void SetGridSize(int m_max)
	{
		for(int i=0;i < m_max;i++)
		{
			// The count check adds only the missing rows, so a pool of 5 with m_max 8 gains 3.
			if(LeaderboardStripArray.Count < m_max)
			{
				GameObject temp= (GameObject)Instantiate(m_strip,new Vector3(0,0,0),Quaternion.identity);
				temp.transform.SetParent(_parentLeaderboardData.transform);
				temp.transform.localScale = new Vector3(1,1,1);
				LeaderboardStripArray.Add(temp);
			}
		}
		
		for(int i=0;i < LeaderboardStripArray.Count;i++)
		{
			LeaderboardStripArray[i].SetActive(i < m_max);
		}

		RectTransform m_rect = transform.GetComponent<RectTransform>();
		// Height grows by 33 units for each row beyond 10, while width delta stays 0. For 25 rows
		// that is 15 × 33 = 495. At 10 or fewer rows the size is left as it was.
		if(m_max > 10)
		{
			int m_col = m_max - 10;
			m_rect.sizeDelta = new Vector2(0,(33)*(m_col));
		}
	}
	
	/// <summary>
	/// Stores the list type (0 daily, 1 overall) and re-renders the current wicket mode with it.
	/// </summary>
	public void SetTypeWiseLeaderBoard(int type)//type 1 means son overall
	{
		lb_type = type;
		SetWicketWiseLeaderboard (selectedWicket);
	}

	/// <summary>
	/// The cache test looks only at the mode's overall list. When that list has rows, the daily
	/// list from the same fetch is shown as it is, even if empty.
	/// </summary>
	public void SetWicketWiseLeaderboard(int num)
	{
		Debug.Log("+++++++++++++lb_type : ++++++++++++++++ "+lb_type);
		selectedWicket = num;
		if(num == 1)
		{
			
			SwapImage(buttonsParent.GetChild (5).GetComponentsInChildren<Image>(),1);
		
			//This condition added to not to reset popup window on click...
			if(m_LeaderboardData_1.Count > 0)
			{
				if(lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_1, 1);
				}
				else
				{
					SetLeaderboardData(m_LeaderboardData_Daily_1, 1);
				}
			}
			else
			{
				// With no cached rows, the fetch coroutine renders the rows itself when it
				// completes.
				m_GetLeaderBoard(num);
			}
			
		}
		else if(num == 3)
		{
			
			SwapImage(buttonsParent.GetChild (6).GetComponentsInChildren<Image>(),3);
			
			if(m_LeaderboardData_3.Count > 0)
			{
				if(lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_3, 3);
				}
				else
				{
					SetLeaderboardData(m_LeaderboardData_Daily_3, 3);
				}
			}
			else
			{
				m_GetLeaderBoard(num);
			}
			
		}
		else if(num == 5)
		{
	
			SwapImage(buttonsParent.GetChild (7).GetComponentsInChildren<Image>(),5);
		
			if(m_LeaderboardData_5.Count > 0)
			{
				if(lb_type == 1)
				{
					SetLeaderboardData(m_LeaderboardData_5, 5);
				}
				else
				{
					SetLeaderboardData(m_LeaderboardData_Daily_5, 5);
				}
			}
			else
			{
				m_GetLeaderBoard(num);
			}
		}
	}
	
	/// <summary>
	/// Row children are rank (1), name (2), score (3) and balls (4). The rank shown is the list
	/// position plus one, so the server's order decides the ranking.
	/// </summary>
	public void SetLeaderboardData(List<SetLeaderboradData> m_LeaderboardData, int level)
	{
	
		SetGridSize(m_LeaderboardData.Count);
		Debug.Log("==================================XXXXXXXXXXXXXx========================== "+lb_type);
			
		for (int i = 0; i < m_LeaderboardData.Count; i++) 
		{
			LeaderboardStripArray[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = (i+1).ToString();

			string s_name = m_LeaderboardData[i].s_name;
			// ToTitleCase uppercases the first letter of each word and lowercases the rest, except
			// in words that are all capitals. For example, "john smith" becomes "John Smith".
			s_name = FirstCharToUpper(s_name);
			if(s_name.Length > maxNameLength)
			{
				s_name = s_name.Remove(maxNameLength, s_name.Length-maxNameLength);
				s_name = s_name +"...";
			}
			LeaderboardStripArray[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = s_name;
			LeaderboardStripArray[i].transform.GetChild(3).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_score;
			LeaderboardStripArray[i].transform.GetChild(4).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_balls;
		}

		// A level other than 1, 3 or 5 leaves the player's own row blank.
		string m_myRank = string.Empty;
		string s_score = string.Empty;
		string s_balls = string.Empty;

		if(level == 1)
		{
			if(lb_type == 1)
			{
				m_myRank = rank_1_wicket.m_myRank;
				s_score = rank_1_wicket.m_myScore;
				s_balls = rank_1_wicket.m_myBalls;
			}
			else
			{
				m_myRank = rankDaily_1_wicket.m_myRank;
				s_score = rankDaily_1_wicket.m_myScore;
				s_balls = rankDaily_1_wicket.m_myBalls;
			}
			// Stores the server score as the local best only when it is higher than the saved
			// value.
			float bestScore = PlayerPrefs.GetFloat("BEST_SCORE_1");
			if(float.Parse(s_score) > bestScore)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_1", float.Parse(s_score));
			}
		}
		else if(level == 3)
		{
			if(lb_type == 1)
			{
				m_myRank = rank_3_wicket.m_myRank;
				s_score = rank_3_wicket.m_myScore;
				s_balls = rank_3_wicket.m_myBalls;
			}
			else
			{
				m_myRank = rankDaily_3_wicket.m_myRank;
				s_score = rankDaily_3_wicket.m_myScore;
				s_balls = rankDaily_3_wicket.m_myBalls;
			}
			float bestScore = PlayerPrefs.GetFloat("BEST_SCORE_3");
			if(float.Parse(s_score) > bestScore)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_3", float.Parse(s_score));
			}
		}
		else if(level == 5)
		{
			if(lb_type == 1)
			{
				m_myRank = rank_5_wicket.m_myRank;
				s_score = rank_5_wicket.m_myScore;
				s_balls = rank_5_wicket.m_myBalls;
			}
			else
			{
				m_myRank = rankDaily_5_wicket.m_myRank;
				s_score = rankDaily_5_wicket.m_myScore;
				s_balls = rankDaily_5_wicket.m_myBalls;
			}
			float bestScore = PlayerPrefs.GetFloat("BEST_SCORE_5");
			if(float.Parse(s_score) > bestScore)
			{
				PlayerPrefs.SetFloat("BEST_SCORE_5", float.Parse(s_score));
			}
		}
	
		// Fills the player's own row, labelled "You", from the rank struct chosen above.
		youRank.transform.GetChild(0).gameObject.GetComponent<Text>().text = m_myRank;
		youRank.transform.GetChild(1).gameObject.GetComponent<Text>().text = "You";
		youRank.transform.GetChild(2).gameObject.GetComponent<Text>().text = s_score;
		youRank.transform.GetChild(3).gameObject.GetComponent<Text>().text = s_balls;

		// In the intro scene the panel is shown by moving it to the origin instead of activating
		// it.
		if(Application.loadedLevelName == "IntroScene")
		{
			GameManager._obj.b_isLeaderboardOn = true;
			ThirdParties.i.HideBanner();
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,0f);
		}
	}
	
	string FirstCharToUpper(string input)
	{
		return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}
	
	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser()); 
	}

	/// <summary>
	/// Posts the device id and the saved player name. Only a response with "result" true marks the
	/// device as registered and stores "key" and "dId", which later posts use for the hash and the
	/// device field.
	/// </summary>
	IEnumerator RegisterUser()
	{
		// GameObject.Find returns only active objects, so the name-entry object is hidden only if
		// it is currently shown.
		GameObject m_login = GameObject.Find("EnterName");
		if(m_login)
		{
			m_login.SetActive(false);
		}

		m_uID = SystemInfo.deviceUniqueIdentifier;
		Debug.Log("m_uID    :    "+m_uID);
		m_userName = PlayerPrefs.GetString("m_pname");
		
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", m_userName);
		Debug.Log(filterStr+"jsonString--------register  : "+jsonString.ToString());
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());
		WWW request = new WWW(link_register_user,pData);
		yield return request;
		if(request.error != null)
		{
			Debug.Log(filterStr+"-------------register error--------: "+request.error.ToString());
		}
		else
		{
			Debug.Log (filterStr+"******************registration success*******************");
			var jd = JSON.Parse (request.text);
			bool M_CHECK = jd["result"].AsBool;
			if(M_CHECK)
			{
				PlayerPrefs.SetInt ("P_REGISTEREDUSER", 1);
			
				string m_key = jd["data"]["key"].Value;
				string m_did = jd["data"]["dId"].Value;
				string m_name = jd["data"]["name"].Value;
				
				PlayerPrefs.SetString("m_key", m_key);
				PlayerPrefs.SetString("m_did", m_did);
			}
		}
	}
	
	/// <summary>
	/// Opens on the daily view (lb_type 0) for the mode just played. The overall and daily posts
	/// run concurrently, and only the overall post triggers a fetch.
	/// </summary>
	public void m_SubmitScore()
	{
		m_leaderboard = GameObject.Find("Leaderboard");

		selectedWicket = GameManager._obj.WICKETS_SELECTED;

		lb_type = 0;

		StartCoroutine(SubmitScore());
		
		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
		StartCoroutine(SubmitScoreDaily(GameManager._obj.WICKETS_SELECTED.ToString(),GameManager._obj.GAME_SCORE_NEW,
		                                GameManager._obj.BALLS_FACED.ToString()));
	}

	/// <summary>
	/// Sends "daily":"1" and the given level as text. Start uses it to post zero scores, and
	/// m_SubmitScore uses it for the real score.
	/// </summary>
	IEnumerator SubmitScoreDaily(string level,int score,string balls)
	{
		string m_hash_key  = GetHashKey(score, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
		string m_score = score.ToString();
		string m_balls = balls;
		
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("daily", "1");
		jsonString.AddField("level", level);
		Debug.Log (filterStr+"  SubmitScoreDaily jsonString: " + jsonString);
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());
		WWW request = new WWW(link_update_score,pData);
		yield return request;
		if(request.error != null)
		{
			Debug.Log(filterStr+"  update ScoreDaily error: "+request.error.ToString());
		}
		else
		{
			// Any answer without a transport error counts as a daily submit, whatever the body
			// says.
			PlayerPrefs.SetInt ("DAILY_SUBMIT",1);
			
			Debug.Log(filterStr+"******************daily score update success*******************"+request.text.ToString());
		}
	}

	//----------------------------------------------------------------------
	IEnumerator SubmitScore()
	{   
		string m_hash_key  = GetHashKey(GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
		string m_score = GameManager._obj.GAME_SCORE_NEW.ToString();
		string m_balls = GameManager._obj.BALLS_FACED.ToString();
		
		JSONObject jsonString = new JSONObject ();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", GameManager._obj.WICKETS_SELECTED);

		Debug.Log (filterStr+"  link_update_score jsonString: " + jsonString);
		byte[] pData = Encoding.UTF8.GetBytes (jsonString.ToString ().ToCharArray ());
		
		WWW request = new WWW (link_update_score,pData); 
		yield return request; 
		if (request.error != null) 
		{
			Debug.Log (filterStr+"  update_score   request error: " + request.error.ToString());
		}
		else
		{
			Debug.Log (filterStr+"******************score update success*******************" + request.text.ToString());
			// The fetch starts only after the overall post succeeds, so the table it renders
			// already includes this game's score.
			m_GetLeaderBoard(GameManager._obj.WICKETS_SELECTED);
		}
	}

	public void m_GetLeaderBoard(int level)
	{
		StartCoroutine(GetLeaderBoard(level));
	}

	/// <summary>
	/// The preloader stays up across the request and is hidden once the response arrives, whether
	/// it failed or not. On success both lists for the mode are rebuilt from "leaderboard" and
	/// "leaderboardDaily".
	/// </summary>
	IEnumerator GetLeaderBoard(int Level)
	{
		GameManager._obj.ShowPreloader("Global Leaderboard", "Fetching Leaderboard Data");

		// The overall list is emptied before the request, so a failed fetch leaves it empty, and
		// the next tab click tries again.
		if(Level == 1)
		{
			m_LeaderboardData_1 = new List<SetLeaderboradData>();
		}
		else if(Level == 3)
		{
			m_LeaderboardData_3 = new List<SetLeaderboradData>();
		}
		else if(Level == 5)
		{
			m_LeaderboardData_5 = new List<SetLeaderboradData>();
		}

		string m_dId = PlayerPrefs.GetString ("m_did");

		JSONObject jsonString = new JSONObject (JSONObject.Type.OBJECT);
		jsonString.AddField("dId", m_dId);
		jsonString.AddField("level", Level);
		Debug.Log (filterStr+"   link_get_leaderboard jsonString: " + jsonString);
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString().ToCharArray());
		WWW request = new WWW(link_get_leaderboard,pData);
		yield return request;
		GameManager._obj.HidePreloader();
		if(request.error != null)
		{
			Debug.Log (filterStr+"    get_leaderboard  request error: " + request.error.ToString());
		}
		else
		{
			if(Level == 1)
			{
				m_LeaderboardData_1 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_1 = new List<SetLeaderboradData>();
			}
			else if(Level == 3)
			{
				m_LeaderboardData_3 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_3 = new List<SetLeaderboradData>();
			}
			else if(Level == 5)
			{
				m_LeaderboardData_5 = new List<SetLeaderboradData>();
				m_LeaderboardData_Daily_5 = new List<SetLeaderboradData>();
			}

			Debug.Log(filterStr+"    ******************get_leaderboard success*******************" + request.text.ToString());
			var jd = JSON.Parse (request.text);
			
			bool M_CHECK = jd["result"].AsBool;
			if(M_CHECK)
			{
				int m_length = jd["data"]["leaderboard"].Count;
				TOTAL_PLAYERS = m_length;
				
				for(int i=0;i<m_length;i++)
				{
					string s_name = jd["data"]["leaderboard"][i]["name"].Value;
					string s_score = jd["data"]["leaderboard"][i]["highscore"].Value;
					string s_balls = jd["data"]["leaderboard"][i]["balls"].Value;
					
					// For a level other than 1, 3 or 5, parsed entries go into no list.
					if(Level == 1)
					{
						m_LeaderboardData_1.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
						
					}
					else if(Level == 3)
					{
						m_LeaderboardData_3.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
						
					}
					else if(Level == 5)
					{
						m_LeaderboardData_5.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
					}
				}
				
				int m_lengthDaily = jd["data"]["leaderboardDaily"].Count;
				TOTAL_PLAYERS = m_length;
				
				for(int i=0;i<m_lengthDaily;i++)
				{
					string s_name = jd["data"]["leaderboardDaily"][i]["name"].Value;
					string s_score = jd["data"]["leaderboardDaily"][i]["highscore"].Value;
					string s_balls = jd["data"]["leaderboardDaily"][i]["balls"].Value;
					
					if(Level == 1)
					{
						m_LeaderboardData_Daily_1.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
						
					}
					else if(Level == 3)
					{
						m_LeaderboardData_Daily_3.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
						
					}
					else if(Level == 5)
					{
						m_LeaderboardData_Daily_5.Add( new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
					}
				}
				
				if(Level == 1)
				{
					rank_1_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_1_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_1_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_1_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;
					
					rankDaily_1_wicket.m_myRank = jd["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_1_wicket.m_myName = jd["data"]["positionDaily"][0]["name"].Value;
					rankDaily_1_wicket.m_myScore = jd["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_1_wicket.m_myBalls = jd["data"]["positionDaily"][0]["balls"].Value;
					
					// Keeps the higher of the server's overall score and the locally saved one
					// under "wickets_N".
					if(int.Parse(rank_1_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_1"))
					{
						PlayerPrefs.SetInt("wickets_1", int.Parse(rank_1_wicket.m_myScore));
					}
				}
				else if(Level == 3)
				{
					rank_3_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_3_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_3_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_3_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;
					
					rankDaily_3_wicket.m_myRank = jd["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_3_wicket.m_myName = jd["data"]["positionDaily"][0]["name"].Value;
					rankDaily_3_wicket.m_myScore = jd["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_3_wicket.m_myBalls = jd["data"]["positionDaily"][0]["balls"].Value;
					
					if(int.Parse(rank_3_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_3"))
					{
						PlayerPrefs.SetInt("wickets_3", int.Parse(rank_3_wicket.m_myScore));
					}
				}
				else if(Level == 5)
				{
					rank_5_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_5_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_5_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
					rank_5_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;
					
					rankDaily_5_wicket.m_myRank = jd["data"]["positionDaily"][0]["rank"].Value;
					rankDaily_5_wicket.m_myName = jd["data"]["positionDaily"][0]["name"].Value;
					rankDaily_5_wicket.m_myScore = jd["data"]["positionDaily"][0]["highscore"].Value;
					rankDaily_5_wicket.m_myBalls = jd["data"]["positionDaily"][0]["balls"].Value;
					
					if(int.Parse(rank_5_wicket.m_myScore) > PlayerPrefs.GetInt("wickets_5"))
					{
						PlayerPrefs.SetInt("wickets_5", int.Parse(rank_5_wicket.m_myScore));
					}
				}
				// Rendering happens only when m_leaderboard was found. m_SubmitScore finds it in
				// the game-over scene; elsewhere it must be assigned beforehand.
				if(m_leaderboard)
				{
					if(Application.loadedLevelName == "GameOverScene")
					{
						// In the game-over scene the panel and, if assigned, teamLeaderboard are
						// placed at fixed positions.
						if(ThirdParties.i.isBannerActiveOutgame == 1)
						{
							m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(210f,180f);
							
							if(teamLeaderboard)
							{
								teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200f,-90f);
							}
						}
						else
						{
							if(teamLeaderboard)
							{
								teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200f,-90f);
							}
							m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(210f,180f);
						}
					}
					else if(Application.loadedLevelName == "IntroScene")
					{
						GameManager._obj.b_isLeaderboardOn = true;
						ThirdParties.i.HideBanner();
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,0f);
					}
			
					// Renders the fetched mode with the list type active when the response
					// arrived.
					if(_obj != null)
					{
						if(Level == 1)
						{
							if(lb_type == 1)
							{
								SetLeaderboardData(m_LeaderboardData_1,Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_1,Level);
							}
						}
						else if(Level == 3)
						{
							if(lb_type == 1)
							{
								SetLeaderboardData (m_LeaderboardData_3,Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_3,Level);
							}
							
						}
						else if(Level == 5)
						{
							if(lb_type == 1)
							{
								SetLeaderboardData (m_LeaderboardData_5,Level);
							}
							else
							{
								SetLeaderboardData(m_LeaderboardData_Daily_5,Level);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the panel off to the right (x = 1100) instead of deactivating it, so showing it again
	/// only takes another anchoredPosition change.
	/// </summary>
	public void HideLeaderboard()
	{
		
		GameManager._obj.b_isLeaderboardOn = false;
		if(ThirdParties.i.isBannerActiveOutgame == 1)
		{
			Debug.Log("Leaderboard Hidden");
		}
		
		m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(1100f,0f);
	}
	
	//--------------------------------------------------------------------
	//   Encoding Functions
	//--------------------------------------------------------------------
	private string GetHashKey(float score, string key)
	{
		string m_data = score.ToString() + key;
		Debug.Log ("m_data  :  " + score.ToString());
		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
		byte[] hash = sha1.ComputeHash(encoding.GetBytes(m_data));
		// BitConverter writes the hex pairs with hyphens between them, such as "AB-CD". The
		// hyphens are removed before lowercasing.
		string str = System.BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();  //Convert HEX string to lowerCase;
		Debug.Log ("str  :  " + str.ToString ());
		return str;
	}
}
