/*
 * Runs the player-name screen: it asks for a name when none is stored, cleans the entered name,
 * registers it with a server and then posts starting scores. Start decides whether to show the
 * name panel or register at once, and may first download extra filter words in the background.
 * ContinueGame filters and trims the name, saves it to PlayerPrefs and calls m_RegisterGamer. A
 * successful registration stores a key and device id in PlayerPrefs, which the score requests read
 * later. Screen state is shared with GameManager._obj through b_editName, m_userName and
 * maxNameLength.
 */
using System.Collections.Generic;
using SimpleJSON;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

public class RegesterUserScreen : MonoBehaviour
{
	/// <summary>
	/// Holds SystemInfo.deviceUniqueIdentifier once RegisterUser has run.
	/// </summary>
	string m_uID;
	public string m_userName;

	public string link_register_user;
	public string link_update_score;

	private string filterStr = "Reg User";

	/// <summary>
	/// Paired by index with addNaughtyWords: a match at index i in a name is replaced by
	/// addNaughtyWords[i].
	/// </summary>
	private List<string> BadWords = new List<string>() {"shit","fuck","asshole","bitches","bitch",
		"cunt","cock","nigger","bastard","faggot","suck","dick","crap",
		"blows","fag","ass","gay","chut","choot","lund","land"};

	private List<string> addNaughtyWords = new List<string>() {"shoot","fool","animal","dogs","dog",
		"corn","rooster","newbie","plaster","piglet","rock",
		"deck","rap","shows","pig","donkey","happy","bhut","bhoot","leaf","leaf" };


	public GameObject EditButn;
	public GameObject WelcomeText;


	/// <summary>
	/// Acts only in IntroScene and only while no name edit is in progress.
	/// </summary>
	void Start()
	{
		Debug.Log ("Is player registered  :  " + PlayerPrefs.GetInt ("P_REGISTEREDUSER"));
		if (!GameManager._obj.b_editName && Application.loadedLevelName == "IntroScene") 
		{
			if (!GameManager._obj.m_isBadWordsFetched && ThirdParties.i.IsInternetAvailable ()) 
			{
				StartCoroutine (GetBadwordsList ());
			}
			// An unregistered player whose stored name has more than two characters is registered
			// without showing the panel; a shorter or empty name brings up the entry panel.
			if (PlayerPrefs.GetInt ("P_REGISTEREDUSER") == 0) {
				if (PlayerPrefs.GetString ("m_pname").Length > 2) {
					GameManager._obj.m_userName = PlayerPrefs.GetString ("m_pname");
					Debug.Log ("AAA");
					HideEnterNameBg_DJ ();
					m_RegisterGamer ();
				} else {
					ShowEnterNameBg_DJ ();
				}
			} else {
				ShowUserName ();
				HideEnterNameBg_DJ ();
			}
		}
	}

	/// <summary>
	/// Runs as a coroutine and merges the downloaded lists into the local ones. On a request error
	/// nothing changes and m_isBadWordsFetched stays false, so a later Start can try again.
	/// </summary>
	IEnumerator GetBadwordsList()
	{
		WWW www = new WWW ("http://content.example/mobilegames/mobile_game_content/iplcricket/jsons/bn.json");
		yield return www;
		if (www.error != null) {
			Debug.Log ("Errror  bad words data   :  " + www.error.ToString ());
		} else if (www != null) {
			var jd = JSON.Parse (www.text);
			Debug.Log ("Success  bad words data   :  " + www.text);

			if (jd ["Badwords"].Count > 0) 
			{
				GameManager._obj.m_isBadWordsFetched = true;
	
				for (int k = 0; k < jd ["Badwords"].Count; k++) 
				{
					// Words already in the list are not added a second time.
					if (BadWords.IndexOf (jd ["Badwords"] [k]) == -1) {
						BadWords.Add (jd ["Badwords"] [k]);
					}
				

					// A replacement is appended only while addNaughtyWords is shorter than
					// BadWords, so it never grows past BadWords.
					if (addNaughtyWords.Count < BadWords.Count) {
						addNaughtyWords.Add (jd ["Naughtywords"] [k]);
					}
				}
			}

		}
	}


	void ShowUserName()
	{

		if (Application.loadedLevelName == "IntroScene") 
		{
			string str = FirstCharToUpper (PlayerPrefs.GetString ("m_pname"));

			if(str.Length > GameManager._obj.maxNameLength)
			{
				str = str.Remove(GameManager._obj.maxNameLength, str.Length - GameManager._obj.maxNameLength);
				str +="..";
			}
			EditButn.SetActive (true);
			WelcomeText.SetActive (true);
			GetComponentInChildren<InputBox> ().ShowUserName (PlayerPrefs.GetString ("m_pname"));
		}
	}

	
	/// <summary>
	/// Moves this panel to the screen origin to show it.
	/// </summary>
	void ShowEnterNameBg_DJ()
	{
		transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		EditButn.SetActive (false);
		WelcomeText.SetActive (false);
	}	
	/// <summary>
	/// Moving the panel far off-screen instead of deactivating it keeps this object active, so its
	/// coroutines keep running.
	/// </summary>
	void HideEnterNameBg_DJ()
	{
		transform.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 10000);
		EditButn.SetActive (true);
		WelcomeText.SetActive (true);
	}
	public void HideEnterNameBg()
	{
		GameManager._obj.b_editName = false;
		HideEnterNameBg_DJ ();
	}
	public void EditName()
	{
		GameManager._obj.b_editName = true;
		ShowEnterNameBg_DJ ();
	}

	string FirstCharToUpper(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

	/// <summary>
	/// The search is case-sensitive and stops at the lowest-index bad word found; Replace then
	/// swaps every occurrence of that word.
	/// </summary>
	public void ContinueGame()
	{
		EditButn.SetActive (true);
		GameManager._obj.b_editName = false;
		WelcomeText.SetActive (true);
		string str = GameManager._obj.m_userName;

		for (int i = 0; i < BadWords.Count; i++) {
			if (str.Contains (BadWords[i])) {
				var bdword = BadWords [i];
				Debug.Log("********************************************"+str);
				str = str.Replace (bdword, addNaughtyWords[i]);

				int space = 0;
				// Strips leading spaces and tabs one at a time; removing at t and stepping t back
				// makes the loop check index 0 again, and the first other character ends it.
				for (int t = 0; t < str.Length; t++) {
					if (str [t] == ' ' || str [t] == '\t') {
						space++;
						str = str.Remove (t--, 1);
							Debug.Log ("*************Spacecccc****************** :  " + space);
					} else
						break;
				}
				if (space >= 3) {
					str = "???";
				}

				Debug.Log ("<<<<<<<----------    name string   ------->>>>>>>>>>>>>>>>>>>> :  " + str);
				
				break;
			}
		}

		// Same leading-whitespace pass, run for every name. For example "   Sam" loses three
		// characters and becomes "???", while "  Sam" becomes "Sam".
		int space1 = 0;
		for(int t = 0; t < str.Length;t++)
		{
			if (str [t] == ' ' || str [t] == '\t') {
				space1++;
				str = str.Remove (t--, 1);
				Debug.Log ("*************Spacecccc****************** :  " + space1);
			} else
				break;
		}
		if (space1 >= 3) {
			str = "???";
		}

				GameManager._obj.m_userName = str;
		m_userName = GameManager._obj.m_userName;
		HideEnterNameBg_DJ ();
		// Saved before registering, because the score requests read the name from PlayerPrefs.
		PlayerPrefs.SetString ("m_pname", GameManager._obj.m_userName);
		ShowUserName ();
		GameManager._obj.b_editName = false;
		Debug.Log ("CCC : " + m_userName);
		m_RegisterGamer ();	
		// Shortens only the welcome text: with maxNameLength 8, "Christopher" keeps "Christop" and
		// becomes "Christop...", then is title-cased.
		if (str.Length > GameManager._obj.maxNameLength) {
			str = str.Remove (GameManager._obj.maxNameLength, str.Length - GameManager._obj.maxNameLength);
			str+="...";
		}
		WelcomeText.GetComponent<Text> ().text = "Welcome " +  FirstCharToUpper (str);

	}

	/// <summary>
	/// Starts six requests at once, a zero all-time score and a zero daily score for levels 1, 3
	/// and 5; they finish in no fixed order.
	/// </summary>
	public void m_SubmitScore()
	{
		StartCoroutine(SubmitScore(1));
		StartCoroutine(SubmitScore(3));
		StartCoroutine(SubmitScore(5));

		StartCoroutine (SubmitScoreDaily ("1",0,"0"));
		StartCoroutine (SubmitScoreDaily ("3",0,"0"));
		StartCoroutine (SubmitScoreDaily ("5",0,"0"));
	}
	
	/// <summary>
	/// Returns the lowercase hex SHA-1, without dashes, of the score's text followed by the key;
	/// for score 0 the hashed string is "0" plus the stored key.
	/// </summary>
	private string GetHashKey(float score,string key)
	{
		string m_data = score.ToString()+key;
		
		Debug.Log("m_data  :  "+score.ToString());
		
		ASCIIEncoding encoding = new ASCIIEncoding();
		
		SHA1Managed sha1 = new SHA1Managed();
		byte[] sha1Bytes = sha1.ComputeHash(encoding.GetBytes(m_data));

		string str = BitConverter.ToString(sha1Bytes).Replace("-", string.Empty).ToLowerInvariant();
		Debug.Log("str  :  "+str.ToString());
		return str;
	}
	
	/// <summary>
	/// Builds the same fields as SubmitScore plus "daily":"1", and sends level as a string.
	/// </summary>
	IEnumerator SubmitScoreDaily(string level,int score,string balls)
	{
		string m_hash_key = GetHashKey(score,PlayerPrefs.GetString("m_key"));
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
		
		Debug.Log(filterStr+"  SubmitScoreDaily jsonString: " + jsonString);
		
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_update_score, pData);
		yield return request;
		
		if(request.error != null)
		{
			Debug.Log(filterStr+"  update ScoreDaily error: " + request.error.ToString());
		}
		else
		{
			// Marks that a daily submission has been accepted.
			PlayerPrefs.SetInt("DAILY_SUBMIT", 1);
			Debug.Log(filterStr+"******************daily score update success*******************" + request.text.ToString());
		}
	}

	/// <summary>
	/// Always sends score and balls as "0", and the level as a number.
	/// </summary>
	IEnumerator SubmitScore(int level)
	{

		string m_hash_key = GetHashKey(0, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString ("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
		string m_score = "0";
		string m_balls = "0";

		Debug.Log ("hash  :  "+m_hash_key);


		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", level);

		Debug.Log (filterStr+"  link_update_score jsonString: " + jsonString);
		
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_update_score, pData);
		yield return request;

		if(request.error != null)
		{
			Debug.Log (filterStr+"  update_score   request error: " + request.error.ToString());
		}
		else
		{
			Debug.Log (filterStr+"******************score update success*******************" + request.text.ToString());
		}
	}
	
	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}

	/// <summary>
	/// Posts the device id and the current GameManager name. The score requests read m_key and
	/// m_did from PlayerPrefs, so they only run after a "result" of true has stored those values.
	/// </summary>
	IEnumerator RegisterUser()
	{
		m_uID = SystemInfo.deviceUniqueIdentifier;

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", GameManager._obj.m_userName);

		Debug.Log (filterStr+"jsonString--------register  : " + jsonString.ToString());

		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_register_user, pData);
		yield return request;

		if (request.error != null)
		{
			Debug.Log (filterStr+"-------------register error--------: " + request.error.ToString());
		}
		else
		{
			Debug.Log (filterStr+"******************registration success*******************" + request.text.ToString());

			var jd = JSON.Parse(request.text);
			if(jd["result"].AsBool == true)
			{
				PlayerPrefs.SetInt ("P_REGISTEREDUSER",1);
				string m_key = jd["data"]["key"].Value;
				string m_did = jd["data"]["dId"].Value;
				string m_name = jd["data"]["name"].Value;

				PlayerPrefs.SetString ("m_key", m_key);
				PlayerPrefs.SetString ("m_did", m_did);

				HideEnterNameBg_DJ ();
				m_SubmitScore ();

			}
		}
	}
}
