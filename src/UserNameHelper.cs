/*
 * Runs the user-name screen. A name already stored in PlayerPrefs goes straight to a welcome
 * message, and level 1 loads after 3 s. Otherwise AcceptUserName checks the typed name locally
 * and, if it passes, asks IOprovider to check it remotely. FinishValidation stores the reply in
 * validateName, and Update, polling while LookingForRequest is set, either welcomes the player or
 * shows the error. Two seconds after Start, the offline notice appears if InternetAccess reports
 * no network.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class UserNameHelper : MonoBehaviour {
    private bool HasUserName;
    private bool LookingForRequest;
    private string validateName = "";
    private string lastSubmitedUserName = "";
    private Text userNameText;
    private Text welcometextText;
    private GameObject errorMessager;
    private GameObject errmsg;
    private GameObject welcomeImg;
    private GameObject welcomeText;
    private GameObject YouAreOffline; 
    private GameObject LoadingImg;
    private RewriteUserName error;
    private InternetAccess IA;
    private IOprovider provider;

    public bool HasNetwork
    {
        get { return IA.HasInternet; }
    }
    void Awake() {
        provider = GameObject.Find("MASTER").GetComponent<IOprovider>();
        welcomeImg = GameObject.Find("welcomeImg");
        welcomeText = GameObject.Find("welcomeText");
        welcometextText = welcomeText.GetComponent<Text>();
        userNameText = GameObject.Find("userNameText").GetComponent<Text>();
        errorMessager = GameObject.Find("ErrorMsg");
        errmsg = GameObject.Find("ErrorMessage");
        error = errorMessager.GetComponent<RewriteUserName>();
        YouAreOffline = GameObject.Find("YouAreOffline");
        LoadingImg = GameObject.Find("LoadingImg");
        IA = GameObject.Find("MASTER").GetComponent<InternetAccess>();
    }
	void Start () {
        Time.timeScale = 1;
        welcomeImg.SetActive(false);
        YouAreOffline.SetActive(false);
        LoadingImg.SetActive(false);
        Invoke("SetupInternetAccess", 2f);
        string user= PlayerPrefs.GetString(GameEnums.PlayerName.ToString());
        if (user.Length > 0) {
            HasUserName = true;
            welcomeBro(user);
        }
        else
            HasUserName = false;
	}
	
	void Update () {
        if (LookingForRequest) {
            if (validateName.Length > 0) {
                // FinishValidation sets "OK" only when the first JSON element reads true, and that
                // path has already saved the name to PlayerPrefs.
                if (validateName.ToLower() == "ok") {
                    welcomeBro(lastSubmitedUserName);
                }
                else {
                    userNameText.text = "";
                    ShowError(validateName);
                }
                LookingForRequest = false;
            }
        }
    }

    public void AcceptUserName() {
        string userName = userNameText.text;
        string s = validateUserName(userName);
        if ( !string.IsNullOrEmpty(s)) {
            userNameText.text = string.Empty;
            ShowError(s);
        }
        else {
        }
    }

    private void SetupInternetAccess() {
        if (!HasNetwork)
            YouAreOffline.SetActive(true);
    }

    public void GoNextStage() {
        Application.LoadLevel(1);
    }

    private void welcomeBro(String name) {
        Invoke("GoNextStage", 3f);
        welcomeImg.SetActive(true);
        welcomeText.SetActive(true);
        // The label's current text is used as the format pattern, so a {0} in it receives the
        // name.
        welcometextText.text = string.Format(welcometextText.text, name);
    }

    private void ShowError(string str) {
        errorMessager.SetActive(true);
        errmsg.SetActive(true);
        error.ShowError(str);
    }

    public string validateUserName(string userName) {
        LoadingImg.SetActive(true);
        lastSubmitedUserName = userName;
        // Length is checked before the pattern so that this case gets its own message; "ab" fails
        // here with length 2.
        if (userName.Length < 3 || userName.Length > 8) {
            LoadingImg.SetActive(false);
            return string.Format("User name \"{0}\" should be in range 3 to 8 symbols",userName);
        }

        // The pattern requires a letter or digit first and no two of the symbols . _ ( ) [ ] -
        // side by side. It allows 3 to 8 characters drawn from letters, digits and those symbols,
        // so "a..b" fails and "a.b_c" passes.
        var rx = @"^(?=[A-Za-z0-9])(?!.*[._()\[\]-]{2})[A-Za-z0-9._()\[\]-]{3,8}$";
        var v = Regex.Match(userName, rx, RegexOptions.IgnoreCase);
        if (!v.Success) {
            LoadingImg.SetActive(false);
            return "Invalid character's in username";
        }

        provider.ValidateUserName(userName);
        LookingForRequest = true;
        // This resets validateName so Update waits for a reply, and the empty string tells
        // AcceptUserName that no local error was found.
        return validateName = "";
    }

    public void FinishValidation(string json, bool success) {
        if (success) {
            LoadingImg.SetActive(false);
            // The reply is read as a list: element 0 is the success flag, and when it is not true,
            // element 1 becomes the error text.
            JSONObject jsonRoot = new JSONObject(json, -2, false, false);
            int i = 0;
            foreach (JSONObject j in jsonRoot.list) {
                if (i == 0) {
                    if (j.ToString().ToLower() == "true") {
                        validateName = "OK";
                        PlayerPrefs.SetString(GameEnums.PlayerName.ToString(), lastSubmitedUserName);
                        break;
                    }
                }
                else if (i == 1) {
                    validateName = j.ToString();
                }
                i++;
            }
        }
        else {
            LoadingImg.SetActive(false);
            // A failed request is treated as being offline; LookingForRequest stays set, so Update
            // keeps waiting.
            YouAreOffline.SetActive(true);
        }
    }

    private void SaveUserName(string str) {
        PlayerPrefs.SetString(GameEnums.PlayerName.ToString(), str);
    }
}
