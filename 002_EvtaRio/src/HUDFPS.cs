/*
 * Shows a running frame rate: it averages per-frame rates over updateInterval seconds, writes the
 * result with two decimals and colours it by speed. With no text assigned, the component logs and
 * disables itself at start.
 */
using UnityEngine;
using UnityEngine.UI;

//Attach this script as a Component of the FPS Display
public class HUDFPS : MonoBehaviour
{
    public UnityEngine.UI.Text uiText;             // UI Text displaying the FPS
    public float updateInterval = 0.5F;     // How often should the number update

    private float accum = 0;                // FPS accumulated over the interval
    private int frames = 0;                 // Frames drawn over the interval
    private float timeleft;                 // Left time for current interval

    void Start()
    {
        if (null == uiText)
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void Update()
    {
        // The interval uses scaled time, so a slowed timeScale stretches the update period.
        timeleft -= Time.deltaTime;
        // The rate is taken from the unscaled frame time, so a slowed or paused timeScale still
        // gives the real rate: a real 1/60 s frame counts as 60 even at timeScale 0.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            // This is the mean of per-frame rates: one frame at 60 and one at 30 give 45.
            float _fps = accum / frames;
            uiText.text = System.String.Format("{0:F2}", _fps);

            // Below 10 shows red, from 10 to below 30 yellow, and 30 or more green.
            if (_fps < 10)
                uiText.color = Color.red;
            else if (_fps < 30)
                uiText.color = Color.yellow;
            else
                uiText.color = Color.green;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
