/*
 * Checks the player name typed at the intro screen and shows a welcome line with it.
 * onClickedInputBox lower-cases the field's text, toggles the placeholder and continue controls,
 * and stores the name on GameManager. ShowUserName formats a name for display, but only in
 * IntroScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class InputBox : MonoBehaviour {

    public GameObject ipText;
    public GameObject dummyObject;
    public GameObject continueButn;
    public GameObject requiredText;
    public Text welcometext;
   
    public void onClickedInputBox(InputField text)
    {

        Debug.Log("1111111111111111111111111111    "+text);
        // The name is read from ipText's InputField; the argument is only logged.
        string name = ipText.GetComponent<InputField>().text;
        name = name.ToLower();
        if (name.Length > 0)
        {
            dummyObject.SetActive(false);
        }
        else
        {
            dummyObject.SetActive(true);
        }
        // At least three characters are needed: ab keeps continue hidden and the required notice
        // shown, and abc reverses both.
        if (name.Length > 2)
        {
            continueButn.SetActive(true);
            requiredText.SetActive(false);
        }
        else
        {
            continueButn.SetActive(false);
            requiredText.SetActive(true);
        }
        GameManager._obj.m_userName=name;

    }
    
    public void ShowUserName(String name)
    {
        if (Application.loadedLevelName == "IntroScene")
        {
            string userName = FirstCharToUpper(name);
            // Names longer than maxNameLength are cut and marked: with a limit of 8, abcdefghijk
            // becomes Abcdefgh..
            if (userName.Length > GameManager._obj.maxNameLength)
            {
                userName = userName.Remove(GameManager._obj.maxNameLength, userName.Length - GameManager._obj.maxNameLength);
                userName = userName + "..";
            }
            welcometext.text = "Welcome " + userName;
        }
    }
    
    string FirstCharToUpper(string input)
    {
        // Title-cases every word using the current culture, so blue sky becomes Blue Sky.
        return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
    }

}
