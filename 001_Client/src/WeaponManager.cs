using System.Collections.Generic;
using UnityEngine;
using Client.Models.GameSettingData;
using System;

/// <summary>
/// Holds one weapon object for each SpawnTiming. Every key is pre-filled with null, so GetWeapon
/// and SetWeapon work for any defined timing. Clear destroys all held objects and resets every
/// slot.
/// </summary>
public class WeaponManager {
	Dictionary<SpawnTiming,GameObject> weaponContainer;

	public WeaponManager(){
		weaponContainer = new Dictionary<SpawnTiming, GameObject>();
		foreach(SpawnTiming timing in Enum.GetValues(typeof(SpawnTiming))){
			weaponContainer.Add(timing, null);
		}
	}

	public void SetWeapon(SpawnTiming pTiming, GameObject pWeapon){
		// Replacing a slot does not destroy the object that was there before.
		weaponContainer[pTiming] = pWeapon;
	}

	public GameObject GetWeapon(SpawnTiming pTiming){
		return weaponContainer[pTiming];
	}

	public void Clear () {
		DestroyAll();
		weaponContainer.Clear();
		foreach(SpawnTiming timing in Enum.GetValues(typeof(SpawnTiming))){
			weaponContainer.Add(timing, null);
		}
	}

	public void DestroyAll () {
		// Entries are not removed here, so the slots keep their references to the destroyed
		// objects until Clear refills them.
		foreach(var weapon in weaponContainer.Values){
			GameObject.DestroyImmediate(weapon);
		}
	}

}
