// Stand-in for the outside CameraFade script: keeps the overlay colour of the camera it sits on and moves it,
// frame by frame, to a target colour over the given seconds. Nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public Color overlay = new Color(0, 0, 0, 0);
    Color from, to;
    float duration, elapsed;

    public void SetScreenOverlayColor(Color color)
    {
        overlay = color;
        duration = 0;
    }

    public void StartFade(Color target, float seconds)
    {
        from = overlay;
        to = target;
        duration = seconds;
        elapsed = 0;
    }

    /// <summary>Fades the overlay's alpha to 0.</summary>
    public void StartFadeOut(float seconds)
    {
        StartFade(new Color(overlay.r, overlay.g, overlay.b, 0), seconds);
    }

    void Update()
    {
        if (duration <= 0) return;
        elapsed += Time.deltaTime;
        overlay = Color.Lerp(from, to, elapsed / duration);
        if (elapsed >= duration) duration = 0;
    }
}
