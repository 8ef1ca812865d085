/*
 * Blinks two light objects on independent timers. Each starts hidden and first appears after 0.3 s
 * or 0.5 s. After that it stays on for 0.3 s and off for 0.1 s, rescheduling itself through Invoke
 * each time.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {
    private GameObject policeLights1, policeLights2;

    void Awake() {
        policeLights1 = GameObject.Find("policeLights1");
        policeLights2 = GameObject.Find("policeLights2");
    }
    // Use this for initialization
    void Start () {
        policeLights1.SetActive(false);
        policeLights2.SetActive(false);
       
        Invoke("Blink1", 0.3f);
        Invoke("Blink2", 0.5f);
	}

    void Blink1() {
        if (policeLights1.active)
        {
            policeLights1.SetActive(false);
            Invoke("Blink1", 0.1f);
        }
        else
        {
            policeLights1.SetActive(true);
            Invoke("Blink1", 0.3f);
        }
    }

    void Blink2() {
        if (policeLights2.active)
        {
            policeLights2.SetActive(false);
            Invoke("Blink2", 0.1f);
        }
        else
        {
            policeLights2.SetActive(true);
            Invoke("Blink2", 0.3f);
        }
    }
}
