using UnityEngine;
using Xunit;

public class NameEntryTests : GameTest
{
    [Fact]
    public void NewPlayerSeesTheNamePanel()
    {
        Start();
        Assert.Equal(new Vector2(0f, 0f), Position("EnterName"));
        Assert.False(Find("EditButton").activeSelf);
        Assert.False(Find("WelcomeText").activeSelf);
    }

    [Fact]
    public void ContinueFiltersServerBadWordsSavesWelcomesAndRegisters()
    {
        StartOnline();
        Run("type NameInput bob the idiot", "click Continue");
        Frames(0.3f);

        Assert.Equal("bob the dog", PlayerPrefs.GetString("m_pname"));
        Assert.Equal("Welcome Bob The Dog", TextOf("WelcomeText"));
        Assert.Equal(new Vector2(10000f, 10000f), Position("EnterName"));
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("m_did"));
    }

    [Fact]
    public void ReturningPlayerIsWelcomedByTheShortenedName()
    {
        PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
        PlayerPrefs.SetString("m_pname", "sachin ramesh tendulkar");
        Start();

        Assert.Equal("Welcome Sachin Ramesh T..", TextOf("WelcomeText"));
        Assert.True(Find("EditButton").activeSelf);
        Assert.Equal(new Vector2(10000f, 10000f), Position("EnterName"));
    }

    [Fact]
    public void SavedNameOfAnUnregisteredPlayerIsRegisteredAtStart()
    {
        PlayerPrefs.SetString("m_pname", "amy");
        StartOnline();
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        Assert.Equal(new Vector2(10000f, 10000f), Position("EnterName"));
    }

    static string Continue(string name)
    {
        GameManager._obj.m_userName = name;
        Find("EnterName").GetComponent<RegesterUserScreen>().ContinueGame();
        return PlayerPrefs.GetString("m_pname");
    }

    [Fact]
    public void BadWordsLeadingSpacesAndLongNames()
    {
        Start();
        Assert.Equal("rap player", Continue("crap player"));
        Assert.Equal("???", Continue("   bob"));
        Assert.Equal("bob", Continue("  bob"));
        Continue("sachin ramesh tendulkar");
        Assert.Equal("Welcome Sachin Ramesh T...", TextOf("WelcomeText"));
    }

    [Fact]
    public void EditNameOpensThePanelAndCloseHidesIt()
    {
        PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
        PlayerPrefs.SetString("m_pname", "bob");
        Start();

        Run("click EditButton");
        Assert.True(GameManager._obj.b_editName);
        Assert.Equal(new Vector2(0f, 0f), Position("EnterName"));
        Assert.False(Find("EditButton").activeSelf);

        Run("click EnterName/Close");
        Assert.False(GameManager._obj.b_editName);
        Assert.Equal(new Vector2(10000f, 10000f), Position("EnterName"));
        Assert.True(Find("EditButton").activeSelf);
    }

    [Fact]
    public void InputBoxShowsContinuePastTwoLettersAndKeepsTheNameLowerCase()
    {
        Start();
        Run("type NameInput Bo");
        Assert.False(Find("Continue").activeSelf);
        Assert.True(Find("Required").activeSelf);
        Assert.False(Find("Placeholder").activeSelf);
        Assert.Equal("bo", GameManager._obj.m_userName);

        Run("type NameInput BOB");
        Assert.True(Find("Continue").activeSelf);
        Assert.False(Find("Required").activeSelf);
        Assert.Equal("bob", GameManager._obj.m_userName);

        Run("type NameInput");
        Assert.True(Find("Placeholder").activeSelf);
    }
}
