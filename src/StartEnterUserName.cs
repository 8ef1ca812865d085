/*
 * Copies the touch-screen keyboard's text into the userNameText label once FocusControl has opened
 * the keyboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartEnterUserName : MonoBehaviour {
    private Text txt;
    private bool fieldFocused;
    private TouchScreenKeyboard touch;

    void Awake() {
        txt = GameObject.Find("userNameText").GetComponent<Text>();
    }
	// Use this for initialization
	void Start () {
    }

    void FixedUpdate() {
        fieldFocused = TouchScreenKeyboard.visible;

        if (touch != null)
        {
            // Texts of 9 or more characters show only their last 9; with 12 characters, characters
            // 4 through 12 remain.
            if (touch.text.Length < 9)
                txt.text = touch.text;
            else
                txt.text = touch.text.Substring(touch.text.Length - 9);
        }
    }

    void Update() {
    }

    public void FocusControl() {
        touch = TouchScreenKeyboard.Open("");
        txt.text = "";
    }

    public void AcceptUserName() {
    }

    public void PlayOffline() {
    }
}
