/*
 * State that loads the Map scene through SceneLoader on entry; it has no per-frame work and no
 * exit step.
 */
using UnityEngine;
using EvtaRio.Library;
using JALVEDOR.Library;
using HitMonster.Feature;

namespace Client.Feature
{
    public class WorldMapState : FeatureBaseState
    {
        public WorldMapState(ProcessManager pProcessManager) : base(pProcessManager)
        {
        }

        public override void OnEnter()
        {
            SceneLoader.Instance.LoadScene("Map");
        }
    }
}
