/*
 * A surface that reacts to a monster landing on it hard enough. A collision from MonsterLayer with
 * an impulse above the configured DropHurtSpeed plays the hit sound and applies a hit at the
 * contact point with the player's default weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using EvtaRio.Library;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models.DataHelper;

public class GamePlaySite : MonoBehaviour
{
    [SerializeField]
    protected GameObject ParticlePrefab;

    [SerializeField]
    protected AudioSource audioSource;

    public AudioClip hitSound;

    // Use this for initialization
    void Start()
    {
        audioSource.clip = hitSound;
    }

    void OnCollisionEnter(Collision collision)
    {

        if (LayerMask.LayerToName(collision.gameObject.layer) != "MonsterLayer")
            return;

        // The setting is read and parsed on every collision. With a setting of 5, an impulse of
        // magnitude 7 causes a hit and one of 4 does not.
        if (collision.impulse.magnitude > GameSettingDataManager.GetData<ConfigData>(ConfigType.DropHurtSpeed.ToString()).Setting.ToFloat())
        {
            Dictionary<string, WeaponItemData> weaponItemContainer = PlayerDataHelper.GetWeaponItemContainer(RuntimeDataHolder.Instance.PlayerData);
            // If the player does not own the default weapon, nothing happens, not even the sound.
            if (weaponItemContainer.ContainsKey(PlayerController.defaultWeaponID))
            {
                audioSource.Play();
                WeaponItemData weaponItemData = weaponItemContainer[PlayerController.defaultWeaponID];
                // Only the first contact point is used.
                HitUtility.Hit(collision.contacts[0].point, weaponItemData, collision.gameObject, ParticlePrefab, false);
            }
        }
    }
}
