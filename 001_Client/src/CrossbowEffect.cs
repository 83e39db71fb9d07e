/*
 * Fires a volley of three arrows from one start point. SetDamageEffect starts a coroutine that
 * spawns CrossbowChildPrefab three times, 0.1 seconds apart, and gives each arrow the weapon data
 * and flight direction. The coroutine then destroys this launcher.
 */
using System.Collections;
using System.Collections.Generic;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using Client.Models.RuntimeDataStructure;

public class CrossbowEffect : MonoBehaviour
{
    public GameObject CrossbowChildPrefab;

    public void SetDamageEffect(Vector3 pStartWorldPosition, WeaponItemData pWeaponItemData, Vector3 pDirection)
    {
        // The coroutine is started by its name string, so this string must match the method name
        // DelyFireArrow.
        StartCoroutine("DelyFireArrow", new ArrowData(pStartWorldPosition, pWeaponItemData, pDirection));
    }

    IEnumerator DelyFireArrow(ArrowData arrowData)
    {
        for (int i = 0; i < 3; i++)
        {
            // Spreads the arrows along x: i = 0, 1 and 2 give offsets -1, 0 and 1.
            var arrowOffset = i == 1 ? 0 : i < 1 ? -1 : 1;
            var CrossbowChild = GameObjectSpawner.Spawn(CrossbowChildPrefab);
            CrossbowChild.transform.position = new Vector3(arrowData.StartWorldPosition.x + arrowOffset, arrowData.StartWorldPosition.y, arrowData.StartWorldPosition.z);
            CrossbowChild.transform.rotation = gameObject.transform.rotation;
            var damageEffect = CrossbowChild.GetComponent<DamageEffect>();
            damageEffect.SetDamage(arrowData.weaponItemData);
            var flyingObject = CrossbowChild.GetComponent<FlyingObject>();
            flyingObject.SetFlightDirection(arrowData.direction);
            yield return new WaitForSeconds(0.1f);
        }
        // Runs after the third 0.1-second wait, so the launcher lives about 0.3 seconds.
        Destroy(gameObject);
    }

    public class ArrowData
    {
        public Vector3 StartWorldPosition;
        public int damage;
        public float damageCD;
        public Vector3 direction;
        public WeaponItemData weaponItemData;

        public ArrowData(Vector3 pStartWorldPosition, WeaponItemData pWeaponItemData, Vector3 pDirection)
        {
            this.weaponItemData = pWeaponItemData;
            this.StartWorldPosition = pStartWorldPosition;
            // pWeaponItemData must be non-null and carry a Sub, since its attack and cooldown are
            // read here.
            this.damage = weaponItemData.Sub.Atk;
            this.damageCD = weaponItemData.Sub.DamageCD;
            this.direction = pDirection;
        }
    }
}
