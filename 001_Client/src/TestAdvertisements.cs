/*
 * Exercises AdvertisementsHandler.Ads against an in-memory default player. Awake creates that
 * player, loads the game settings and initializes the ad handler. The interstitial button passes
 * no callbacks. The rewarded-video success callback adds the advertisement reward to the player
 * and logs the diamond count before and after.
 */
using UnityEngine;
using Client.Advertisements;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using System.Text;

public class TestAdvertisements : MonoBehaviour
{
    /// <summary>
    /// Exists only in memory; rewards added to it are lost when the scene ends.
    /// </summary>
    private Client.Models.SavedDataStructure.PlayerData tester;

    private StringBuilder stringBuilder = new StringBuilder();

    private void Awake()
    {
        tester = PlayerDataHelper.CreateDefaultPlayerData();

        GameSettingDataManager.Load(GameSettingArgumentGenerator.CreateArgumentsContainer());

        AdvertisementsHandler.Ads.DoInitialization("TestAdvertisements");
    }

    private void OnGUI()
    {
        if (GUILayout.Button("Show Interstitial Ad", GUILayout.Width(200f), GUILayout.Height(44f)))
        {
            AdvertisementsHandler.Ads.Show(AdvertisementType.INTERSTITIAL, null, null);
        }
        GUILayout.Space(50f);

        if (GUILayout.Button("Show Rewarded Video Ad", GUILayout.Width(200f), GUILayout.Height(44f)))
        {
            AdvertisementsHandler.Ads.Show(AdvertisementType.REWARDED_VIDEO, () =>
            {
                Debug.Log("Before add advertisement reward -> diamond: " + PlayerDataHelper.GetResourceAmount(tester, ResourceType.DIAMOND));
                // Passed by ref, so the helper can change or replace the tester variable itself.
                PlayerDataHelper.AddAdvertisementReward(ref tester);
                stringBuilder.AppendLine("Add Advertisement Reward");
                Debug.Log("After add advertisement reward -> diamond: " + PlayerDataHelper.GetResourceAmount(tester, ResourceType.DIAMOND));
            }, () =>
            {
                // Second callback, run when the rewarded video closes; it leaves the player
                // untouched.
                Debug.Log("Rewarded video closed.");
            });
        }
        GUILayout.Label(stringBuilder.ToString());
    }
}
