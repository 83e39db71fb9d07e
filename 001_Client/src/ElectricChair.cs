/*
 * Holds the monster in the chair. When the trap catches it, or anything enters this trigger,
 * listeners get MONSTER_UNMOVABLE with the center anchor position. Awake hides the continuous
 * damage object and registers this chair on the chair UI, and a monster death hides the damage
 * again.
 */
using Client.Event;
using Client.UI;
using HitMonster.Game.Monster;
using EvtaRio.Library;
using RootMotion.Dynamics;
using UnityEngine;

public class ElectricChair : MonoBehaviour
{
    [SerializeField] private Transform CenterAnchor;

    [SerializeField] private Trap Trap;

    [SerializeField] public ContinuedDamageEffect Damage;

    private void Awake()
    {
        EventCenter.AddListener(GameEvent.MONSTER_DEAD, OnMonsterDead);
        Trap.CatchedMonsterCallback = OnCatchedMonster;

        Damage.gameObject.SetActive(false);

        // GetUI is cast with as, so a UI of another type gives null and the assignment below
        // throws.
        ChairUIController ChairUIController = UIManager.GetUI("ChairUIController") as ChairUIController;
        ChairUIController.electricChair = this;
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(GameEvent.MONSTER_DEAD, OnMonsterDead);

        // On removal the monster goes idle, its puppet is frozen and every muscle gets an upward
        // velocity change of 30.
        MonsterController.Instance.monsterAnimatorOverrideState.PlayIdle();
        MonsterController.Instance.puppetMaster.state = PuppetMaster.State.Frozen;
        foreach (Muscle muscle in MonsterController.Instance.puppetMaster.muscles)
        {
            muscle.joint.GetComponent<Rigidbody>().AddForce(Vector3.up * 30, ForceMode.VelocityChange);
        }
    }

    private void OnCatchedMonster(Collider pMonsterCollider)
    {
        EventCenter.Notify(GameEvent.MONSTER_UNMOVABLE, new Notification<Vector3>(CenterAnchor.position));
        Debug.Log("Monster is fixed on : " + CenterAnchor.position);
    }

    private void OnMonsterDead(EventData pData)
    {
        Damage.gameObject.SetActive(false);
    }


    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("collision~~~~~~~OnCollisionEnter");
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("collision~~~~~~~OnTriggerEnter");

        // Sent for any collider entering the trigger, not only the monster.
        EventCenter.Notify(GameEvent.MONSTER_UNMOVABLE, new Notification<Vector3>(CenterAnchor.position));
    }
}
