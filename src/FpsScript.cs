/*
 * Shows an averaged frame rate in the attached GUIText every updateInterval seconds, coloured red
 * below 10, yellow below 30 and green otherwise.
 */
using UnityEngine;

public class FpsScript : MonoBehaviour {
    public float updateInterval = 0.5F;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    void Start() {
        timeleft = updateInterval;
    }

    void Update() {
        timeleft -= Time.deltaTime;
        // Each frame adds its own rate; three frames of 0.02 s at timeScale 1 add 150, which
        // averages to 50 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0) {
            float fps = accum / frames;
            guiText.text = System.String.Format("{0:F2} FPS", fps);

            if (fps < 10)
                guiText.material.color = Color.red;
            else if (fps < 30)
                guiText.material.color = Color.yellow;
            else
                guiText.material.color = Color.green;
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
