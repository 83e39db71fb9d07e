/*
 * A tornado that grabs the monster, holds it on a joint, and deals repeated damage. Its trigger
 * callbacks freeze the shared monster's puppet and attach its head rigidbody to lockTarget. While
 * the monster stays inside, it takes one hit per damage cooldown. An animation event near the end
 * of the clip, or the object's destruction, releases the monster and restores talking and the
 * Alive state unless the monster is dead.
 */
using UnityEngine;
using UnityEngine.Events;
using RootMotion.Dynamics;
using Client.Models.RuntimeDataStructure;

public class Tornado : MonoBehaviour
{
    [SerializeField]
    private ConfigurableJoint lockTarget;
    [SerializeField]
    private EnterCollision EnterCollision;
    [SerializeField]
    private DamageEffect damageEffect;
    [SerializeField]
    private GameObject ParticlePrefab;

    Animator animator;

    /// <summary>
    /// HitType records that this tornado locked the monster; HurtType blocks new hits until the
    /// cooldown timer ends.
    /// </summary>
    bool HitType = false;
    bool HurtType = false;

    EvtaRio.Library.CountDownTimer timer;

    [SerializeField]
    private HitMonster.Game.AudioName tornadoAudio;
    /// <summary>
    /// Static, so while one tornado holds the monster no other tornado can lock it.
    /// </summary>
    static bool monsterLocked = false;
    /// <summary>
    /// Also static, so the end event is added to the first tornado's clip only once, not each time
    /// a tornado wakes.
    /// </summary>
    private static AnimationEvent evt = null; 
    // Use this for initialization
    void Awake()
    {
        EnterCollision.TriggerCallback = OnMonsterTrigger;
        EnterCollision.TriggerStayCallback = OnMonsterTriggerStay;

        animator = gameObject.GetComponentInChildren<Animator>();
        var clip = animator.runtimeAnimatorController.animationClips[0];

        if(evt == null){
            evt = new AnimationEvent();
            // The event fires at 90% of the clip length; for example, a 2 second clip calls
            // OnTornadoAnimationOver at 1.8 seconds.
            evt.time = clip.length * 0.9f;
            evt.functionName = "OnTornadoAnimationOver";

            clip.AddEvent(evt);
        }
    }

    void Start()
    {
        // PlayAudio
        if (tornadoAudio != HitMonster.Game.AudioName.NONE)
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(tornadoAudio.ToString());
        }
    }

    void OnMonsterTrigger(Collider other)
    {

        if (other.gameObject.layer == LayerMask.NameToLayer("MonsterLayer") && !HitType && !monsterLocked)
        {
            // A dead monster is not locked, and HitType stays false so the release code later does
            // nothing.
            if (HitMonster.Feature.GamePlayData.Instance.monsterController.puppetMaster.state == PuppetMaster.State.Dead)
            {
                return;
            }
            HitType = true;
            monsterLocked = true;

            HitMonster.Feature.GamePlayData.Instance.monsterController.puppetMaster.state = PuppetMaster.State.Frozen;
            lockTarget.connectedBody = HitMonster.Feature.GamePlayData.Instance.monsterController.puppetMasterHead.GetComponent<Rigidbody>();

            HitMonster.Feature.GamePlayData.Instance.MonsterTalkType = false;
        }
    }

    void OnMonsterTriggerStay(Collider other)
    {

        // The first stay contact hits at once; later ones wait until the timer clears HurtType
        // after GetDamageCD seconds.
        if(!HurtType){

            HurtType = true;

            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);

            // The timer removes itself from the TimerManager heartbeat when it finishes, then
            // drops the reference.
            timer = new EvtaRio.Library.CountDownTimer(damageEffect.GetDamageCD(), () => {
                HurtType = false;
                EvtaRio.Library.MonoBehaviorSingleton<EvtaRio.Library.TimerManager>.Instance.RemoveHeartbeat(timer);
                timer = null;
            });

            EvtaRio.Library.MonoBehaviorSingleton<EvtaRio.Library.TimerManager>.Instance.AddHeartbeat(timer);

        }
    }

    public void OnTornadoAnimationOver()
    {
        // Only the tornado that did the locking releases the joint and touches the monster's
        // state.
        if (!HitType)
        {
            return;
        }

        lockTarget.connectedBody = null;

        HitMonster.Feature.GamePlayData.Instance.MonsterTalkType = true;

        if (HitMonster.Feature.GamePlayData.Instance.monsterController.puppetMaster.state == PuppetMaster.State.Dead)
        {
            return;
        }

        HitMonster.Feature.GamePlayData.Instance.monsterController.puppetMaster.state = PuppetMaster.State.Alive;
    }

    void OnDestroy()
    {
        // Destroying the tornado runs the same release and then clears the shared lock flag.
        OnTornadoAnimationOver();
        monsterLocked = false;
    }
}
