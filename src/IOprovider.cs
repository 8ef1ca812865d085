/*
 * Sends a user name to the score server for validation and reports the outcome to the
 * UserNameHelper found on the MASTER object. ValidateUserName posts a JSON body, then a coroutine
 * waits for the reply and calls FinishValidation with the response text and a success flag.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Script.Domain;
using System.Net;
using GameObj;

public class IOprovider : MonoBehaviour
{
    UserNameHelper userHelper;
    // The score server's address, an inspector setting.
    public string ServerAddress = "http://scores.example";
    // Use this for initialization
    void Awake()
    {
        userHelper = GameObject.Find("MASTER").GetComponent<UserNameHelper>();
    }
    void Start()
    {
    }

    public void ValidateUserName(string username)
    {
        var url = ServerAddress + "/ScoreBoard/ValidateUserName";
        var userCredentials = "{Name: \"" + username + "\"}";
        System.Collections.Generic.Dictionary<string, string> header = new System.Collections.Generic.Dictionary<string, string>();
        header.Add("Content-Type", "application/json");
        header.Add("Cookie", "Our session cookie");
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(userCredentials);
        try
        {
            // If building the request throws, the failure is reported at once and no wait starts.
            var wwwInput = new WWW(url, inputBytes, header);
            StartCoroutine(WaitForRequest(wwwInput));
        }
        catch (Exception)
        {
            userHelper.FinishValidation("failz", false);
        }

    }

    /// <summary>
    /// Polls once per frame for up to 10 seconds. On a first timeout it starts a fresh copy with
    /// firstTime false for one more 10-second wait, and a second timeout reports failure with
    /// whatever text is present.
    /// </summary>
    IEnumerator WaitForRequest(WWW www, bool firstTime = true)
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
                StartCoroutine(WaitForRequest(www, false));
            }
            else
            {
                if (!www.isDone && !firstTime)
                {
                    userHelper.FinishValidation(www.text, false);
                }
                else
                {
                    userHelper.FinishValidation(www.text, true);
                }
            }
        }
        catch (Exception)
        {
            userHelper.FinishValidation("fail", false);
        }
    }
}
