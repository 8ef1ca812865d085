/*
 * Sits on the input field object and opens the touch keyboard through StartEnterUserName when the
 * field is selected. It sets the Panel animator's Active flag while the keyboard is visible.
 * Update compares visibility with the previous frame, so the flag changes only when visibility
 * does.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserNameInputHelper : MonoBehaviour {
    public bool HasNetwork
    {
        get {return IA.HasInternet;}
    }

    private GameObject userNameText;   
    private GameObject inputCursor;   
    private Animator Panel;
    private Text txt;
    private Text debug;
    private InputField iptField;
    private string username = "";
    private bool prevVal;
    private StartEnterUserName uname;
    private InternetAccess IA;

    void Awake() {
        userNameText = GameObject.Find("userNameText");
        txt = userNameText.GetComponent<Text>();
        iptField = gameObject.GetComponent<InputField>();
        debug = GameObject.Find("debug").GetComponent<Text>();
        inputCursor = GameObject.Find("inputCursor");
        Panel = GameObject.Find("Panel").GetComponent<Animator>();
        uname = GameObject.Find("MASTER").GetComponent<StartEnterUserName>();
        IA = GameObject.Find("MASTER").GetComponent<InternetAccess>();
    }

    void Update() {
        if(TouchScreenKeyboard.visible && !prevVal) {
            Panel.SetBool("Active", true);
        }
        else if (!TouchScreenKeyboard.visible && prevVal) {
            Panel.SetBool("Active", false);
        }

        // The value is stored after the checks so the next frame compares against this frame's
        // state.
        prevVal = TouchScreenKeyboard.visible;
    }

    public void OnSelect() {
        uname.FocusControl();
    }

    public void OnUpdated() {
    }

    public void OnDeSelect() {
    }
}
