/*
 * On Awake, turns on one entry of players, chosen by the GameManager singleton's SELECTED_TEAM
 * code, with the eight codes mapped in order to indexes 0 through 7. An unmatched code turns on
 * nothing. GameManager._obj must already exist when this Awake runs.
 */
using UnityEngine;

public class PlayerSelection : MonoBehaviour
{
    public GameObject[] players;

    void Awake()
    {
        if (GameManager._obj.SELECTED_TEAM == "IND")
        {
            players[0].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "PAK")
        {
            players[1].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "AUS")
        {
            players[2].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "ENG")
        {
            players[3].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "NZ")
        {
            players[4].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "SA")
        {
            players[5].SetActive(true);
        }else if(GameManager._obj.SELECTED_TEAM == "SL")
        {
            players[6].SetActive(true);
        }else if(GameManager._obj.SELECTED_TEAM == "WI")
        {
            players[7].SetActive(true);
        }
    }

   
}
