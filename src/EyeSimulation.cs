/*
 * Imitates blinking by fading the main camera to grey through its CameraFade component, then
 * fading back after the given duration. InAction blocks a new flash until the previous one has
 * reopened the eyes.
 */
using UnityEngine;

public class EyeSimulation : MonoBehaviour {
    public bool InAction;
    public bool IsZoomed;
    private CameraFade camFade;
    private Camera cam;
    public float normal;
    public float zoom = 20f;
    public float smooth = 5f;

    void Awake() {
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        camFade = cam.GetComponent<CameraFade>();
        normal = cam.fieldOfView;
        zoom = normal/3;
    }

    public void Flash(float duration) {
        // Calls made during a flash are ignored rather than queued.
        if (!InAction) {
            CloseEyes(duration);
            Invoke("OpenEyes", duration);
        }
    }

    private void CloseEyes(float t) {
        InAction = true;
        camFade.StartFade(Color.gray, t);
    }

    private void OpenEyes() {
        if (InAction) {
            InAction = false;
            camFade.StartFadeOut(0.5f);
        }
    }
}
