/*
 * Drives the user-name error popup. It hides its own object on Start and writes a message into the
 * ErrorMessage text on request. On Hide it reopens the touch keyboard through StartEnterUserName
 * before hiding itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewriteUserName : MonoBehaviour {
    private RectTransform position;
    private StartEnterUserName userN;
    private GameObject ErrorMessage;

    void Awake() {
        userN = GameObject.Find("MASTER").GetComponent<StartEnterUserName>();
        position = gameObject.GetComponent<RectTransform>();
        ErrorMessage = GameObject.Find("ErrorMessage");
    }

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Hide() {
        userN.FocusControl();
        gameObject.SetActive(false);
    }

    public void ShowError(string error) {
        ErrorMessage.GetComponent<Text>().text = error;
    }
}
