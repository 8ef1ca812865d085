/*
 * Drives the main menu, level 1, through the base class's command strings and checks how it shows
 * and applies PlayerPrefs values. A command such as "click MASTER menuMASTER.SoundOff" names an
 * object, a script and a method, and "wait" runs game seconds, so the timed asserts pin down when
 * panels and level loads happen. Each test starts from a new, empty PlayerPrefs file, so values
 * set here belong to that test alone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheMenuShowsTheBestAndAppliesTheSavedSound()
    {
        PlayerPrefs.SetFloat("PlayerBestScore", 125.75f);
        PlayerPrefs.SetInt("Sound", 1);
        Engine.LoadLevel(1);
        Do("wait 1.4");
        Assert.False(Shown("MainPanel"));
        // A saved Sound of 1 means muted: the listener volume is already 0 before the menu panel
        // shows.
        Assert.Equal(0, AudioListener.volume);
        Do("wait 0.2");
        // The best of 125.75 seconds is shown as minutes, seconds and hundredths: 2 minutes, 5
        // seconds, 75 hundredths gives 2:05:75.
        Assert.Equal("2:05:75", Get<Text>("BestScoreTb").text);
    }

    [Fact]
    public void SoundOffIsKeptForTheNextMenuAndSoundOnUndoesIt()
    {
        Engine.LoadLevel(1);
        Do("wait 1.6", "click MASTER menuMASTER.SoundOff");
        Assert.True(Shown("SoundOffBtn"));
        Assert.False(Shown("SoundOnBtn"));
        // Reloading the menu proves SoundOff was saved, not just applied to the scene that was
        // open.
        Engine.LoadLevel(1);
        Do("wait 1.6");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("SoundOffBtn"));
        Do("click MASTER menuMASTER.SoundOn");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("SoundOnBtn"));
        Assert.False(Shown("SoundOffBtn"));
    }

    [Fact]
    public void StartingARoundAnimatesThenLoadsTheRound()
    {
        Engine.LoadLevel(1);
        Do("wait 1.6", "click MASTER menuMASTER.StartGame");
        Assert.True(Get<Animator>("kamaz").GetBool("StartAnim"));
        Assert.True(Get<Animator>("Main Camera").GetBool("StartGame"));
        Do("wait 1.6");
        // The round loads between 1.6 and 1.8 seconds after the click.
        Assert.Equal(1, Engine.Level);
        Do("wait 0.2");
        Assert.Equal(2, Engine.Level);
    }

    [Fact]
    public void WithNoServerTheRankingShowsYouAreOfflineUntilDismissed()
    {
        PlayerPrefs.SetString("PlayerName", "bob");
        PlayerPrefs.SetFloat("PlayerBestScore", 42);
        Engine.LoadLevel(1);
        Do("wait 1.6", "click MASTER menuMASTER.ShowRank", "wait 0.95");
        Assert.True(Shown("ShareRankBtn"));
        WaitUntil(() => Shown("YouAreOffline"), 2);
        Assert.False(Shown("ShareRankBtn"));
        // A share that fails is not kept as shared.
        Do("click RankPanel RankedLoader.ShareRank");
        WaitUntil(() => !Shown("LoadingImg"), 2);
        Assert.Equal(0, PlayerPrefs.GetFloat("LastCommitedScore"));
        Do("click RankPanel RankedLoader.NoInternetAccessRemove", "wait 0.6");
        Assert.False(Shown("RankPanel"));
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void PanelsOpenAfterTheirDelaysEscapeGoesBackAndExitQuits()
    {
        Engine.LoadLevel(1);
        Do("wait 1.6", "click MASTER menuMASTER.ShowHowToPlay", "wait 0.4");
        Assert.False(Shown("TutorialPanel"));
        Do("wait 0.2");
        Assert.True(Shown("TutorialPanel"));
        Do("key Escape", "wait 0.6");
        Assert.False(Shown("TutorialPanel"));
        Assert.True(Shown("MainPanel"));
        Do("click MASTER menuMASTER.ShowAboutMe", "wait 1.1");
        Assert.True(Shown("AboutMePanel"));
        Do("click MASTER menuMASTER.ExitGame");
        Assert.True(Engine.QuitRequested);
    }
}
