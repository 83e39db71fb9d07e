/*
 * Applies one hit of weapon damage to the monster that owns the hit object and plays up to two
 * particle effects at the hit position.
 */
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using HitMonster.Game.Monster;
using EvtaRio.Library;
using UnityEngine;

public class HitUtility
{
    public static void Hit(Vector3 pPosition, WeaponItemData pWeaponItemData, GameObject pParent, GameObject pPrefab, bool InMonsterBody = false, GameObject pMonsterHitParticlePrefab = null)
    {
        Vector3 distance = pParent.transform.position - pPosition;
        var monsterController = pParent.gameObject.GetComponentInParent<MonsterController>();
        if (monsterController)
        {
            WeaponData weaponData = pWeaponItemData.Main;
            // Damage is passed as the negative of Sub.Atk. The last argument is true when the hit
            // point is at or left of the object on x: a hit at x = 2 on an object at x = 3 gives
            // distance.x = 1, so it is true.
            monsterController.OnHurt(-pWeaponItemData.Sub.Atk, pParent.name, weaponData, distance.x >= 0 ? true : false);
        }

        if (pPrefab != null)
        {
            // InMonsterBody parents the effect to the puppet root, which requires a
            // MonsterController above pParent.
            var particle = EvtaRio.Library.GameObjectSpawner.Spawn(pPrefab, InMonsterBody ? monsterController.puppetMasterRoot.transform : null);
            var ps = particle.GetComponentInChildren<ParticleSystem>();
            ps.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            // The effect keeps the z it spawned with and takes only x and y from the hit.
            ps.transform.position = new Vector3(pPosition.x, pPosition.y, ps.transform.position.z);
            ps.gameObject.SetActive(true);
            ps.Play();
        }

        if (pMonsterHitParticlePrefab != null)
        {
            var particle = EvtaRio.Library.GameObjectSpawner.Spawn(pMonsterHitParticlePrefab, null);
            var ps = particle.GetComponentInChildren<ParticleSystem>();
            ps.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            ps.transform.position = new Vector3(pPosition.x, 0, pPosition.z);
            ps.gameObject.SetActive(true);
            ps.Play();
        }
    }
}
