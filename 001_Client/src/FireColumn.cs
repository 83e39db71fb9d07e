/*
 * Hits the monster once when this trigger first touches the monster layer, then launches it. After
 * 0.5 s, if the monster is not dead, its puppet is frozen and its root Rigidbody gets an upward
 * velocity change of 70 along this object's up axis. One second later the puppet is set back to
 * Alive if it is still not dead. As in ElectricShock, it also plays the ElectricShock animation
 * state and clears MonsterTalkType, with the same dead check and single-hit flag.
 */
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;

public class FireColumn : MonoBehaviour
{
    [SerializeField]
    private EnterCollision EnterCollision;

    [SerializeField]
    private DamageEffect damageEffect;

    [SerializeField]
    private GameObject ParticlePrefab;

    [SerializeField]
    private HitMonster.Game.AudioName audioName;

    private bool HitType;
    private bool HurtType;

    private CountDownTimer timer;
    private Rigidbody Body;

    private void Awake()
    {
        EnterCollision.TriggerCallback = OnMonsterTrigger;
    }

    // Use this for initialization
    private void Start()
    {
        if (audioName != HitMonster.Game.AudioName.Null)
            AudioController.Instance.PlaySound(audioName.ToString());
    }

    private void OnMonsterTrigger(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("MonsterLayer") && !HitType)
        {
            if (Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state == RootMotion.Dynamics.PuppetMaster.State.Dead) return;

            HitType = true;

            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);
            Singleton<GamePlayData>.Instance.monsterController.animator.Play("ElectricShock");
            // Both stages share the timer field, and each callback unregisters and clears it
            // before going on, so timer is non-null only while a stage is waiting.
            timer = new CountDownTimer(0.5f, () => {
                TimerManager.Instance.RemoveHeartbeat(timer);
                timer = null;
                if (Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state != RootMotion.Dynamics.PuppetMaster.State.Dead)
                {
                    Body = Singleton<GamePlayData>.Instance.monsterController.puppetMasterRoot.GetComponent<Rigidbody>();
                    Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state = RootMotion.Dynamics.PuppetMaster.State.Frozen;
                    // VelocityChange ignores mass, so the root's velocity rises by 70 units per
                    // second along this object's up direction.
                    Body.AddForce(this.transform.up * 70, ForceMode.VelocityChange);
                    // The second stage reuses the field, so OnDestroy cancels whichever stage is
                    // still pending.
                    timer = new CountDownTimer(1, ()=> {
                        TimerManager.Instance.RemoveHeartbeat(timer);
                        timer = null;
                        if (Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state != RootMotion.Dynamics.PuppetMaster.State.Dead)
                        {
                            Body = Singleton<GamePlayData>.Instance.monsterController.puppetMasterRoot.GetComponent<Rigidbody>();
                            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state = RootMotion.Dynamics.PuppetMaster.State.Alive;
                        }
                    });
                    TimerManager.Instance.AddHeartbeat(timer);
                }
            });
            TimerManager.Instance.AddHeartbeat(timer);
            Singleton<GamePlayData>.Instance.MonsterTalkType = false;
        }
    }

    private void OnDestroy()
    {
        // A pending stage means the monster may still be frozen, so destroying this object
        // mid-sequence also puts the puppet back to Alive.
        if (timer != null)
        {
            TimerManager.Instance.RemoveHeartbeat(timer);
            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state = RootMotion.Dynamics.PuppetMaster.State.Alive;
        }
    }

    private void OnMonsterTriggerStay(Collider other)
    {
        if (damageEffect.GetDamageCD() < 0f) return;

        if (!HurtType)
        {
            HurtType = true;
            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);
        }
    }
}
