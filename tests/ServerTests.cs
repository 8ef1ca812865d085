/*
 * Drives the game's UI against a score server started for each test on a free loopback port,
 * checking name registration, sharing a best and the ranking display. Each test builds its own
 * server and points host at it. Helpers load a level, script clicks and typing through Do, and
 * then read the ranking rows, texts or prefs. Timing rests on fixed waits and on WaitUntil limits.
 */
using System.Collections.Generic;
using System.Linq;
using GameObj;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 2, 9 and 10 against a new score server stand-in for each test, on a free loopback port.</summary>
public class ServerTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so no test sees another's registered names or
    /// scores.
    /// </summary>
    public ServerTests()
    {
        var port = FreePort();
        new ScoreServer(port);
        host = new Host("http://127.0.0.1:" + port);
    }

    void EnterName(string name)
    {
        Engine.LoadLevel(0);
        Do("wait 0.1", "click InputField UserNameInputHelper.OnSelect", "type " + name, "wait 0.1", "click MASTER UserNameHelper.AcceptUserName");
    }

    /// <summary>
    /// Each tagged row becomes the texts of its children in child order, such as
    /// {"1","bob","2:05:00"}. Rows keep the order FindGameObjectsWithTag returns.
    /// </summary>
    static string[][] Ranking() => GameObject.FindGameObjectsWithTag("RankedRecordz")
        .Select(r => r.transform.Cast<Transform>().Select(t => t.GetComponent<Text>().text).ToArray()).ToArray();

    void Share(string name, float best)
    {
        // Prefs are cleared first so that only this name and best are stored before the rank panel
        // opens.
        FreshPrefs();
        PlayerPrefs.SetString("PlayerName", name);
        PlayerPrefs.SetFloat("PlayerBestScore", best);
        Engine.LoadLevel(1);
        Do("wait 1.6", "click MASTER menuMASTER.ShowRank", "wait 1.5", "click RankPanel RankedLoader.ShareRank");
        // Returns once a row's second column holds the name, or after the limit of 3.
        WaitUntil(() => Ranking().Any(r => r[1] == name), 3);
    }

    [Theory]
    [InlineData("ab", "should be in range 3 to 8")]
    [InlineData("a..b", "Invalid character's")]
    public void LocalRulesRejectANameBeforeTheServer(string name, string message)
    {
        EnterName(name);
        // A name rejected locally is never accepted, so the displayed user name stays empty.
        Assert.Equal("", Get<Text>("userNameText").text);
        Assert.Contains(message, Get<Text>("ErrorMessage").text);
    }

    [Fact]
    public void ANewNameIsKeptAndWelcomedAndRefusedToTheNextPlayer()
    {
        EnterName("dora");
        WaitUntil(() => Shown("welcomeImg"), 2);
        Assert.Equal("dora", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Welcome, dora!", Get<Text>("welcomeText").text);
        Do("wait 3.1");
        Assert.Equal(1, Engine.Level);

        // Clearing prefs makes the second entry act as a new player, whom the server turns away.
        FreshPrefs();
        EnterName("dora");
        WaitUntil(() => Shown("ErrorMsg"), 2);
        Assert.Equal("\"The name dora is already taken\"", Get<Text>("ErrorMessage").text);
        Assert.Equal("", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void TheRankingListsLongestRideFirstWithTheOwnNameGreenAndAReloadReplacesIt()
    {
        Share("ann", 30.5f);
        // bob's share reloads the ranking that showed ann alone: her old record is gone.
        Share("bob", 125.25f);
        Assert.Equal(new[] { new[] { "1", "bob", "2:05:00" }, new[] { "2", "ann", "0:30:00" } }, Ranking());
        var colours = GameObject.FindGameObjectsWithTag("RankedRecordz").Select(r => r.transform.Cast<Transform>().ElementAt(1).GetComponent<Text>().color);
        Assert.Equal(new[] { Color.green, Color.white }, colours);
        // Hundredths that round up to a whole minute carry into the minutes.
        Get<BuildRankView>("MASTER").BindRank(new List<GlobalScore> { new GlobalScore { User = "eve", Score = 59.996f } });
        // The short wait lets the bound rows render before they are read.
        Do("wait 0.02");
        Assert.Equal("1:00:00", Ranking()[0][2]);
    }

    [Fact]
    public void ASharedBestJoinsTheRankingAndTheSameBestAgainIsAlreadyCommited()
    {
        Share("cy", 42.5f);
        Assert.Equal(42.5f, PlayerPrefs.GetFloat("LastCommitedScore"));
        Assert.Contains(new[] { "1", "cy", "0:42:00" }, Ranking());
        // The stored LastCommitedScore already equals the best, so sharing again shows the notice.
        Do("click RankPanel RankedLoader.ShareRank");
        Assert.True(Shown("AlreadyCommited"));
        Do("click RankPanel RankedLoader.RemoveAlreadyCommited");
        Assert.False(Shown("AlreadyCommited"));
    }
}
