/*
 * Plays a sound once delayTime seconds have passed since Update began, and again every delayTime
 * seconds when LoopPlay is set. AudioName.NONE keeps the timing but plays nothing.
 */
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;

public class DelayPlaySound : MonoBehaviour
{
    public float delayTime;
    public AudioName soundName;
    public bool LoopPlay;

    private float nowDelayTime;

    private bool playType;

    // Use this for initialization
    void Start()
    {
    }

    private void Update()
    {
        if (!playType)
        {
            nowDelayTime += Time.deltaTime;
            if (nowDelayTime >= delayTime)
            {
                if (!LoopPlay)
                {
                    playType = true;
                }

                // The reset makes a looping sound wait a full delayTime again; with delayTime 2 it
                // plays at about 2 s, 4 s and 6 s.
                nowDelayTime = 0;

                if (soundName != AudioName.NONE)
                {
                    AudioController.Instance.PlaySound(soundName.ToString());
                }
            }
        }
    }
}
