using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a full-screen overlay in and out. PlayerTask darkens the screen with it while the car is
/// snapped onto a point.
/// </summary>
public class Fader : MonoBehaviour {

    public static Fader Instance;

    //Get Reference For Overlay Image
    public Image overlay;

    void Awake()
    {
        Instance = this;
    }
    //Takes The Overlay To Opaque Over The Given Seconds
    public void FadeIn(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1, seconds));
    }
    //Takes The Overlay Back To Clear Over The Given Seconds
    public void FadeOut(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0, seconds));
    }
    /// <summary>
    /// Moves the alpha toward target at a steady rate on scaled time, so a fade halts while the
    /// game is frozen.
    /// </summary>
    IEnumerator Fade(float target, float seconds)
    {
        Color c = overlay.color;
        float start = c.a;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            c.a = start + (target - start) * t / seconds;
            overlay.color = c;
            yield return null;
        }
        c.a = target;
        overlay.color = c;
    }
}
