/*
 * Builds the scrollable match list for the schedule screen and opens a result popup for finished
 * matches. Start fills the shared schedule list on ThirdParties from the bundled iplSchedule JSON
 * resource unless that list already holds entries. InitGrid then sizes and scrolls the list
 * container, and SetScheduleData instantiates one strip per match. Result details are downloaded
 * separately into the shared result list, and only when that list is empty, so they may arrive
 * after the strips exist. A finished match's view button passes its own schedule index to
 * ViewResult, which reads that same position from both shared lists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class IPLSchedule : MonoBehaviour
{
    public  GameObject soundContainer;
    public GameObject m_strip;
    public GameObject strip_parent;
    public Sprite[] team_logo;
    /// <summary>
    /// Scratch fields reused for each strip: the logos picked for the current match, and the images
    /// they are applied to.
    /// </summary>
    Sprite spr_team1, spr_team2;
    Image[] img_sprite;
    /// <summary>
    /// Scratch fields that LoadResult fills for each JSON entry before copying them into a new
    /// result record.
    /// </summary>
    String toss, MOM, inn_score1, best_bat1, best_bowl1, inn_score2, best_bat2, best_bowl2;

    /// <summary>
    /// Popup whose children 1 to 10 are text fields that SetResultData writes to by position.
    /// </summary>
    public GameObject resultPopup;

    void Start()
    {
        // The banner flag is read from ThirdParties: a value of 1 shows the banner on this screen,
        // and any other value hides it.
        if (ThirdParties.i.isBannerActiveOutgame == 1)
        {
            ThirdParties.i.ShowBanner();
        }
        else
        {
            ThirdParties.i.HideBanner();
        }
        // The sound manager is given this screen's sound container before toggleSoundButton runs,
        // so the toggle acts on this screen's objects.
        SoundManagaer._obj.soundHandler = soundContainer;
        SoundManagaer._obj.toggleSoundButton();
        // The schedule list is shared and outlives the screen, so it is parsed only once; later
        // visits go straight to building the grid.
        if (ThirdParties.i.iplScheduleList.Count > 0)
        {
            InitGrid();
        }
        else
        {
            TextAsset tx = Resources.Load("iplSchedule") as TextAsset;
            JSONNode jsondatanode = JSON.Parse(tx.text);
            Debug.Log("===============    :   " + jsondatanode["IPL"]);

            if (jsondatanode["IPL"].Count > 0)
            {
                // Each entry becomes one schedule record in file order, so a record's list
                // position is also its strip index and the index used for result lookups.
                for (int i = 0; i < jsondatanode["IPL"].Count; i++)
                {
                    int match_no = jsondatanode["IPL"][i]["match_no"].AsInt;
                    String team1 = jsondatanode["IPL"][i]["team1"].Value;
                    String team2 = jsondatanode["IPL"][i]["team2"].Value;
                    String venue = jsondatanode["IPL"][i]["venue"].Value;
                    String time = jsondatanode["IPL"][i]["time"].Value;
                    String result = jsondatanode["IPL"][i]["result"].Value;

                    ThirdParties.i.iplScheduleList.Add
                        (new ThirdParties.IPLScheduleDataStruct
                        {
                            match_no = match_no,
                            team1 = team1,
                            team2 = team2,
                            venue = venue,
                            time = time,
                            result = result
                        }
                       );
                }
                
            }

            InitGrid();
        }


        // Results are fetched only while the shared list is empty. The grid is already built by
        // this point, but ViewResult checks the list at click time, so results that arrive late
        // are still shown.
        if(ThirdParties.i.iplResultList.Count == 0)
            StartCoroutine(LoadResult());
    }

    IEnumerator LoadResult()
    {
        // The coroutine yields on this request and resumes once it has finished or failed.
        WWW _www = new WWW("http://content.example/mobilegames/mobile_game_content/iplcricket/jsons/viewresult.json");
        yield return _www;
        // On failure only a log line is written and the result list stays empty, so view buttons
        // show the toast, and the next Start tries the download again.
        if (_www.error != null)
        {
            Debug.Log("Load Result Data  Error :  " + _www.error.ToString());
        }
        else
        {
            Debug.Log("Load Result Data Success :  " + _www.text);

            JSONNode jsondatanode = JSON.Parse(_www.text);
            if (jsondatanode["viewresult"].Count > 0)
            {
                // Results are appended in JSON order. The entry at position i must describe the
                // schedule entry at position i, because both lists are read with one index.
                for (int i = 0; i < jsondatanode["viewresult"].Count; i++)
                {
                    Debug.Log("---------------   :  "+jsondatanode["viewresult"][i]["toss"].Value);
                    toss = jsondatanode["viewresult"][i]["toss"].Value;
                    MOM = jsondatanode["viewresult"][i]["MOM"].Value;
                    inn_score1 = jsondatanode["viewresult"][i]["inn-1"]["score"].Value;
                    inn_score2 = jsondatanode["viewresult"][i]["inn-2"]["score"].Value;
                    best_bat1 = jsondatanode["viewresult"][i]["inn-1"]["BestBat"].Value;
                    best_bat2 = jsondatanode["viewresult"][i]["inn-2"]["BestBat"].Value;
                    best_bowl1 = jsondatanode["viewresult"][i]["inn-1"]["BestBowl"].Value;
                    best_bowl2 = jsondatanode["viewresult"][i]["inn-2"]["BestBowl"].Value;

                    ThirdParties.i.iplResultList.Add
                        (new ThirdParties.IPLViewResult
                        {
                            toss = toss,
                            MOM = MOM,
                            inn_score1 = inn_score1,
                            inn_score2 = inn_score2,
                            best_bat1 = best_bat1,
                            best_bat2 = best_bat2,
                            best_bowl1 = best_bowl1,
                            best_bowl2 = best_bowl2
                        });
                }
                
            }
        }
    }

    void InitGrid()
    {
        // The list container grows by 88 for every match beyond four: with 10 matches its height
        // becomes (10 - 4) * 88 = 528. With four or fewer matches it keeps its editor size.
        RectTransform stripRect = strip_parent.transform.GetComponent<RectTransform>();

        if (ThirdParties.i.iplScheduleList.Count > 4)
        {
            int count = ThirdParties.i.iplScheduleList.Count - 4;

            stripRect.sizeDelta = new Vector2(0, (88 * count));
        }

        // Scrolls the list by 88 per match up to the current match, so Current_Match 10 gives y =
        // 880. When Current_Match is greater than Count - 3 (58 or more out of 60) the position is
        // left unchanged.
        if (ThirdParties.i.Current_Match <= ThirdParties.i.iplScheduleList.Count - 3)
        {
            stripRect.anchoredPosition = new Vector2(0, (ThirdParties.i.Current_Match) * 88);
        }

        SetScheduleData();
    }

    void SetScheduleData()
    {
        // Strip children are used by position: 0 and 1 hold the team one and team two logos, 3 the
        // venue, 4 the time, 5 the result, 6 the view button and 7 the match number.
        for (int i=0; i < ThirdParties.i.iplScheduleList.Count;i++)
        {
            GameObject newGameObject = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            newGameObject.transform.SetParent(strip_parent.transform);
            // Strips are named by schedule index. The view button below gets the same name, and
            // ViewResult parses it back.
            newGameObject.name = i.ToString();
            newGameObject.transform.localScale = new Vector3(1,1,1);

            // The first test that matches picks the logo. Delhi must equal the string exactly,
            // while the other cities only need to appear in it. A team matching none gets
            // team_logo[8], so the array needs at least nine sprites.
            if (ThirdParties.i.iplScheduleList[i].team1.Contains("Chennai"))
                spr_team1 = team_logo[0];
            else if (ThirdParties.i.iplScheduleList[i].team1 == "Delhi")
                spr_team1 = team_logo[1];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Punjab"))
                spr_team1 = team_logo[2];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Kolkata"))
                spr_team1 = team_logo[3];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Mumbai"))
                spr_team1 = team_logo[4];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Bangalore"))
                spr_team1 = team_logo[5];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Hyderabad"))
                spr_team1 = team_logo[6];
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Rajasthan"))
                spr_team1 = team_logo[7];
            else
                spr_team1 = team_logo[8];

            // GetComponentsInChildren includes child 0's own Image, so it and every Image below it
            // receive the logo.
            img_sprite = newGameObject.transform.GetChild(0).GetComponentsInChildren<Image>();
            foreach (Image i_Team1 in img_sprite)
            {
                i_Team1.sprite = spr_team1;
            }

            if (ThirdParties.i.iplScheduleList[i].team2.Contains("Chennai"))
                spr_team2 = team_logo[0];
            else if (ThirdParties.i.iplScheduleList[i].team2 == "Delhi")
                spr_team2 = team_logo[1];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Punjab"))
                spr_team2 = team_logo[2];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Kolkata"))
                spr_team2 = team_logo[3];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Mumbai"))
                spr_team2 = team_logo[4];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Bangalore"))
                spr_team2 = team_logo[5];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Hyderabad"))
                spr_team2 = team_logo[6];
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Rajasthan"))
                spr_team2 = team_logo[7];
            else
                spr_team2 = team_logo[8];

            img_sprite = newGameObject.transform.GetChild(1).GetComponentsInChildren<Image>();
            foreach (Image i_Team2 in img_sprite)
            {
                i_Team2.sprite = spr_team2;
            }

            // A result of exactly NA marks an unplayed match, which shows venue and time. Any
            // other value is treated as a finished match and shows the result text and the view
            // button.
            if (ThirdParties.i.iplScheduleList[i].result == "NA")
            {
                newGameObject.transform.GetChild(3).transform.GetComponent<Text>().text = ThirdParties.i.iplScheduleList[i].venue;

                newGameObject.transform.GetChild(4).transform.GetComponent<Text>().text = ThirdParties.i.iplScheduleList[i].time;
            }
            else
            {
                newGameObject.transform.GetChild(3).gameObject.SetActive(false);
                newGameObject.transform.GetChild(4).gameObject.SetActive(false);

                newGameObject.transform.GetChild(5).gameObject.SetActive(true);
                newGameObject.transform.GetChild(5).transform.GetComponent<Text>().text = ThirdParties.i.iplScheduleList[i].result;

                newGameObject.transform.GetChild(6).gameObject.SetActive(true);
                // ViewResult recovers the schedule index from this name, so it must stay a plain
                // integer.
                newGameObject.transform.GetChild(6).gameObject.name = i.ToString();
                Button viewButton = newGameObject.transform.GetChild(6).GetComponent<Button>();
                // viewButton is declared inside the loop, so each listener captures its own button
                // rather than the last one created.
                viewButton.onClick.AddListener(() => { ViewResult(viewButton); });
            }

            // The visible number is the list position plus one, not the match_no field, so the
            // first strip shows 1.
            newGameObject.transform.GetChild(7).gameObject.GetComponent<Text>().text = (i+1).ToString();
        }
    }

    void ViewResult(Button viewButton)
    {
        // An empty result list means the download has not finished or has failed, so a toast is
        // shown instead of the popup.
        if (ThirdParties.i.iplResultList.Count > 0)
        {
            // Button.ToString returns the object name followed by the type in parentheses.
            // Stripping that suffix leaves the index set in SetScheduleData, so 12
            // (UnityEngine.UI.Button) becomes 12.
            String theName = viewButton.ToString().Replace(" (UnityEngine.UI.Button)", string.Empty);
            int index = int.Parse(theName);
            resultPopup.SetActive(true);
            SetResultData(index);
            ThirdParties.i.b_isViewResultOn = true;
        }
        else
        {
            ThirdParties.i.ShowToastMessage("Unable To View Result");
        }
    }

    void SetResultData(int index)
    {
        // Venue and result come from the schedule list and the other fields from the result list
        // at the same index. The index must be valid in both lists, or the lookup throws.
        resultPopup.transform.GetChild(1).GetComponent<Text>().text = "Venue: " + ThirdParties.i.iplScheduleList[index].venue;
        resultPopup.transform.GetChild(2).GetComponent<Text>().text = "Toss: " + ThirdParties.i.iplResultList[index].toss;
        resultPopup.transform.GetChild(3).GetComponent<Text>().text = "Player of the match: " + ThirdParties.i.iplResultList[index].MOM;
        resultPopup.transform.GetChild(4).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].inn_score1;
        resultPopup.transform.GetChild(5).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].inn_score2;
        resultPopup.transform.GetChild(6).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bat1;
        resultPopup.transform.GetChild(7).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bat2;
        resultPopup.transform.GetChild(8).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bowl1;
        resultPopup.transform.GetChild(9).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bowl2;
        resultPopup.transform.GetChild(10).GetComponent<Text>().text = ThirdParties.i.iplScheduleList[index].result;
    }
}
