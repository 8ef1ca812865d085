using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's own scenes with the example's commands, on a PlayerPrefs file of its own.</summary>
public abstract class Play : IDisposable
{
    /// <summary>Where no score server listens.</summary>
    protected static readonly string Offline = "http://127.0.0.1:" + FreePort();
    protected Host host = new Host(Offline);
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    string prefs;

    protected Play()
    {
        FreshPrefs();
        Input.ReleaseAll();
        Engine.QuitRequested = false;
        UnityEngine.Random.InitState(7);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>A new player: an empty PlayerPrefs file.</summary>
    protected void FreshPrefs()
    {
        if (prefs != null) File.Delete(prefs);
        PlayerPrefs.Path = prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    }

    protected void Do(params string[] commands)
    {
        foreach (var c in commands) host.Run(c);
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds of frames.</summary>
    protected void WaitUntil(Func<bool> condition, float seconds)
    {
        for (var t = 0f; t < seconds && !condition(); t += Engine.FrameSeconds) Do("wait 0.02");
        Assert.True(condition());
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
