/*
 * Shows one team's details, squad and fixtures, loading team data into shared lists on
 * ThirdParties. Awake publishes the instance through _obj. Start fills the shared team detail list
 * from a download when online, or from the bundled IPL_TeamDetail resource when offline, and in
 * either case only if the list is empty. Both loaders store one detail record per team and add
 * squad names to per-team lists chosen by abbreviation. SetTeamDetails, given a position in that
 * list, falls back to the bundled data if nothing is loaded, fills the panel texts and logos, and
 * then SetScheduleData filters the shared schedule by the team's city name into pooled rows.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
using System.Collections.Generic;

public class IPLTeamDetail : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so SetTeamDetails can be reached
    /// through the class.
    /// </summary>
    public static IPLTeamDetail _obj;
    public GameObject m_strip;

    /// <summary>
    /// Scratch fields filled for each JSON entry. SetTeamDetails also reuses team to hold the
    /// selected team's name.
    /// </summary>
    String team, owner, coach, captain, best, venue;
    /// <summary>
    /// Six texts written by position: team, owner, coach, captain, best and venue.
    /// </summary>
    public Text[] teamDetails;
    /// <summary>
    /// One text per squad slot; their count caps how many players are shown.
    /// </summary>
    public Text[] playerNames;
    public Image TeamLogo;
    /// <summary>
    /// Indexed 0 CSK, 1 MI, 2 SRH, 3 RCB, 4 KKR, 5 KXIP, 6 DD, 7 RR, with 8 as the fallback for
    /// unmatched schedule teams. This order differs from the team_logo order in IPLSchedule.
    /// </summary>
    public Sprite[] teamLogoList;
    Sprite tempLogo, oppLogo;
    Image[] img_sprite;
    Sprite spr_team1, spr_team2;

    public GameObject TeamDetails;
    public RectTransform viewRect;
    /// <summary>
    /// City name of the selected team, used to filter the schedule. It keeps its last value if a
    /// team matches no abbreviation.
    /// </summary>
    string team_name = string.Empty;

    
    /// <summary>
    /// Holds a fixed pool of fixture rows that SetScheduleData reuses instead of instantiating new
    /// ones.
    /// </summary>
    public GameObject fixturesParent;
    /// <summary>
    /// Rebuilt on each SetScheduleData call with the schedule entries that involve the selected
    /// team.
    /// </summary>
    List<IPLTeamScheduleData> teamSchedule;

    /// <summary>
    /// Has the same fields as a shared schedule record; SetScheduleData copies the matching entries
    /// into values of this type.
    /// </summary>
    public struct IPLTeamScheduleData
    {
        public int match_no;
        public string team1;
        public string team2;
        public string venue;
        public string time;
        public string result;
    }

    void Awake()
    {
        _obj = this;
        teamSchedule = new List<IPLTeamScheduleData>();
    }

    void Start()
    {
        // The download is tried only when online. Either way nothing is loaded if the shared list
        // already holds teams from an earlier visit.
        if(ThirdParties.i.IsInternetAvailable())
        {
            if(ThirdParties.i.iplTeamDetailList.Count == 0)
                StartCoroutine(LoadTeamDetails());
        }
        else
        {
            if(ThirdParties.i.iplTeamDetailList.Count == 0)
                ShowOffLineDetails();
        }
    }

    void ShowOffLineDetails()
    {
        // Replacing the list discards any team records already held before the bundled ones are
        // added.
        ThirdParties.i.iplTeamDetailList = new List<ThirdParties.IPLTeamDetail>();
		TextAsset tx = Resources.Load ("IPL_TeamDetail") as TextAsset;
		JSONNode jsondatanode = JSON.Parse (tx.text);
        Debug.Log("===============offline  =====    :   " +jsondatanode["teamdetail"].ToString());

        if (jsondatanode["teamdetail"].Count > 0)
        {
            for (int i = 0; i < jsondatanode["teamdetail"].Count; i++)
            {
                // Assigning an indexed JSONNode to a string uses SimpleJSON's implicit conversion
                // to the node's string value.
                team = jsondatanode["teamdetail"][i]["team"];
                owner = jsondatanode["teamdetail"][i]["owner"];
                coach = jsondatanode["teamdetail"][i]["coach"];
                captain = jsondatanode["teamdetail"][i]["captain"];
                best = jsondatanode["teamdetail"][i]["best"];
                venue = jsondatanode["teamdetail"][i]["venue"];

                ThirdParties.i.iplTeamDetailList.Add
                    (new ThirdParties.IPLTeamDetail
                     {
                         team = team,
                         owner = owner,
                         coach = coach,
                         captain = captain,
                         best = best,
                         venue = venue
                     }
                    );

                // Squad names go to the list of the first abbreviation found in the team string,
                // tested in the order CSK, MI, SRH, RCB, KXIP, DD, RR, KKR. A team matching none
                // has its squad skipped.
                if (jsondatanode["teamdetail"][i]["squad"].Count > 0)
                {
                    for (int j = 0; j < jsondatanode["teamdetail"][i]["squad"].Count; j++)
                    {
                        if (team.Contains("CSK"))
                            ThirdParties.i.Team_CSK.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("MI"))
                            ThirdParties.i.Team_MI.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("SRH"))
                            ThirdParties.i.Team_SRH.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("RCB"))
                            ThirdParties.i.Team_RCB.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("KXIP"))
                            ThirdParties.i.Team_KXIP.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("DD"))
                            ThirdParties.i.Team_DD.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("RR"))
                            ThirdParties.i.Team_RR.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        else if (team.Contains("KKR"))
                            ThirdParties.i.Team_KKR.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                    }
                }
            }
        }
    }

    IEnumerator LoadTeamDetails()
    {
        // Clearing the list before the request is what makes the check after the yield work. If
        // SetTeamDetails runs first, it sees an empty list and loads the bundled data, and this
        // download is then dropped.
        ThirdParties.i.iplTeamDetailList = new List<ThirdParties.IPLTeamDetail>();

        WWW _www = new WWW("http://content.example/mobilegames/mobile_game_content/iplcricket/jsons/iplteamdetail.json");
        yield return _www;
        if (ThirdParties.i.iplTeamDetailList.Count > 0) // the offline details were loaded while this download was pending
            yield break;
        // On failure the list stays empty, so the next SetTeamDetails call loads the bundled data
        // instead.
        if (_www.error != null)
        {
            Debug.Log("Load Team Details  Error :  " + _www.error.ToString());
        }
        else
        {
            Debug.Log("Load Team Details Success :  " + _www.text);

            JSONNode jsondatanode = JSON.Parse(_www.text);
            if (jsondatanode["teamdetail"].Count > 0)
            {
                Debug.Log("11111111111111111111");
                for (int i = 0; i < jsondatanode["teamdetail"].Count; i++)
                {
                    team = jsondatanode["teamdetail"][i]["team"];
                    owner = jsondatanode["teamdetail"][i]["owner"];
                    coach = jsondatanode["teamdetail"][i]["coach"];
                    captain = jsondatanode["teamdetail"][i]["captain"];
                    best = jsondatanode["teamdetail"][i]["best"];
                    venue = jsondatanode["teamdetail"][i]["venue"];

                    ThirdParties.i.iplTeamDetailList.Add
                        (new ThirdParties.IPLTeamDetail
                        {
                            team = team,
                            owner = owner,
                            coach = coach,
                            captain = captain,
                            best = best,
                            venue = venue
                        }
                        );

                    // Uses the same abbreviation routing as the offline loader, so both sources
                    // must use the same team codes.
                    if (jsondatanode["teamdetail"][i]["squad"].Count > 0)
                    {
                        for(int j = 0; j < jsondatanode["teamdetail"][i]["squad"].Count;j++)
                        {
                            if (team.Contains("CSK"))
                                ThirdParties.i.Team_CSK.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("MI"))
                                ThirdParties.i.Team_MI.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("SRH"))
                                ThirdParties.i.Team_SRH.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("RCB"))
                                ThirdParties.i.Team_RCB.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("KXIP"))
                                ThirdParties.i.Team_KXIP.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("DD"))
                                ThirdParties.i.Team_DD.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("RR"))
                                ThirdParties.i.Team_RR.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                            else if(team.Contains("KKR"))
                                ThirdParties.i.Team_KKR.Add(jsondatanode["teamdetail"][i]["squad"][j].Value);
                        }
                    }                                     
                }
                
            }
        }
    }

    /// <summary>
    /// index is a position in the shared team detail list. That position must also exist after a
    /// fallback load, or the lookups below throw.
    /// </summary>
    public void SetTeamDetails(int index)
    {
        // Makes the panel usable when offline or before the download has finished.
        if (ThirdParties.i.iplTeamDetailList.Count == 0)
        {
            ShowOffLineDetails();
        }
        ThirdParties.i.b_isTeamViewOn = true;

        // Resets the panel's scroll view to a fixed starting position each time a team is opened.
        viewRect.anchoredPosition = new Vector2(0, -578);
        TeamDetails.SetActive(true);
        teamDetails[0].text = ThirdParties.i.iplTeamDetailList[index].team;
        teamDetails[1].text = "Owner: "+ThirdParties.i.iplTeamDetailList[index].owner;
        teamDetails[2].text = "Coach: "+ThirdParties.i.iplTeamDetailList[index].coach;
        teamDetails[3].text = "Captain: "+ThirdParties.i.iplTeamDetailList[index].captain;
        teamDetails[4].text = "Best: "+ThirdParties.i.iplTeamDetailList[index].best;
        teamDetails[5].text = "Venue: "+ThirdParties.i.iplTeamDetailList[index].venue;

        // Stays empty if the team matches no abbreviation. In that case every player slot is
        // cleared, and the logo and city from the previous call are reused.
        List<string> playersList = new List<string>();
        team = ThirdParties.i.iplTeamDetailList[index].team;

        // The abbreviation picks three things that must agree: the squad list, the logo index and
        // the city name later matched against schedule team strings.
        if(team.Contains("CSK"))
        {
            playersList = ThirdParties.i.Team_CSK;
            tempLogo = teamLogoList[0];
            team_name = "Chennai";
        }
        else if(team.Contains("MI"))
        {
            playersList = ThirdParties.i.Team_MI;
           tempLogo = teamLogoList[1];
           team_name = "Mumbai";
        }
        else if(team.Contains("SRH"))
        {
            playersList = ThirdParties.i.Team_SRH;
           tempLogo = teamLogoList[2];
           team_name = "Hyderabad";
        }
        else if(team.Contains("RCB"))
        {
            playersList = ThirdParties.i.Team_RCB;
            tempLogo = teamLogoList[3];
            team_name = "Bangalore";
        }
        else if(team.Contains("KXIP"))
        {
            playersList = ThirdParties.i.Team_KXIP;
            tempLogo = teamLogoList[5];
            team_name = "Punjab";
        }
        else if(team.Contains("DD"))
        {
            playersList = ThirdParties.i.Team_DD;
            tempLogo = teamLogoList[6];
            team_name = "Delhi";
        }
        else if(team.Contains("RR"))
        {
            playersList = ThirdParties.i.Team_RR;
            tempLogo = teamLogoList[7];
            team_name = "Rajasthan";
        }
        else if(team.Contains("KKR"))
        {
            playersList = ThirdParties.i.Team_KKR;
            tempLogo = teamLogoList[4];
            team_name = "Kolkata";
        }

        // Slots beyond the squad size are blanked. With 11 slots and 8 players the last 3 show
        // nothing; with 15 players only the first 11 appear.
        for (int i = 0; i < playerNames.Length;i++)
        {
            playerNames[i].text = i < playersList.Count ? playersList[i] : string.Empty;
        }

        // GetComponentsInChildren includes TeamLogo's own Image, so the main logo and any child
        // images all get the sprite.
        Image[] logos = TeamLogo.GetComponentsInChildren<Image>();
        foreach (Image logo in logos)
        {
            logo.sprite = tempLogo;
        }
        Debug.Log("View Team Name  :  " + ThirdParties.i.iplTeamDetailList[index].team);

        // Must run after team_name is set above. It reads the schedule list filled by IPLSchedule,
        // and if that list is empty every fixture row is hidden.
        SetScheduleData(team_name);
    }

    void SetScheduleData(string team_name)
    {
        teamSchedule = new List<IPLTeamScheduleData>();
        for(int i = 0 ; i< ThirdParties.i.iplScheduleList.Count ;i++)
        {
            // Contains lets a city name match longer team strings: Mumbai matches any team string
            // that includes Mumbai, on either side of the fixture.
            if(ThirdParties.i.iplScheduleList[i].team1.Contains(team_name) || 
                ThirdParties.i.iplScheduleList[i].team2.Contains(team_name))
            {
                teamSchedule.Add
                        (new IPLTeamScheduleData
                        {
                            match_no = ThirdParties.i.iplScheduleList[i].match_no,
                            team1 = ThirdParties.i.iplScheduleList[i].team1,
                            team2 = ThirdParties.i.iplScheduleList[i].team2,
                            venue = ThirdParties.i.iplScheduleList[i].venue,
                            time = ThirdParties.i.iplScheduleList[i].time,
                            result = ThirdParties.i.iplScheduleList[i].result
                        }
                        );
            }
        }

        // Rows are taken from fixturesParent by position, so it needs at least as many children as
        // the team has matches, or GetChild throws.
        for (int i = 0; i < teamSchedule.Count; i++)
        {
            GameObject newGameObject = fixturesParent.transform.GetChild(i).gameObject;
            newGameObject.name = i.ToString();
            newGameObject.SetActive(true);

            // Same rules as IPLSchedule: Delhi needs an exact match, the other cities a substring,
            // and unmatched teams use teamLogoList[8]. The indices follow this class's logo order.
            if (teamSchedule[i].team1.Contains("Chennai"))
                spr_team1 = teamLogoList[0];
            else if (teamSchedule[i].team1 == "Delhi")
                spr_team1 = teamLogoList[6];
            else if (teamSchedule[i].team1.Contains("Punjab"))
                spr_team1 = teamLogoList[5];
            else if (teamSchedule[i].team1.Contains("Kolkata"))
                spr_team1 = teamLogoList[4];
            else if (teamSchedule[i].team1.Contains("Mumbai"))
                spr_team1 = teamLogoList[1];
            else if (teamSchedule[i].team1.Contains("Bangalore"))
                spr_team1 = teamLogoList[3];
            else if (teamSchedule[i].team1.Contains("Hyderabad"))
                spr_team1 = teamLogoList[2];
            else if (teamSchedule[i].team1.Contains("Rajasthan"))
                spr_team1 = teamLogoList[7];
            else
                spr_team1 = teamLogoList[8];

            img_sprite = newGameObject.transform.GetChild(0).GetComponentsInChildren<Image>();
            foreach (Image i_Team1 in img_sprite)
            {
                i_Team1.sprite = spr_team1;
            }

            if (teamSchedule[i].team2.Contains("Chennai"))
                spr_team2 = teamLogoList[0];
            else if (teamSchedule[i].team2 == "Delhi")
                spr_team2 = teamLogoList[6];
            else if (teamSchedule[i].team2.Contains("Punjab"))
                spr_team2 = teamLogoList[5];
            else if (teamSchedule[i].team2.Contains("Kolkata"))
                spr_team2 = teamLogoList[4];
            else if (teamSchedule[i].team2.Contains("Mumbai"))
                spr_team2 = teamLogoList[1];
            else if (teamSchedule[i].team2.Contains("Bangalore"))
                spr_team2 = teamLogoList[3];
            else if (teamSchedule[i].team2.Contains("Hyderabad"))
                spr_team2 = teamLogoList[2];
            else if (teamSchedule[i].team2.Contains("Rajasthan"))
                spr_team2 = teamLogoList[7];
            else
                spr_team2 = teamLogoList[8];

            img_sprite = newGameObject.transform.GetChild(1).GetComponentsInChildren<Image>();
            foreach (Image i_Team2 in img_sprite)
            {
                i_Team2.sprite = spr_team2;
            }

            // Rows are reused across teams, so both branches set the active state of children 3, 4
            // and 5 rather than relying on the prefab defaults.
            if (teamSchedule[i].result == "NA")
            {
                newGameObject.transform.GetChild(3).gameObject.SetActive(true);
                newGameObject.transform.GetChild(4).gameObject.SetActive(true);
                newGameObject.transform.GetChild(5).gameObject.SetActive(false);
                newGameObject.transform.GetChild(3).transform.GetComponent<Text>().text = teamSchedule[i].venue;

                newGameObject.transform.GetChild(4).transform.GetComponent<Text>().text = teamSchedule[i].time;
            }
            else
            {
                newGameObject.transform.GetChild(3).gameObject.SetActive(false);
                newGameObject.transform.GetChild(4).gameObject.SetActive(false);

                newGameObject.transform.GetChild(5).gameObject.SetActive(true);
                newGameObject.transform.GetChild(5).transform.GetComponent<Text>().text = teamSchedule[i].result;
            }

            // Unlike the main schedule, each row shows the stored match_no rather than its row
            // position.
            newGameObject.transform.GetChild(7).gameObject.GetComponent<Text>().text = teamSchedule[i].match_no.ToString();
        }
        // Hides leftover pool rows: with 16 rows and 14 matches, rows 14 and 15 are deactivated.
        for (int i = teamSchedule.Count; i < fixturesParent.transform.childCount; i++)
        {
            fixturesParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
