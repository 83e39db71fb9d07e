// The map's gift: the ad timer raises it each Advertisement_Cycle; opening it plays a rewarded video
// whose reward flies to the diamond counter and is saved.
using System.IO;
using Client.Models;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class GiftTests : GameTest
	{
		// Steps 5-second frames until the map's gift grid holds a gift or the given time has passed.
		private static Transform WaitForGift(Transform pGrid, float pUntil)
		{
			try
			{
				Engine.DeltaTime = 5f;
				while (pGrid.childCount == 0 && Time.realtimeSinceStartup < pUntil) Engine.Step();
			}
			finally { Engine.DeltaTime = 1f / 30f; }
			return pGrid.childCount == 0 ? null : pGrid.GetChild(0);
		}

		[Fact]
		public void Gift_ComesEachCycle_GrantsTheVideoRewardAndSaves()
		{
			BootTo("LogIn");
			Engine.Step(3);
			SceneManager.LoadScene("Map");
			Engine.Step(3);
			Transform grid = UIManager.GetUI("MapHUD").transform.Find("GiftGrid");
			Transform confirm = UIManager.GetUI("ConfirmUI").transform;
			Text diamonds = UIManager.GetUI("MapHUD").transform.Find("Top/Diamond/Text").GetComponent<Text>();
			Assert.Equal("20", diamonds.text);
			Transform gift = WaitForGift(grid, 400f);
			Assert.InRange(Time.realtimeSinceStartup, 180f, 185f);

			Press(gift);
			Press(confirm.Find("Confirm"));
			Assert.Equal("You got 5 diamonds!", confirm.GetComponent<ConfirmUI>().contentText.text);
			Engine.Step(10);
			Press(confirm.Find("Confirm"));
			Engine.Step(90);
			Assert.True(gift == null);
			Assert.Equal(25, Singleton<RuntimeDataHolder>.Instance.PlayerData.ResourceDataContainer.GetAmount((byte)ResourceType.DIAMOND));
			Assert.Equal("25", diamonds.text);
			Assert.Contains("\"2\":25", File.ReadAllText(Path.Combine(DataPath, "SavedData", "Auto-saved.json")).Replace(" ", ""));

			// Back on the map after three cycles away from it, the gift is raised once, not once a missed cycle.
			int raised = 0;
			AdvertisementTimerManager.Instance.ShouldShowCallback += pAdType => raised++;
			SceneManager.LoadScene("LogIn");
			try
			{
				Engine.DeltaTime = 5f;
				Engine.Step(120);
			}
			finally { Engine.DeltaTime = 1f / 30f; }
			SceneManager.LoadScene("Map");
			Engine.Step(5);
			Assert.Equal(1, raised);
		}
	}
}
