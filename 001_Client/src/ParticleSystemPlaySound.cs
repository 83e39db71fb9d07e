/*
 * Plays one sound a set time after Initialized is called, driven by Update. Until Initialized
 * runs, nothing plays.
 */
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;

public class ParticleSystemPlaySound : MonoBehaviour
{
    private float playTime;
    private AudioName audioName;
    private bool playType;
    private float NowPlayTime = 0f;

    public void Initialized(float pPlayTime, AudioName pAudioName)
    {
        this.playTime = pPlayTime;
        this.audioName = pAudioName;
        this.playType = true;
    }

    void Update()
    {
        // The check runs before deltaTime is added, and clearing playType makes the sound play
        // only once.
        if (this.playType)
        {
            if (this.NowPlayTime >= this.playTime)
            {
                this.playType = false;
                AudioController.Instance.PlaySound(audioName.ToString());
            }
            else
            {
                this.NowPlayTime += Time.deltaTime;
            }
        }
    }
}
