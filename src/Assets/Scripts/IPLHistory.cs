/*
 * Builds the scrolling list of past season winners. If ThirdParties already holds the entries from
 * an earlier visit they are drawn straight away; otherwise they are downloaded as JSON, and on a
 * network error the copy bundled under Resources is parsed instead. Both paths rebuild the shared
 * list from the "winners" array and then call SetHistoryData, which creates one strip per entry
 * and sizes the scroll content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;


public class IPLHistory : MonoBehaviour {

	public GameObject _historyStrip;
	public GameObject _parent;
	public RectTransform _scorllRect;

	string season;
	string winner;
	string runerup;
	string date;
	string result;

	void Start () {

		// The list stays filled in ThirdParties after the first load, so later visits skip the
		// download.
		if(ThirdParties.i.iplHistoryData.Count==0){
			StartCoroutine(LoadIPLHistory());
		}else{
			SetHistoryData();
		}


	}

	IEnumerator LoadIPLHistory()
	{
		string url = "http://games.example/mobilegames/mobile_game_content/iplcricket/jsons/iplhistory.json";
		WWW _www = new WWW(url);
		yield return _www;
		if (_www.error != null) {
			
			
			Debug.Log("IPL HIstory Data  Error :  "+_www.error.ToString());

			// The bundled iplhistory text asset stands in for the server copy when the request
			// fails.
			TextAsset mydata = Resources.Load("iplhistory") as TextAsset;
			var jd = JSON.Parse(mydata.text);
			Debug.Log("===============    :   "+jd["IPL"]);
			
			ThirdParties.i.iplHistoryData = new List<ThirdParties.IPLHistoryData>();
			
			// If "winners" is empty the list stays empty and nothing is drawn.
			if(jd["winners"].Count>0)
			{
				
				
				for(int i=0;i<jd["winners"].Count;i++)
				{
					season=jd["winners"][i]["season"];
					winner=jd["winners"][i]["winner"];	
					runerup=jd["winners"][i]["runnerup"];
					date=jd["winners"][i]["season"];
					result=jd["winners"][i]["result"];
					
					
					ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData
					{
						season=season,
						winner=winner,
						runerup=runerup,
						date=date,
						result=result,
					
					});

					
					
					
				}
				
				SetHistoryData();
				
			}
		}else {
			
			
			Debug.Log("IPL History Data Success :  "+_www.text);
			

			// A new list replaces any earlier one, so entries are not duplicated.
			ThirdParties.i.iplHistoryData = new List<ThirdParties.IPLHistoryData>();
			
			var jd = JSON.Parse(_www.text);
			
			if(jd["winners"].Count>0)
			{
				
				
				for(int i=0;i<jd["winners"].Count;i++)
				{
					season=jd["winners"][i]["season"];
					winner=jd["winners"][i]["winner"];	
					runerup=jd["winners"][i]["runnerup"];
					date=jd["winners"][i]["season"];
					result=jd["winners"][i]["result"];
					
					
					ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData
					{
						season=season,
						winner=winner,
						runerup=runerup,
						date=date,
						result=result,
						
					});


	
				}
				
				SetHistoryData();
				
			}
		}

	}

	private void SetHistoryData(){



		// Four strips fit without scrolling; each extra one adds 63 units of height, so 9 entries
		// give 5 × 63 = 315.
		if(ThirdParties.i.iplHistoryData.Count>4){ 

			int numofLessElements=ThirdParties.i.iplHistoryData.Count-4;

			_scorllRect.sizeDelta=new Vector2(0f,63*numofLessElements);

		}

		for(int i=0;i<ThirdParties.i.iplHistoryData.Count;i++){

			// The strip prefab needs at least four children with a Text component, filled in order
			// with winner, runner-up, date and result.
			GameObject _history_strip = Instantiate(_historyStrip,new Vector3(0f,0f,0f),Quaternion.identity) as GameObject;
			_history_strip.transform.SetParent(_parent.transform);
			_history_strip.name=i.ToString();
			// SetParent keeps world scale by default, which can change the local scale under a
			// scaled canvas, so the scale is reset to 1.
			_history_strip.transform.localScale= new Vector3(1f,1f,1f);

			_history_strip.transform.GetChild(0).GetComponent<Text>().text=ThirdParties.i.iplHistoryData[i].winner;
			_history_strip.transform.GetChild(1).GetComponent<Text>().text=ThirdParties.i.iplHistoryData[i].runerup;
			_history_strip.transform.GetChild(2).GetComponent<Text>().text=ThirdParties.i.iplHistoryData[i].date;
			_history_strip.transform.GetChild(3).GetComponent<Text>().text=ThirdParties.i.iplHistoryData[i].result;


		}

	}


}
