/*
 * Builds a default player and loads game setting data in Awake, before any button press. The
 * button then asks PlayerDataHelper for that player's weapon items, and each one's main and sub
 * parts are listed as JSON.
 */
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models.SavedDataStructure;
using Newtonsoft.Json;
using EvtaRio.Library;
using System.Collections.Generic;
using UnityEngine;

public class TestWeaponItems : MonoBehaviour
{
    Dictionary<string, WeaponItemData> weaponItemContainer;

    PlayerData tester;

    private void Awake()
    {
        tester = PlayerDataHelper.CreateDefaultPlayerData();
        GameSettingDataManager.Load(GameSettingArgumentGenerator.CreateArgumentsContainer());
    }

    private void OnGUI()
    {
        if (GUILayout.Button("Get Weapon Items", GUILayout.Width(120), GUILayout.Height(44)))
        {
            weaponItemContainer = PlayerDataHelper.GetWeaponItemContainer(tester);
        }

        // Stays null until the first press; after that, every OnGUI call redraws the whole list.
        if (weaponItemContainer != null)
        {
            foreach (var weapon in weaponItemContainer.Values)
            {
                // Each entry needs a non-null Main, whose ID heads its block.
                GUILayout.Label(string.Format("= Weapon ({0}) =", weapon.Main.ID));
                GUILayout.Label("Main\n" + JsonConvert.SerializeObject(weapon.Main));
                GUILayout.Label("Sub\n" + JsonConvert.SerializeObject(weapon.Sub));
                GUILayout.Space(20);
            }
        }
    }
}
