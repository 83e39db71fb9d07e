/*
 * Pairs a particle prefab with the time in seconds after BeginSpawn at which it fires.
 */
using UnityEngine;

[System.Serializable]
public class ParticleSetting
{
    public float OccurringTime = 0;
    public GameObject Prefab = null;
}
