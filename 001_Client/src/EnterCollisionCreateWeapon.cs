/*
 * A DamageEffect that reacts to its first contact by pausing its EnterCollision and playing its
 * hurt sound and particles. It then spawns a second weapon prefab at the contact point with the
 * same damage data and destroys itself. Awake spawns the inherited effect visual if one is
 * configured and none exists yet, then routes EnterCollision's enter event to OnMonsterEnter.
 * HurtCallback, if another component set it, runs last with the same collision.
 */
using Client.Models.RuntimeDataStructure;
using EvtaRio.Library;
using UnityEngine;

public class EnterCollisionCreateWeapon : DamageEffect
{
    [SerializeField]
    [Tooltip("觸發的武器Prefab")]
    private GameObject createWeaponPrefab;

    private void Awake()
    {
        if (EffectPrefab != null && EffectObject == null)
            EffectObject = EvtaRio.Library.GameObjectSpawner.Spawn(EffectPrefab, gameObject.transform);

        this.EnterCollision.EnterCallback = OnMonsterEnter;
    }

    protected void OnMonsterEnter(Collision pCollision)
    {
        // With a positive damage cooldown the detector is re-enabled after that many seconds; with
        // zero or less it stays off.
        if (GetDamageCD() > 0)
        {
            this.EnterCollision.enabled = false;
            openEnterCollisionTime = new CountDownTimer(GetDamageCD(), () =>
            {
                this.EnterCollision.enabled = true;
            });
            TimerManager.Instance.AddHeartbeat(openEnterCollisionTime);
        }
        else
        {
            this.EnterCollision.enabled = false;
        }
        //遊戲音效
        if (HurtAudio != HitMonster.Game.AudioName.Null)
            AudioController.Instance.CreateAndPlaySound(HurtAudio.ToString());

        if (ParticlePrefab != null)
        {
            // EffectInMonster parents the particle to the monster so it follows it, and
            // EffectInFloor drops the contact point to y = 0.
            var particle = EvtaRio.Library.GameObjectSpawner.Spawn(ParticlePrefab, EffectInMonster ? Singleton<HitMonster.Feature.GamePlayData>.Instance.monsterController.gameObject.transform : null);
            particle.transform.position = EffectInFloor ? new Vector3(pCollision.contacts[0].point.x, 0, pCollision.contacts[0].point.z) : pCollision.contacts[0].point;

            var ps = particle.GetComponentInChildren<ParticleSystem>();
            ps.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            ps.gameObject.SetActive(true);
            ps.Play();
        }
        if (MonsterHitParticlePrefab != null)
        {
            var particle = EvtaRio.Library.GameObjectSpawner.Spawn(MonsterHitParticlePrefab, null);
            
            var ps = particle.GetComponentInChildren<ParticleSystem>();
            ps.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            ps.transform.position = new Vector3(pCollision.contacts[0].point.x, 0, pCollision.contacts[0].point.z);
            ps.gameObject.SetActive(true);
            ps.Play();
        }

        var createGame = EvtaRio.Library.GameObjectSpawner.Spawn(createWeaponPrefab, null);
        createGame.transform.position = pCollision.contacts[0].point;
        // The spawned weapon must carry a DamageEffect, and it receives this object's damage data
        // so its hits use the same values.
        createGame.GetComponent<DamageEffect>().SetDamage(weaponItemData);
        
        Destroy(gameObject);

        if (HurtCallback != null)
        {
            HurtCallback(pCollision);
        }
    }
}
