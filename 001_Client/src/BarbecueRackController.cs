/*
 * Binds the monster to a barbecue rack and lets the player spin it over a fire for timed damage.
 * Awake moves the entry trigger aside. The first Update that finds a monster controller freezes
 * its ragdoll, parents its animator to the rack's stick and slides the trigger back.
 * StartController reads the fire on/off state from the controller events, spins the target and
 * starts or stops the fire and a repeating damage timer. OnHitMonster deals damage and rearms the
 * timer. OnDestroy, also reached when the monster dies, undoes the lock and returns the body to
 * physics.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EvtaRio.Library;
using Client.UI;
using Client.Event;
using HitMonster.Feature;
using HitMonster.Game;

public class BarbecueRackController : MonoBehaviour
{
    /// <summary>
    /// Moved to x = -10 in Awake and tweened back to x = 0 once the monster is locked; only its
    /// world x changes.
    /// </summary>
    public EnterTrigger enterTrigger;
    //旋转目标
    public Transform rotationTarget;
    public ParticleSystem fireEffect;
    public DamageEffect damageEffect;

    private Rigidbody LockTarget;

    /// <summary>
    /// Set by the first Update that finds a monster controller, so the binding setup runs a single
    /// time.
    /// </summary>
    private bool lockType;

    private BarbecueRackControllerUI controllerUI;

    /// <summary>
    /// Pending damage tick while the fire is on; StartController and OnDestroy remove it from
    /// TimerManager and set it to null.
    /// </summary>
    private CountDownTimer countDownTimer;

    private void Awake()
    {
        //初始化时把门关上
        enterTrigger.gameObject.transform.position = new Vector3(-10f, enterTrigger.gameObject.transform.position.y,
            enterTrigger.gameObject.transform.position.z);
    }

    private void Start()
    {
        controllerUI = UIManager.GetUI("BarbecueRackControllerUI") as BarbecueRackControllerUI;
        UIManager.ShowUI(controllerUI);


        // Both the start and stop events go to StartController, which takes the on/off state from
        // the bool[] payload, not from which event fired.
        EventCenter.AddListener(GameEvent.WEAPON_CONTROLLER_STAET, StartController);
        EventCenter.AddListener(GameEvent.WEAPON_CONTROLLER_STOP, StartController);
        EventCenter.AddListener(GameEvent.MONSTER_DEAD, OnMonsterDead);
    }

    void OnDestroy()
    {
        if (countDownTimer != null)
        {
            TimerManager.Instance.RemoveHeartbeat(countDownTimer);
            countDownTimer = null;
        }

        // Undoes the lock done in Update: re-shows the first child hidden there, drops listeners
        // and the timer, tells listeners the monster is unlocked, then gives the body back to
        // physics.
        Singleton<GamePlayData>.Instance.monsterController.puppetMaster.gameObject.transform.GetChild(0).gameObject
            .SetActive(true);
        EventCenter.RemoveListener(GameEvent.WEAPON_CONTROLLER_STAET, StartController);
        EventCenter.RemoveListener(GameEvent.WEAPON_CONTROLLER_STOP, StartController);
        EventCenter.RemoveListener(GameEvent.MONSTER_DEAD, OnMonsterDead);
        EventCenter.Notify(GameEvent.MONSTER_ON_LOCK, new Notification<bool>(false));
        UIManager.HideUI("BarbecueRackControllerUI");

        Singleton<GamePlayData>.Instance.monsterController.puppetMaster.enabled = true;
        foreach (var muscle in Singleton<GamePlayData>.Instance.monsterController.puppetMaster.muscles)
        {
            muscle.joint.GetComponent<Rigidbody>().useGravity = true;
            muscle.joint.GetComponent<Rigidbody>().isKinematic = false;
        }

        // Weights go back to 1 once the muscles are dynamic again, mirroring the 0 set in Update.
        Singleton<GamePlayData>.Instance.monsterController.puppetMaster.mappingWeight = 1f;
        Singleton<GamePlayData>.Instance.monsterController.puppetMaster.pinWeight = 1f;
        Singleton<GamePlayData>.Instance.monsterController.puppetMaster.muscleWeight = 1f;

        Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.SetParent(
            Singleton<GamePlayData>.Instance.monsterController.transform, true);

        Singleton<GamePlayData>.Instance.monsterController.FixPostion();
    }

    void OnMonsterDead(EventData e)
    {
        // Destroying the rack runs OnDestroy, which releases the monster.
        Destroy(gameObject);
    }


    //开启关闭控制器操作类型
    private void StartController(EventData eventData)
    {
        // Expects a Notification<bool[]> with at least two values: [0] is fire on/off and [1]
        // picks the spin direction. Any other payload type leaves notification null and throws
        // below.
        var notification = eventData as Notification<bool[]>;

//        点击左右按钮时，烤叉绕y轴做自旋转
        rotationTarget.Rotate(0, (notification.Parameter[1] ? -4 : 4), 0);

        // Fire that is already playing is left alone. Turning fire off stops it and cancels any
        // pending hit.
        if (notification.Parameter[0] && !fireEffect.isPlaying)
        {
            fireEffect.Play();
        }
        else if (!notification.Parameter[0])
        {
            fireEffect.Stop();
            TimerManager.Instance.RemoveHeartbeat(countDownTimer);
            countDownTimer = null;
        }

        // A timer is created only if none is pending, so repeated fire-on events don't stack hits.
        // The first hit lands one damage CD after the fire starts.
        if (notification.Parameter[0] && countDownTimer == null)
        {
            countDownTimer = new CountDownTimer(damageEffect.GetDamageCD(), OnHitMonster);
            TimerManager.Instance.AddHeartbeat(countDownTimer);
        }
    }

    //火开启计时器，CD时间到产生伤害。持续点击“向右”可以造成持续伤害
    private void OnHitMonster()
    {
        if (damageEffect.GetHurtAudio() != AudioName.NONE)
        {
            AudioController.Instance.CreateAndPlaySound(damageEffect.GetHurtAudio().ToString());
        }

        
        HitUtility.Hit(rotationTarget.position, damageEffect.GetWeaponItemData(),
            Singleton<GamePlayData>.Instance.monsterController.gameObject, damageEffect.GetParticlePrefab(), false);
        // The finished timer is swapped for a fresh one, so hits repeat every damage CD until a
        // fire-off event clears countDownTimer.
        TimerManager.Instance.RemoveHeartbeat(countDownTimer);
        countDownTimer = null;
        countDownTimer = new CountDownTimer(damageEffect.GetDamageCD(), OnHitMonster);
        TimerManager.Instance.AddHeartbeat(countDownTimer);
    }

    private void Update()
    {
        // Runs on the first frame a monster controller exists. It makes every muscle kinematic
        // without gravity, disables the puppet and zeroes its weights, then hangs the animator
        // under the child named stick and plays Bundle.
        if (Singleton<GamePlayData>.Instance.monsterController != null && !lockType)
        {
            lockType = true;
            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.state =
                RootMotion.Dynamics.PuppetMaster.State.Alive;
            EventCenter.Notify(GameEvent.MONSTER_ON_LOCK, new Notification<bool>(true));
            foreach (var muscle in Singleton<GamePlayData>.Instance.monsterController.puppetMaster.muscles)
            {
                muscle.joint.GetComponent<Rigidbody>().useGravity = false;
                muscle.joint.GetComponent<Rigidbody>().isKinematic = true;
            }

            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.enabled = false;

            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.mappingWeight = 0;
            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.pinWeight = 0;
            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.muscleWeight = 0;
            Singleton<GamePlayData>.Instance.monsterController.puppetMaster.gameObject.transform.GetChild(0)
                .gameObject.SetActive(false);
            Singleton<GamePlayData>.Instance.monsterController.animator.Play("Bundle");
            Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.SetParent(
                gameObject.transform.Find("stick"), true);
            Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.localEulerAngles =
                new Vector3(-180, 90, 0);
            Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.localPosition = new Vector3(0f, 1, 0);
            Singleton<GamePlayData>.Instance.monsterController.animator.enabled = true;

            // The entry trigger slides from x = -10 back to x = 0 over 1.5 seconds once the
            // monster is bound.
            enterTrigger.gameObject.transform.DOMoveX(0, 1.5f);
        }

        if (Singleton<GamePlayData>.Instance.monsterController != null)
        {
            // Each frame the animator is pinned at local (0.4, 1, 0) on the stick and Bundle is
            // replayed, so on the lock frame the (0, 1, 0) set above is replaced straight away.
            if (Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.localPosition !=
                new Vector3(0.4f, 1f, 0f))
            {
                Singleton<GamePlayData>.Instance.monsterController.animator.gameObject.transform.localPosition =
                    new Vector3(0.4f, 1f, 0f);
            }

            Singleton<GamePlayData>.Instance.monsterController.animator.enabled = true;
            Singleton<GamePlayData>.Instance.monsterController.animator.Play("Bundle");
        }
    }
}
