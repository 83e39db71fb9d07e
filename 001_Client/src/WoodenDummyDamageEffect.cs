/*
 * A DamageEffect whose left and right collision detectors both feed OnMonsterEnter. A contact on
 * the monster layer pauses both detectors for the damage cooldown, or for good when the cooldown
 * is zero or less. It then plays the hurt sound, applies a hit through HitUtility at the contact
 * point, and calls HurtCallback if one is set. OnDestroy cancels the reopen timer.
 */
using EvtaRio.Library;
using UnityEngine;

public class WoodenDummyDamageEffect : DamageEffect
{
    [SerializeField]
    protected EnterCollision EnterCollisionR;
    [SerializeField]
    protected EnterCollision EnterCollisionL;

    private void Awake()
    {
        EnterCollisionR.EnterCallback = OnMonsterEnter;
        EnterCollisionL.EnterCallback = OnMonsterEnter;
    }

    void OnMonsterEnter(Collision pCollision)
    {
        if (pCollision.gameObject.layer != LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        if (GetDamageCD() > 0)
        {
            EnterCollisionR.enabled = false;
            EnterCollisionL.enabled = false;
            openEnterCollisionTime = new CountDownTimer(GetDamageCD(), () => {
                EnterCollisionR.enabled = true;
                EnterCollisionL.enabled = true;
            });
            TimerManager.Instance.AddHeartbeat(openEnterCollisionTime);
        }
        else {
            EnterCollisionR.enabled = false;
            EnterCollisionL.enabled = false;
        }

        //遊戲音效
        if (HurtAudio != HitMonster.Game.AudioName.Null)
            AudioController.Instance.PlaySound(HurtAudio.ToString());

        // EffectInFloor moves the hit point down to y = 0, while EffectInMonster and the
        // monster-hit particle go straight to HitUtility.
        HitUtility.Hit(
            EffectInFloor ? new Vector3(pCollision.contacts[0].point.x, 0, pCollision.contacts[0].point.z) : pCollision.contacts[0].point,
            weaponItemData,
            pCollision.gameObject,
            ParticlePrefab,
            EffectInMonster,
            MonsterHitParticlePrefab
        );

        if (HurtCallback != null)
        {
            HurtCallback(pCollision);
        }
    }

    private void OnDestroy()
    {
        TimerManager.Instance.RemoveHeartbeat(openEnterCollisionTime);
        openEnterCollisionTime = null;
    }
}
