/*
 * Holds a network flag, set to true on Start.
 */
using UnityEngine;

public class InternetAccess : MonoBehaviour {
    public bool HasInternet = true;

    void Start() {
        HasInternet = true;
    }
}
