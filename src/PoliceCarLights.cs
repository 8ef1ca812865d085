/*
 * Blinks police lights: from Start, every 0.2 seconds it flips lights 0 and 2 and sets lights 1
 * and 3 opposite to them. Needs at least four objects tagged policelights.
 */
using UnityEngine;

public class PoliceCarLights : MonoBehaviour
{

    private GameObject[] lights;
    private bool isActive = true;

    void Awake()
    {
        lights = GameObject.FindGameObjectsWithTag("policelights");

    }
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("LightsSwitcher", 0, 0.2f);
    }

    private void LightsSwitcher()
    {
        lights[0].SetActive(!lights[0].active);
        lights[1].SetActive(!lights[0].active);
        lights[2].SetActive(!lights[2].active);
        lights[3].SetActive(!lights[2].active);
    }
}
