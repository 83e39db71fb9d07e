/*
 * Restarts every particle system under this object and turns the object off once its lifetime runs
 * out, optionally destroying this component afterwards. Play works out the lifetime, which is
 * either ForceLifeTime or the longest duration among non-looping systems, plus a 0.1-second
 * margin. Update counts that lifetime down, and Stop runs OnStopCallback and deactivates the
 * object.
 */
using UnityEngine;
using System;

namespace EvtaRio.Library
{
    public class ParticleSystemExtension : MonoBehaviour
    {
        public bool IsForceLifeTime;
        public float ForceLifeTime;
        private bool IsTimeUp = false;
        private float LifeTime;
        private bool IsLoop = false;
        private ParticleSystem[] ParticleSystems;
        private bool IsAutoDestroy = false;
        public Action OnStopCallback;

        void Awake()
        {
            ParticleSystems = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        }

        public void AutoDestroy()
        {
            IsAutoDestroy = true;
        }

        public void SetForceLifeTime(float forceLifeTime)
        {
            ForceLifeTime = forceLifeTime;
            IsForceLifeTime = true;
        }

        public void Play(Vector3 pos, bool autoDestroy = false)
        {
            transform.position = pos;
            Play(autoDestroy);
        }

        public void Play(bool autoDestroy = false)
        {
            // This overwrites any earlier AutoDestroy call, so AutoDestroy takes effect only when
            // called after Play.
            IsAutoDestroy = autoDestroy;
            IsLoop = false;
            gameObject.SetActive(true);
            if (IsForceLifeTime)
            {
                for (int i = 0; i < ParticleSystems.Length; i++)
                {
                    ParticleSystems[i].Stop();
                    ParticleSystems[i].Clear();
                    ParticleSystems[i].Play();
                }
                // A forced lifetime ignores looping, so even looping systems are stopped when it
                // ends; a ForceLifeTime of 3 gives 3.1 seconds.
                LifeTime = ForceLifeTime;
            }
            else
            {
                LifeTime = 0;
                for (int i = 0; i < ParticleSystems.Length; i++)
                {
                    if (!ParticleSystems[i].main.loop)
                    {
                        if (ParticleSystems[i].main.duration > LifeTime)
                        {
                            LifeTime = ParticleSystems[i].main.duration;
                        }
                    }
                    else
                    {
                        // Any looping system makes Update skip the countdown, so the effect runs
                        // until Stop is called.
                        IsLoop = true;
                    }
                    ParticleSystems[i].Stop();
                    ParticleSystems[i].Clear();
                    ParticleSystems[i].Play();
                }
            }
            IsTimeUp = false;
            LifeTime += 0.1f;
        }

        public void Stop()
        {
            if (OnStopCallback != null)
                OnStopCallback();
            gameObject.SetActive(false);
            if (IsAutoDestroy)
                GameObject.DestroyObject(this, 0.1f);
        }

        void Update()
        {
            if (IsTimeUp)
                return;
            if (IsLoop)
                return;
            // Uses scaled time, so the countdown pauses while Time.timeScale is 0.
            LifeTime -= Time.deltaTime;
            if (LifeTime <= 0)
            {
                IsTimeUp = true;
                Stop();
            }
        }
    }
}
