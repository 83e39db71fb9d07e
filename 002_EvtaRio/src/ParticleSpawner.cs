/*
 * Fires timed particle events: once BeginSpawn enables the component, Update adds frame time and
 * hands each setting whose OccurringTime has passed to OnParticleSpawnCallback, which does the
 * spawning. Each setting fires once per run. When Duration elapses and IsLoop is false, Reset
 * calls OnEndCallback, disables the component, clears both callbacks and refills the pending list,
 * so the callbacks must be set again before the next run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ParticleSpawner : MonoBehaviour
{
    public AudioClip audioClip;
    public byte OwnerID { get; private set; }
    public GameObject TargetGameObject { get; private set; }
    public Vector3 DefaultPos { get; private set; }
    [SerializeField]
    private float Duration = 0;
    public ParticleSetting[] Settings;    
    [HideInInspector]
    public bool IsLoop = false;

    public Action<ParticleSpawner, ParticleSetting> OnParticleSpawnCallback;    
    public Action OnEndCallback;

    private float ElapsedTime = 0;
	[HideInInspector]
	public float CastLifeTime = 0;
    /// <summary>
    /// Settings still waiting to fire; needRemoveList gathers those fired during a pass so
    /// checkedList is not changed while it is being iterated.
    /// </summary>
    private List<ParticleSetting> checkedList = new List<ParticleSetting>();
    private List<ParticleSetting> needRemoveList = new List<ParticleSetting>();

    // Use this for initialization
    void Awake()
    {
        // The component stays disabled until BeginSpawn, so time does not advance before a run
        // starts.
        enabled = false;
        for (int i = 0; i < Settings.Length; i++)
        {
            checkedList.Add(Settings[i]);
        }
    }

    public void SetOwnerID(byte pOwnerID)
    {
        OwnerID = pOwnerID;
    }

    public void SetTargetGameObject(GameObject pTargetGameObject)
    {
        TargetGameObject = pTargetGameObject;
    }

    public void SetDefaultTargetPos(Vector3 pDefaultPos)
    {
        DefaultPos = pDefaultPos;
    }

    public void SetDuration(float time) { Duration = time; }

    public void BeginSpawn()
    {        
        ElapsedTime = 0;
        enabled = true;
    }

    private void DoCheck()
    {
        needRemoveList.Clear();
        // Example: with settings at 0 and 0.5 seconds, the first fires on the first frame and the
        // second on the first frame where ElapsedTime reaches 0.5.
        for (int i = 0; i < checkedList.Count; i++)
        {
            var setting = checkedList[i];
            DoCheck(setting);
        }

        for (int i = 0; i < needRemoveList.Count; i++)
        {
            checkedList.Remove(needRemoveList[i]);
        }
    }

    private void DoCheck(ParticleSetting pSetting)
    {
        if (pSetting == null) { return; }
        if (ElapsedTime >= pSetting.OccurringTime)
        {
            SpawnParticle(pSetting);
            needRemoveList.Add(pSetting);
        }
    }

    private void SpawnParticle(ParticleSetting pSetting)
    {
        if (pSetting.Prefab == null)
        {
            // A setting without a prefab is still removed after the log, so it is not retried.
            Debug.LogError("Please assign particle prefab on " + gameObject.name);
            return;
        }

        if (OnParticleSpawnCallback != null)
        {
            OnParticleSpawnCallback(this, pSetting);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ElapsedTime += Time.deltaTime;
        DoCheck();

        if (!IsLoop && ElapsedTime >= Duration)
        {
            Reset();
        }
    }


    public void Reset()
    {
        if (OnEndCallback != null)
        {
            OnEndCallback();
        }
        enabled = false;
        ElapsedTime = 0;
        OnParticleSpawnCallback = null;
        OnEndCallback = null;

        checkedList.Clear();
        for (int i = 0; i < Settings.Length; i++)
        {
            checkedList.Add(Settings[i]);
        }
    }    
}
