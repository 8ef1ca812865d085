// Stand-in for the game's score server: a small HTTP server on 127.0.0.1 that keeps names and best scores in
// memory and answers the three calls the game makes under /ScoreBoard/. It reads the game's shapes from
// src/Objects.cs and the score token with the game's own Crypto.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Assets.Script.Domain;

public class ScoreServer
{
    readonly HttpListener listener = new HttpListener();
    readonly HashSet<string> names = new HashSet<string>();
    readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public ScoreServer(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>Argument: the port.</summary>
    public static void Main(string[] args)
    {
        new ScoreServer(int.Parse(args[0]));
        Console.WriteLine($"Score server stand-in on http://127.0.0.1:{args[0]}/ScoreBoard/");
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            var context = listener.GetContext();
            var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object reply = context.Request.Url.AbsolutePath switch
            {
                "/ScoreBoard/ValidateUserName" => Validate(Field(body, "Name")),
                "/ScoreBoard/GetTopScoreBoard" => Top(),
                "/ScoreBoard/SaveScore" => Save(Field(body, "Token")),
                _ => null
            };
            context.Response.StatusCode = reply == null ? 400 : 200;
            context.Response.ContentType = "application/json";
            var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    /// <summary>A quoted value of the game's loose JSON, such as {Name: "bob"}.</summary>
    static string Field(string text, string name) => Regex.Match(text, name + "\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;

    /// <summary>A name is valid when no one holds it yet; it is then held.</summary>
    UserNameCheckStatus Validate(string name) => names.Add(name)
        ? new UserNameCheckStatus { IsValid = true, MsgText = "" }
        : new UserNameCheckStatus { IsValid = false, MsgText = $"The name {name} is already taken" };

    /// <summary>The best 15, longest ride first.</summary>
    List<PlayerWithScore> Top() => best.OrderByDescending(p => p.Value).Take(15)
        .Select((p, i) => new PlayerWithScore { Id = i + 1, UserName = p.Key, SecondsOnRide = p.Value }).ToList();

    /// <summary>Keeps the player's best of the seconds in the token.</summary>
    object Save(string token)
    {
        var score = new Crypto().Decrypt(token);
        var name = Field(score, "UserName");
        if (name.Length == 0 || !double.TryParse(Field(score, "SecondsOnRide"), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            return null;
        best[name] = Math.Max((long)seconds, best.TryGetValue(name, out var old) ? old : 0);
        return true;
    }
}
