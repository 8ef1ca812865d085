/*
 * Plays level 2, the round, from the intro through the tap that starts it to driving, steering,
 * danger strips, crashes, pauses and the end screen. The constructor loads the level and keeps the
 * truck's transform, and Tap waits 0.1 s, sends "touch 100" and releases one frame later. Heading
 * reads the truck's rotated up axis, whose x sign shows which way it has turned. Timing asserts
 * are in game seconds, so they pin down the delays the scripts use.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
    readonly Transform truck;
    MASTER Master => Get<MASTER>("MASTER");
    static Vector3 Heading(Transform t) => t.rotation * Vector3.up;

    public RoundTests()
    {
        Engine.LoadLevel(2);
        truck = Find("kamaz").transform;
    }

    void Tap() => Do("wait 0.1", "touch 100", "wait 0.02", "release");

    /// <summary>
    /// Counts how many of Start1 to Start5 are shown, the stars on the end screen.
    /// </summary>
    int StarsShown() => Enumerable.Range(1, 5).Count(i => Shown("Start" + i));

    [Fact]
    public void BeforeTheTapTheIntroCameraTutorialFpsAndBannerShow()
    {
        Do("wait 0.6");
        var intro = Find("StartUpCamera").transform;
        // Both vectors have unit length, so a difference under 0.01 means the intro camera looks
        // straight at the truck.
        Assert.True((intro.rotation * Vector3.forward - (truck.position - intro.position).normalized).magnitude < 0.01f);
        Assert.True(Shown("ArrowLeft") && !Shown("ArrowRight"));
        Assert.True(Get<Animator>("SteeringWheel").GetBool("TurnLeft"));
        Do("click MASTER TutorialArrowsShow.ShowRight");
        Assert.True(Shown("RightFinger") && !Shown("LeftFinger"));
        Assert.True(Get<Animator>("SteeringWheel").GetBool("TurnRight"));
        var fps = Get<GUIText>("FPS");
        // 50.00 is one frame every 0.02 seconds.
        Assert.Equal("50.00 FPS", fps.text);
        Assert.Equal(Color.green, fps.material.color);
        // The banner request is only logged; the base class captures console output in log.
        Assert.Contains("banner for YOUR_AD_UNIT_ID requested at the Bottom", log.ToString());
    }

    [Fact]
    public void TheTapStartsTheRoundAndHandsOverToTheMainCamera()
    {
        Tap();
        Assert.False(Shown("StartPanel"));
        Assert.True(Shown("StartGameDriveAudio"));
        Assert.True(Master.gameAlive);
        Assert.True(Master.GameStartedAt > 0);
        Do("wait 1.1");
        // By 1.1 s after the tap the steering wheel's Animator has been removed, while input stays
        // ignored until about 2.1 s.
        Assert.Null(Get<Animator>("SteeringWheel"));
        Assert.False(Master.CaptureInputs);
        Do("wait 1");
        Assert.True(Master.CaptureInputs);
        Assert.False(Shown("StartUpCamera"));
        var fade = Get<CameraFade>("Main Camera");
        Assert.True(fade.overlay.a > 0.9f);
        Do("wait 2");
        Assert.Equal(0, fade.overlay.a, 3);
    }

    [Fact]
    public void TheTruckDrivesTheStreetsLoopAndSodaBusAndLightsCome()
    {
        Tap();
        var car = Get<CarScript>("kamaz");
        Assert.InRange(car.floatSpeed, car.speed, 29.9f);
        var lights = Find("police_car1").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        // Samples a light's active flag over 25 frames of 0.02 s; two distinct values mean it
        // blinked on and off within half a second.
        var seen = Enumerable.Range(0, 25).Select(_ => { Do("wait 0.02"); return lights[0].activeSelf; }).Distinct().Count();
        Assert.Equal(2, seen);
        Do("wait 0.5");
        Assert.True(car.floatSpeed <= car.speed);
        var bus = Find("KendoBus(Clone)").transform;
        var busZ = bus.position.z;
        Assert.True(busZ > truck.position.z + 50);
        Do("wait 3.1");
        Assert.Equal(100, Find("Street1").transform.position.z);
        Assert.Equal(2, Get<CarRotationHelper>("kamaz").mapCheckpointsPassed);
        Assert.True(bus.position.z > busZ);
        Do("wait 1");
        Assert.True(Find("SodaBark(Clone)").transform.position.z > truck.position.z + 30);
        Do("wait 6");
        // The bus has been destroyed by now, so the object tests false.
        Assert.False(bus.gameObject);
    }

    [Fact]
    public void SteeringTurnsWheelAndTruckTheWheelEasesBackAndASodaCutsTheDrift()
    {
        Tap();
        Do("wait 2.1");
        var wheel = Find("SteeringWheel").transform;
        var helper = Get<CarRotationHelper>("kamaz");
        Do("touch 100", "wait 0.2", "release");
        // "touch 100" turns the truck towards negative x and the wheel to positive z; the wheel is
        // back near zero 0.7 s after release.
        Assert.True(Heading(truck).x < -0.1f);
        Assert.True(wheel.rotation.z > 0.04f);
        Do("wait 0.7");
        Assert.InRange(wheel.rotation.z, -0.01f, 0.01f);
        Do("mouse 1", "wait 0.4", "release");
        Assert.True(Heading(truck).x > 0.1f);
        var drifting = truck.rotation;
        Do("wait 0.2");
        Assert.NotEqual(drifting, truck.rotation);

        Do("click MASTER RandomActivator.CreateSodaOnRoad");
        // Placing the soda 5 units ahead lets the truck reach it within the next 0.3 s.
        Find("SodaBark(Clone)").transform.position = truck.position + new Vector3(0, 0, 5);
        var drift = helper.mapCheckpointsPassed;
        Do("wait 0.3");
        // The pickup scales mapCheckpointsPassed by 0.3 and swaps the soda for a PickedCoke.
        Assert.Equal(drift * 0.3f, helper.mapCheckpointsPassed);
        Assert.False(Shown("SodaBark(Clone)"));
        Assert.True(Shown("PickedCoke(Clone)"));
    }

    [Fact]
    public void WhileTheRoundIsAliveTheEyesCloseToGreyAndOpenAgain()
    {
        Tap();
        Do("wait 5.8");
        var fade = Get<CameraFade>("Main Camera");
        // About 5.9 s after the tap the overlay is nearly opaque and greyish, with r above 0.4,
        // and it is clear again 0.8 s later.
        Assert.True(fade.overlay.a > 0.8f && fade.overlay.r > 0.4f);
        Do("wait 0.8");
        Assert.Equal(0, fade.overlay.a, 3);
    }

    [Fact]
    public void InsideADangerZoneTimeSlowsAndLeavingItRestoresIt()
    {
        Tap();
        Do("wait 2.1", "mouse 0", "wait 0.3", "release");
        WaitUntil(() => Time.timeScale < 1, 3);
        Do("wait 0.02");
        // Inside the strip time runs at 0.3 and the panel is tinted red at alpha 0.3; steering
        // back with mouse 1 restores a scale of 1.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Shown("Psycho"));
        Assert.Equal(new Color(1, 0, 0, 0.3f), Get<Image>("Panel").color);
        Do("mouse 1");
        WaitUntil(() => Time.timeScale == 1, 5);
        Do("release", "wait 0.02");
        Assert.False(Shown("Psycho"));
        Assert.Equal(0, Get<Image>("Panel").color.a);
        Assert.True(Master.gameAlive);
    }

    [Fact]
    public void ACrashEndsTheRoundCountsTheTimeAndSavesTheBest()
    {
        Tap();
        Do("wait 2.1", "mouse 0");
        // Holding mouse 0 from 2.1 s keeps steering until the truck crashes, within 5 s.
        WaitUntil(() => !Master.gameAlive, 5);
        Do("release", "wait 0.02");
        Assert.True(Shown("EndGameKaboom") && Shown("PartialKaboom") && Shown("EndScenePanel"));
        Assert.False(Shown("SteeringWheel") || Shown("Panel"));
        Assert.Null(Get<AudioSource>("kamaz"));
        var camera = Get<CameraFollow>("Main Camera");
        Do("wait 2");
        Assert.True(camera.distanceBehind >= 20);
        // The end time is minutes, seconds and hundredths, so this pattern means a ride under ten
        // seconds.
        Assert.Matches(new Regex(@"^0:0\d:\d\d$"), Get<Text>("EndGameScoreTime").text);
        Assert.True(Master.currentScore >= Master.endGameScore);
        Assert.Equal(Master.endGameScore, PlayerPrefs.GetFloat("PlayerBestScore"));
        // The crash came through a danger strip, so the end screen runs in slow motion.
        WaitUntil(() => StarsShown() == 5, 3);
    }

    [Theory]
    [InlineData(1f, 5)]
    [InlineData(4f, 3)]
    public void StarsMeasureTheRideAgainstThePreviousBestWhichIsKeptUnlessBeaten(float best, int stars)
    {
        PlayerPrefs.SetFloat("PlayerBestScore", best);
        Engine.LoadLevel(2);
        Tap();
        Do("wait 2", "click MASTER MASTER.EndGame", "wait 2.2");
        Assert.Equal(stars, StarsShown());
        // The ride lasts 2 s: a best of 1 is beaten and replaced and gives 5 stars, while a best
        // of 4 is kept and gives 3.
        Assert.Equal(System.Math.Max(best, Master.endGameScore), PlayerPrefs.GetFloat("PlayerBestScore"));
    }

    [Fact]
    public void EscapePausesAndContinueResumes()
    {
        Tap();
        Do("wait 0.5", "key Escape", "wait 0.02");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        var z = truck.position.z;
        Do("wait 0.5");
        Assert.Equal(z, truck.position.z);
        Do("click MASTER MASTER.ContinueGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
    }

    [Fact]
    public void AfterTheCrashRestartReplaysAndTheMenuShowsTheNewBest()
    {
        Tap();
        Do("wait 1.3", "click MASTER MASTER.EndGame", "wait 1", "click MASTER MASTER.RestartGame", "wait 0.02");
        Assert.Equal(2, Engine.Level);
        Assert.True(Shown("StartPanel"));
        Do("click MASTER MASTER.GoToMenu", "wait 1.6");
        Assert.Equal(1, Engine.Level);
        // The 1.3 s between the tap and EndGame is saved as the best and shown as 0:01:30.
        Assert.Equal("0:01:30", Get<Text>("BestScoreTb").text);
    }
}
