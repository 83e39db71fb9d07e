/*
 * Base behaviour for weapon effects that hurt monsters on contact. Awake spawns the visual effect
 * and hooks OnMonsterEnter to the EnterCollision component. On contact with a MonsterLayer object
 * it switches that component off, schedules it back on after the weapon's DamageCD through
 * TimerManager, plays HurtAudio, applies the hit through HitUtility.Hit and then calls
 * HurtCallback. weaponItemData must be set, by SetDamage or in the inspector, before any hit or
 * getter runs.
 */
using System;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using Client.Models.RuntimeDataStructure;

public class DamageEffect : MonoBehaviour
{
    [SerializeField]
    protected bool EffectAutoRotation;

    [SerializeField]
    protected GameObject EffectPrefab;

    [SerializeField]
    protected EnterCollision EnterCollision;

    [SerializeField]
    protected GameObject ParticlePrefab;

    [SerializeField]
    protected GameObject MonsterHitParticlePrefab;

    [SerializeField] public bool EffectInFloor;

    [SerializeField]
    protected bool EffectInMonster;

    [SerializeField]
    public bool CreateInMonster;

    [SerializeField]
    protected AudioName HurtAudio;

    [SerializeField]
    protected WeaponItemData weaponItemData;

    [SerializeField]
    protected AudioName startAudio;

    public Action<Collision> HurtCallback;

    public GameObject EffectObject;

    protected CountDownTimer openEnterCollisionTime;

    void Awake()
    {
        // An EffectObject that is already assigned is kept; otherwise the prefab is spawned as a
        // child of this object.
        if (EffectPrefab != null && EffectObject == null)
        {
            this.EffectObject = GameObjectSpawner.Spawn(EffectPrefab, gameObject.transform);
        }

        this.EnterCollision.EnterCallback = OnMonsterEnter;
    }

    private void Start()
    {
        if (this.startAudio != AudioName.None)
        {
            AudioController.Instance.CreateAndPlaySound(this.startAudio.ToString());
        }
    }

    protected void OnMonsterEnter(Collision pCollision)
    {
        if (pCollision.gameObject.layer != LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        // With a positive cooldown, the component is switched back on after that many seconds.
        // With zero or less, it is never switched back on here.
        if (this.GetDamageCD() > 0f)
        {
            this.EnterCollision.enabled = false;
            this.openEnterCollisionTime = new CountDownTimer(this.GetDamageCD(), () =>
            {
                this.EnterCollision.enabled = true;
            });
            MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(this.openEnterCollisionTime);
        }
        else
        {
            this.EnterCollision.enabled = false;
        }

        // 音效
        if (this.HurtAudio != AudioName.None)
        {
            AudioController.Instance.CreateAndPlaySound(this.HurtAudio.ToString());
        }

        // With EffectInFloor, the first contact point is dropped to y = 0, so (2, 1.5, 3) becomes
        // (2, 0, 3).
        HitUtility.Hit(EffectInFloor?new Vector3(pCollision.contacts[0].point.x, 0, pCollision.contacts[0].point.z) : pCollision.contacts[0].point, weaponItemData, pCollision.gameObject, ParticlePrefab,
         EffectInMonster, MonsterHitParticlePrefab);
        
        if (this.HurtCallback != null)
        {
            this.HurtCallback(pCollision);
        }
    }

    public void AutoRotation()
    {
        if (EffectPrefab != null)
        {
            if (EffectAutoRotation)
            {
                // Only effects left of x = 0 are mirrored: EffectObject gets a half turn about Y
                // and its first child's z is negated, so EffectObject must have at least one
                // child.
                if (gameObject.transform.position.x < 0)
                {
                    EffectObject.transform.rotation = Quaternion.Euler(0,-180,0);
                    EffectObject.transform.GetChild(0).position = new Vector3(EffectObject.transform.GetChild(0).position.x, EffectObject.transform.GetChild(0).position.y, -EffectObject.transform.GetChild(0).position.z);
                }
            }
        }
    }

    public void SetDamage(WeaponItemData pWeaponItemData)
    {
        this.weaponItemData = pWeaponItemData;
    }

    public int GetDamage()
    {
        return this.weaponItemData.Sub.Atk;
    }

    public float GetDamageCD()
    {
        return this.weaponItemData.Sub.DamageCD;
    }

    public WeaponItemData GetWeaponItemData()
    {
        return this.weaponItemData;
    }

    public GameObject GetParticlePrefab()
    {
        return this.ParticlePrefab;
    }

    public AudioName GetHurtAudio()
    {
        return this.HurtAudio;
    }

    /// <summary>
    /// Removes the re-enable timer from TimerManager when the effect is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(this.openEnterCollisionTime);
        this.openEnterCollisionTime = null;
    }
}
