/*
 * Deals repeated hits to whatever stays inside its trigger, at most one per DamageEffect cooldown.
 * Start subscribes to EnterCollision's trigger-stay event and plays the optional sound. Each hit
 * sets HurtType and starts a timer that clears it once the cooldown ends.
 */
using Client.Models.RuntimeDataStructure;
using EvtaRio.Library;
using UnityEngine;

public class PoisonGasEffect : MonoBehaviour
{
    [SerializeField]
    private DamageEffect damageEffect;

    [SerializeField]
    private EnterCollision EnterCollision;

    [SerializeField]
    private GameObject ParticlePrefab;

    //遊戲音效
    [SerializeField]
    protected HitMonster.Game.AudioName HurtAudio;

    private bool HurtType;
    private CountDownTimer timer;

    private void Start()
    {
        EnterCollision.TriggerStayCallback = OnMonsterTriggerStay;
        if (HurtAudio != HitMonster.Game.AudioName.Null)
            AudioController.Instance.PlaySound(HurtAudio.ToString());
    }

    private void OnMonsterTriggerStay(Collider other)
    {
        // HurtType is shared by all colliders, so two bodies inside the gas share one cooldown.
        if (!HurtType)
        {
            HurtType = true;
            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);
            timer = new CountDownTimer(damageEffect.GetDamageCD(), () =>
            {
                HurtType = false;
                TimerManager.Instance.RemoveHeartbeat(timer);
            });

            TimerManager.Instance.AddHeartbeat(timer);
        }
    }

    private void OnDestroy()
    {
        TimerManager.Instance.RemoveHeartbeat(timer);
        timer = null;
    }
}
