/*
 * Spawns a weapon prefab from resources at "Prefab/Weapon/" plus the weapon's ModelName.
 */
using UnityEngine;
using Client.Models.GameSettingData;
using EvtaRio.Library;


public class WeaponGenerator
{
	public const string WEAPON_PATH = "Prefab/Weapon/";

	public static GameObject GenerateWeapon(WeaponData pData)
	{      
        return GameObjectSpawner.SpawnFromResource(WEAPON_PATH + pData.ModelName);
    }
	
}
