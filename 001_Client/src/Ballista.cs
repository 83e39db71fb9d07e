/*
 * Drives a ballista projectile. It plays an optional sound when it starts. On its first trigger
 * contact with a MonsterLayer collider, it applies one hit through HitUtility, using its
 * DamageEffect weapon data and particle prefab, and then clears MonsterTalkType.
 */
using UnityEngine;
using EvtaRio.Library;
using RootMotion.Dynamics;
using HitMonster.Feature;
using HitMonster.Game;

public class Ballista : MonoBehaviour
{

    [SerializeField] private EnterCollision EnterCollision;
    [SerializeField] private DamageEffect damageEffect;
    [SerializeField] private GameObject ParticlePrefab;
    [SerializeField] private AudioName audioName;

    private bool HitType = false;
    private bool HurtType = false;
    private CountDownTimer timer;
    private Rigidbody Body;
    // Use this for initialization
    void Awake()
    {
        // Set in Awake so trigger events from the EnterCollision child reach this component before
        // any physics contact.
        EnterCollision.TriggerCallback = OnMonsterTrigger;
    }
    void Start()
    {
        if (!audioName.Equals(AudioName.none))
        {
            AudioController.Instance.PlaySound(audioName.ToString());
        }
    }

    private void OnMonsterTrigger(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("MonsterLayer") && !HitType)
        {
            // A contact while the puppet is dead returns without setting HitType, so a later
            // contact can still hit.
            if (GamePlayData.Instance.monsterController.puppetMaster.state == PuppetMaster.State.Dead)
            {
                return;
            }
            HitType = true;
            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);
            GamePlayData.Instance.MonsterTalkType = false;
        }
    }
}
