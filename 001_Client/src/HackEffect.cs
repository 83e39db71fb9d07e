/*
 * A DamageEffect that can also hit through an EnterTrigger. The collision path and the trigger
 * path both accept only MonsterLayer objects, switch their own component off and play HurtAudio.
 * With a positive DamageCD, each schedules a timer that switches its component back on and removes
 * itself from TimerManager; then HitUtility.Hit applies the damage. The two paths keep separate
 * timers, so each cools down on its own.
 */
using EvtaRio.Library;
using UnityEngine;
using HitMonster.Game;

public class HackEffect : DamageEffect
{
    public EnterTrigger enterTrigger;
    CountDownTimer timer;
    CountDownTimer triggerTimer;

    void Awake()
    {
        this.EnterCollision.EnterCallback = OnMonsterEnter;
        if (enterTrigger != null)
        {
            // The trigger path is optional; with no EnterTrigger, only collisions cause hits.
            this.enterTrigger.EnterCallback = OnMonsterInTrigger;
        }
    }

    private void OnMonsterInTrigger(Collider pCollider)
    {
        if (pCollider.gameObject.layer != LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        this.enterTrigger.enabled = false;

        if (this.HurtAudio != AudioName.None)
        {
            AudioController.Instance.PlaySound(this.HurtAudio.ToString());
        }

        if (this.weaponItemData.Sub.DamageCD > 0f)
        {
            triggerTimer = new CountDownTimer(this.weaponItemData.Sub.DamageCD, () =>
            {
                this.enterTrigger.enabled = true;
                MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(triggerTimer);
            });
            MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(triggerTimer);
        }


        // A trigger gives no contact point, so the monster collider's point closest to this object
        // is used as the hit position.
        HitUtility.Hit(pCollider.ClosestPoint(gameObject.transform.position), this.weaponItemData, pCollider.gameObject, ParticlePrefab,
        this.EffectInMonster, this.MonsterHitParticlePrefab);
    }

    private void OnMonsterEnter(Collision pCollision)
    {
        if (pCollision.gameObject.layer != LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        this.EnterCollision.enabled = false;

        if (this.HurtAudio != AudioName.None)
        {
            AudioController.Instance.PlaySound(this.HurtAudio.ToString());
        }

        if (this.weaponItemData.Sub.DamageCD > 0f)
        {
            timer = new CountDownTimer(this.weaponItemData.Sub.DamageCD, () =>
            {
                this.EnterCollision.enabled = true;
                MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(timer);
            });
            MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(timer);
        }

        // Unlike the base class, the contact point is used as it is and never dropped to the
        // floor. Only this collision path calls HurtCallback.
        HitUtility.Hit(pCollision.contacts[0].point, this.weaponItemData, pCollision.gameObject, ParticlePrefab,
        this.EffectInMonster, this.MonsterHitParticlePrefab);
        
        if (this.HurtCallback != null)
        {
            this.HurtCallback(pCollision);
        }
    }

    void OnDestroy()
    {
        // Both timers are removed in case the object is destroyed before they fire.
        MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(this.timer);
        MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(this.triggerTimer);
    }
}
