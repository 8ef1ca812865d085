/*
 * Drives the name entry screen, level 0, which the constructor loads for each test on an empty
 * PlayerPrefs file. It checks the on-screen keyboard and its text, the length rule on a name, the
 * offline notice with no network or no server, and that a saved name skips on to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NameEntryTests : Play
{
    public NameEntryTests() => Engine.LoadLevel(0);

    [Fact]
    public void TypingShowsTheLastNineCharactersWhileTheKeyboardIsOpen()
    {
        Do("wait 0.1", "click InputField UserNameInputHelper.OnSelect", "type abcdefghijkl", "wait 0.1");
        // Twelve letters were typed, and only the last nine, d to l, are shown.
        Assert.Equal("defghijkl", Get<Text>("userNameText").text);
        Assert.True(Get<Animator>("Panel").GetBool("Active"));
        Do("key Return", "wait 0.1");
        Assert.False(Get<Animator>("Panel").GetBool("Active"));
    }

    [Fact]
    public void TwoSecondsInTheOfflineNoticeShowsWhenThereIsNoNetwork()
    {
        Do("wait 0.1");
        // HasInternet is set directly on the MASTER script; the notice then shows between 1.8 and
        // 2 seconds later.
        Get<InternetAccess>("MASTER").HasInternet = false;
        Do("wait 1.8");
        Assert.False(Shown("YouAreOffline"));
        Do("wait 0.2");
        Assert.True(Shown("YouAreOffline"));
    }

    [Fact]
    public void WithNoServerTheNameCheckShowsYouAreOffline()
    {
        Do("wait 0.1", "click InputField UserNameInputHelper.OnSelect", "type carl", "wait 0.1", "click MASTER UserNameHelper.AcceptUserName");
        WaitUntil(() => Shown("YouAreOffline"), 2);
        Assert.False(Shown("LoadingImg"));
        Assert.Equal("", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void ClosingTheErrorPopupReopensTheKeyboardWithAnEmptyName()
    {
        Do("wait 0.1", "click InputField UserNameInputHelper.OnSelect", "type ab", "wait 0.1", "key Return",
           "click MASTER UserNameHelper.AcceptUserName", "wait 0.1");
        Assert.Contains("3 to 8", Get<Text>("ErrorMessage").text);
        Do("click ErrorMsg RewriteUserName.Hide", "wait 0.1");
        Assert.False(Shown("ErrorMsg"));
        Assert.True(TouchScreenKeyboard.visible);
        Assert.Equal("", Get<Text>("userNameText").text);
    }

    [Fact]
    public void ASavedNameSkipsEntry()
    {
        PlayerPrefs.SetString("PlayerName", "bob");
        // The constructor already loaded level 0 with no name saved, so the level is loaded again
        // to pick up this one.
        Engine.LoadLevel(0);
        Do("wait 0.1");
        Assert.Equal("Welcome, bob!", Get<Text>("welcomeText").text);
        Do("wait 2.8");
        Assert.Equal(0, Engine.Level);
        Do("wait 0.2");
        Assert.Equal(1, Engine.Level);
    }
}
