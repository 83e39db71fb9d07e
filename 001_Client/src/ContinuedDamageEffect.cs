/*
 * Deals damage on every report from the StayTrigger of a collider staying inside. It passes the
 * negated Damage (10 becomes -10), the collider's name and the player's current weapon data to
 * MonsterController.OnHurt.
 */
using UnityEngine;
using Client.Models.RuntimeDataStructure;
using EvtaRio.Library;

public class ContinuedDamageEffect : MonoBehaviour
{
    [SerializeField]
    private StayTrigger Trigger;

    [SerializeField]
    private int Damage;

    [SerializeField]
    public GameObject ParticlePrefab;

    void Awake()
    {
        this.Trigger.StayCallback = OnMonsterStay;
    }

    private void OnMonsterStay(Collider pMonsterCollider)
    {
        Debug.Log("Damage: " + this.Damage);
        HitMonster.Game.Monster.MonsterController.Instance.OnHurt(-this.Damage, pMonsterCollider.name, HitMonster.Feature.GamePlayData.Instance.playerController.WeaponData, true);
    }
}
