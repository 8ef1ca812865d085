/*
 * Fetches and submits leaderboard scores over HTTP for the menu. LoadRank requests the top list, a
 * coroutine waits for it, GetRankResult pulls names and times out of the text with regular
 * expressions, and BuildRankView draws them. ShareRank sends the stored best score unless it
 * equals the last committed one; on success it records that score and reloads the list. Failures
 * show the offline panel and hide the share button.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using GameObj;
using Assets.Script.Domain;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

public class RankedLoader : MonoBehaviour
{
    private menuMASTER masterOfMenu;
    private GameObject loading;
    private GameObject YouAreOffline;
    private GameObject AlreadyCommited;
    private GameObject ShareRankBtn;
    /// <summary>
    /// Holds the best score captured when a share starts; it is written as the last committed score
    /// once that request succeeds.
    /// </summary>
    private float currentCommitingScore;
    private BuildRankView rankView;
    // The score server's address, an inspector setting.
    public string ServerAddress = "http://scores.example";

    void Awake()
    {
        rankView = GameObject.Find("MASTER").GetComponent<BuildRankView>();

        YouAreOffline = GameObject.Find("YouAreOffline");
        loading = GameObject.Find("LoadingImg");
        masterOfMenu = GameObject.Find("MASTER").GetComponent<menuMASTER>();
        AlreadyCommited = GameObject.Find("AlreadyCommited");
        ShareRankBtn = GameObject.Find("ShareRankBtn");
    }

    // Use this for initialization
    void Start()
    {
        YouAreOffline.SetActive(false);
        loading.SetActive(false);
        AlreadyCommited.SetActive(false);
        // The share button is hidden here only when both the best score and the name are missing.
        if (PlayerPrefs.GetFloat(GameEnums.PlayerBestScore.ToString()) == 0 && PlayerPrefs.GetString(GameEnums.PlayerName.ToString()).Length == 0)
        {
            ShareRankBtn.SetActive(false);
        }
    }

    public void LoadRank(bool showloading = true)
    {
        if (showloading) SetLoading();
        try
        {
            var wwwInput = new WWW(ServerAddress + "/ScoreBoard/GetTopScoreBoard");
            StartCoroutine(GetRankResultWaitForRequest(wwwInput));
        }
        catch (Exception)
        {
            
        }
       
    }

    void GetRankResult(string result)
    {
        var rank = new List<GlobalScore>();

        // The lazy groups stop at the first closing quote for names and at the first closing brace
        // for times, so each time must be the last field of its object.
        var userRegex = "UserName\":\"(.+?)\"";
        var timeRegex = "SecondsOnRide\":(.+?)}";

        MatchCollection userMatch = Regex.Matches(result, userRegex);
        MatchCollection timeMatch = Regex.Matches(result, timeRegex);
        // Names and times are paired by index, so the reply must hold at least as many times as
        // names. E.g. UserName":"abc" yields abc, and SecondsOnRide":75} yields "75", which is
        // parsed with invariant culture to 75.
        for (int i = 0; i < userMatch.Count; i++)
        {
            var gs = new GlobalScore();
            var user = userMatch[i].ToString().Substring(userMatch[i].ToString().IndexOf(":\"") + 2).Replace("\"", string.Empty);
            var time = timeMatch[i].ToString().Substring(timeMatch[i].ToString().IndexOf("\":") + 2).Replace("}", string.Empty);
            gs.User = user;
            gs.Score = float.Parse(time, CultureInfo.InvariantCulture.NumberFormat);
            rank.Add(gs);
        }
        rankView.BindRank(rank);
    }
    public void ShareRank()
    {
        SetLoading();
        var nameStr = PlayerPrefs.GetString(GameEnums.PlayerName.ToString());
        var bestScore = currentCommitingScore = PlayerPrefs.GetFloat(GameEnums.PlayerBestScore.ToString());
        var secondsLast = PlayerPrefs.GetFloat(GameEnums.LastCommitedScore.ToString());
        // A best score equal to the last committed one was already sent, so no request is made.
        if (secondsLast == bestScore)
        {
            AlreadyCommited.SetActive(true);
            RemoveLoading();
        }
        else
        {
            var url = ServerAddress + "/ScoreBoard/SaveScore";
            // float.ToString follows the current culture, so a decimal comma is swapped for a
            // point. The text is then passed through Crypto and wrapped as a Token field.
            var userCredentials = "{  UserName: \"" + nameStr + "\", SecondsOnRide : \"" + bestScore.ToString().Replace(",", ".") + "\" }";
            userCredentials = new Crypto().Encrypt(userCredentials);
            userCredentials = "{ Token: \"" + userCredentials + "\"}";
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", "application/json");
            header.Add("Cookie", "Our session cookie");
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(userCredentials);
            try
            {
                var wwwInput = new WWW(url, inputBytes, header);
                StartCoroutine(ShareRankWaitForRequest(wwwInput));
            }
            catch (Exception)
            {
                
            }
        }
    }
    /// <summary>
    /// Waits up to 10 seconds, then once more in a fresh coroutine. Any error shows the offline
    /// panel, and a second timeout without an error binds nothing. RemoveLoading runs at the end of
    /// each pass, including a pass that hands off to a retry.
    /// </summary>
    IEnumerator GetRankResultWaitForRequest(WWW www, bool firstTime = true)
    {
        float elapsedTime = 0.0f;
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 10f)
            {
                break;
            }
            yield return null;
        }
        if (!www.isDone && firstTime)
        {
            StartCoroutine(GetRankResultWaitForRequest(www, false));
        }
        else
        {
            if (www.error != null && www.error.Length > 0)
            {
                NoInternetAccess();
            }
            else
            {
                if (www.isDone)
                {
                    GetRankResult(www.text);
                }
            }
        }
        RemoveLoading();
    }
    IEnumerator ShareRankWaitForRequest(WWW www, bool firstTime = true)
    {
        
        float elapsedTime = 0.0f;
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 10f)
            {
                break;
            }
            yield return null;
        }
        try
        {
            if (!www.isDone && firstTime)
            {
                StartCoroutine(ShareRankWaitForRequest(www, false));
            }
            else
            {
                // Only a finished request with no error counts as saved; anything else, including
                // a second timeout, shows the offline panel.
                if (www.isDone && (www.error == null || www.error.Length == 0))
                {
                    PlayerPrefs.SetFloat(GameEnums.LastCommitedScore.ToString(), currentCommitingScore);
                    // Requests the list again, showing the loading icon.
                    LoadRank();
                }
                else
                {
                    NoInternetAccess();
                }
            }
        }
        catch (Exception)
        {
            
        }
        RemoveLoading();
    }
    private void NoInternetAccess()
    {
        YouAreOffline.SetActive(true);
        ShareRankBtn.SetActive(false);
    }
    /// <summary>
    /// Dismisses the offline panel and returns the menu to its main state through ToIDLE.
    /// </summary>
    public void NoInternetAccessRemove()
    {
        YouAreOffline.SetActive(false);
        masterOfMenu.ToIDLE();
        
    }
    private void SetLoading()
    {
        loading.SetActive(true);
    }
    private void RemoveLoading()
    {
        loading.SetActive(false);
    }
    public void RemoveAlreadyCommited()
    {
        AlreadyCommited.SetActive(false);
    }
}
