/*
 * A Unity component that only holds monster animation data set in the inspector: idle clips to
 * cycle, the switch interval, and hit animations per body part. Its Start and Update do nothing,
 * so other code reads these fields.
 */
namespace Client.Models
{
    using HitMonster.Game.Monster;
    using System.Collections.Generic;
    using UnityEngine;

    public class CreateMonsterComponent : MonoBehaviour
    {
        [Header("怪物待機動畫切換設定")]

        public List<AnimationClip> IdleList;

        [Header("切換待機動畫時間")]
        public float IdleChangeTime;

        [Header("部位受擊播放動畫設定")]
        public List<MonsterAnimatorOverrideState.MonsterHitPlayAnimationData> monsterHitPlayAnimationList;

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
