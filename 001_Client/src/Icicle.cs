/*
 * Deals one hit to the monster when this object's trigger first touches something on the monster
 * layer, with no extra animation or movement. EnterCollision forwards trigger events to
 * OnMonsterTrigger through the callback set in Awake, and Start plays the optional sound once.
 * Contacts while the monster's puppet is dead are ignored, and HitType stops any later contact
 * from hitting again.
 */
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;

public class Icicle : MonoBehaviour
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

            // The flag is never reset, so each instance deals at most one trigger hit.
            HitType = true;

            HitUtility.Hit(other.gameObject.transform.position, damageEffect.GetWeaponItemData(), other.gameObject, ParticlePrefab);
           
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
