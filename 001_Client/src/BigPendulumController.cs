/*
 * Drives a large pendulum weapon and its hits on the monster. Start spawns the swing effects,
 * raises the weapon and winds it up. OnMoveToStartRotate and OnMoveToEndRotate then call each
 * other on completion, swinging it endlessly between z = +60 and -60. Partway through each swing
 * they play the move sound and switch effects. Hits arrive through the EnterCollision callback,
 * and a damage-CD timer blocks repeat hits.
 */
using System.Collections.Generic;
using DG.Tweening;
using HitMonster.Game;
using HitMonster.Game.Monster;
using EvtaRio.Library;
using UnityEngine;
using RootMotion.Dynamics;
using HitMonster.Feature;

public class BigPendulumController : MonoBehaviour
{
    [SerializeField] private GameObject weaponModelObject;
    [SerializeField] private EnterCollision EnterCollision;
    [SerializeField] private Collider Collision;
    [SerializeField] private DamageEffect damageEffect;

    /// <summary>
    /// Each rotateEffects prefab gets one spawned copy, and its child particle system is stored
    /// here in the same order. The swing code uses indexes 0 and 1, so at least two prefabs are
    /// needed.
    /// </summary>
    [SerializeField] private List<GameObject> rotateEffects;
    [SerializeField] private List<ParticleSystem> rotateEffectParticleSystems;

    [SerializeField] private AudioName MoveAudio;

    private CountDownTimer time;

    /// <summary>
    /// True from a hit until the damage-CD timer fires, blocking further hits in between.
    /// </summary>
    private bool HurtType;

    /// <summary>
    /// Seconds counted into the current swing; playType marks that this swing's sound and effect
    /// switch have already happened.
    /// </summary>
    private float delayTime;

    private bool playType;

    void Start()
    {
        rotateEffectParticleSystems = new List<ParticleSystem>();
        foreach (var rotateEffect in rotateEffects)
        {
            var go = GameObjectSpawner.Spawn(rotateEffect, weaponModelObject.transform.parent);
            // Spawned effects sit at world (0, 7.1, 0), the height the weapon rises to below.
            go.transform.position = new Vector3(0, 7.1f, 0);
            var ps = go.GetComponentInChildren<ParticleSystem>();
            ps.gameObject.SetActive(false);
            rotateEffectParticleSystems.Add(ps);
        }

        // Rises to y = 7.1 in 1 second, then takes a 1-second wind-up to z = -60 before the
        // endless swing.
        weaponModelObject.transform.DOMoveY(7.1f, 1).OnComplete(() =>
        {
            weaponModelObject.transform.DORotate(new Vector3(0, 0, -60), 1)
                .SetEase(Ease.InBack)
                .OnStart(() =>
                {
                })
                .OnComplete(OnMoveToStartRotate);
        });

        EnterCollision.TriggerCallback = OnMonsterTrigger;
    }


    private void Update()
    {
        // The collider acts as a trigger only while the player is dragging; otherwise it collides
        // physically.
        Collision.isTrigger = PlayerController.mouseType == PlayerController.MouseType.Drag;
    }

    private void OnMonsterTrigger(Collider other)
    {
        // Only the monster layer counts, and only while no cooldown runs. A dead puppet is ignored
        // without starting a cooldown.
        if (other.gameObject.layer == LayerMask.NameToLayer("MonsterLayer") && !HurtType)
        {
            if (Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state ==
                PuppetMaster.State.Dead)
            {
                return;
            }

            HurtType = true;

            if (damageEffect.GetHurtAudio() != AudioName.NONE)
            {
                AudioController.Instance.PlaySound(damageEffect.GetHurtAudio().ToString());
            }

            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(),
                other.gameObject, damageEffect.GetParticlePrefab());

            Singleton<GamePlayData>.Instance.MonsterTalkType = false;

            // The timer removes itself when it fires and re-enables hits, so the monster takes at
            // most one hit per damage CD.
            time = new CountDownTimer(damageEffect.GetDamageCD(), () =>
            {
                TimerManager.Instance.RemoveHeartbeat(time);
                HurtType = false;
            });
            TimerManager.Instance.AddHeartbeat(time);
        }
    }

    /// <summary>
    /// Swings to z = +60 in 1 second. About 0.6 s in, once per swing, it plays MoveAudio and
    /// switches to effect 1, then hands off to OnMoveToEndRotate on completion.
    /// </summary>
    private void OnMoveToStartRotate()
    {
        playType = false;
        delayTime = 0;
        weaponModelObject.transform.DORotate(new Vector3(0, 0, 60), 1)
            .SetEase(Ease.InBack)
            .OnUpdate(() =>
            {
                if (!playType)
                {
                    delayTime += Time.deltaTime;
                }

                // The count crosses 0.6 on the first frame at or past it. Resetting delayTime and
                // setting playType stop the counting for the rest of the swing.
                if (delayTime >= 0.6f)
                {
                    if (MoveAudio != AudioName.NONE)
                    {
                        AudioController.Instance.CreateAndPlaySound(MoveAudio.ToString());
                    }

                    if (rotateEffectParticleSystems != null)
                    {
                        rotateEffectParticleSystems[0].gameObject.SetActive(false);
                        rotateEffectParticleSystems[1].gameObject.SetActive(true);
                        rotateEffectParticleSystems[1].Play();
                    }

                    delayTime = 0;
                    playType = true;
                }
            })
            .OnComplete(OnMoveToEndRotate);
    }

    /// <summary>
    /// Mirror of OnMoveToStartRotate: swings back to z = -60 and at 0.6 s shows effect 0 instead of
    /// 1.
    /// </summary>
    private void OnMoveToEndRotate()
    {
        playType = false;
        delayTime = 0;
        weaponModelObject.transform.DORotate(new Vector3(0, 0, -60), 1)
            .SetEase(Ease.InBack)
            .OnUpdate(() =>
            {
                if (!playType)
                {
                    delayTime += Time.deltaTime;
                }

                if (delayTime >= 0.6f)
                {
                    if (MoveAudio != AudioName.NONE)
                    {
                        AudioController.Instance.CreateAndPlaySound(MoveAudio.ToString());
                    }

                    if (rotateEffectParticleSystems != null)
                    {
                        rotateEffectParticleSystems[1].gameObject.SetActive(false);
                        rotateEffectParticleSystems[0].gameObject.SetActive(true);
                        rotateEffectParticleSystems[0].Play();
                    }

                    playType = true;
                    delayTime = 0;
                }
            })
            .OnComplete(OnMoveToStartRotate);
    }

    private void OnDestroy()
    {
        // Removes any pending cooldown timer from TimerManager.
        TimerManager.Instance.RemoveHeartbeat(time);
        time = null;
    }
}
