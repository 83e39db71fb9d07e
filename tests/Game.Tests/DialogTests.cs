// The dialogs: ConfirmUI and TipsUI through UIManager and the game's UIService, pressed as a player does.
using Client.UI;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class DialogTests : GameTest
	{
		/// <summary>
		/// Fetched through UIManager on every read, so each assertion sees the ConfirmUI instance
		/// UIManager holds at that moment.
		/// </summary>
		private static ConfirmUI Confirm { get { return (ConfirmUI)UIManager.GetUI("ConfirmUI"); } }

		/// <summary>
		/// Taps a button found by its child name under the confirm dialog, using GameTest's pointer
		/// press.
		/// </summary>
		private static void Press(string pButton) { Press(Confirm.transform.Find(pButton)); }

		/// <summary>
		/// Button captions live in a RisingText under the button's Text child, not in a
		/// UnityEngine.UI Text.
		/// </summary>
		private static string Label(string pButton) { return Confirm.transform.Find(pButton + "/Text").GetComponent<RisingText>().text; }

		[Fact]
		public void ConfirmUI_ReturnsItsValueThroughThePressedButton()
		{
			BootTo("LogIn");
			object confirmed = null, cancelled = null;
			// The value 7 comes back only through the callback of the pressed button, so after
			// Cancel the confirm slot stays null.
			UIManager.ShowConfirmUI(ConfirmUI.UIType.TwoBtn, "Sure?", 7, p => confirmed = p, p => cancelled = p);
			Assert.True(UIManager.HasUIOpened());
			Assert.Equal("Sure?", Confirm.contentText.text);
			Press("Cancel");
			Assert.Equal((null, (object)7), (confirmed, cancelled));
			Assert.False(UIManager.HasUIOpened());

			// This form also sets the captions, "Go" on Confirm and "Stop" on Cancel, as the next
			// assertion reads back.
			UIManager.ShowConfirmUI(ConfirmUI.UIType.TwoBtn, "Again?", "x", p => confirmed = p, "Go", null, "Stop");
			Assert.Equal(("Go", "Stop"), (Label("Confirm"), Label("Cancel")));
			Press("Confirm");
			Assert.Equal("x", confirmed);
			Assert.False(Confirm.gameObject.activeSelf);
		}

		[Fact]
		public void UIService_YesNoAndOkForms()
		{
			BootTo("LogIn");
			// The button sounds are checked on the second AudioSource of the AudioController, two
			// frames after each press.
			AudioSource sound = AudioController.Instance.GetComponents<AudioSource>()[1];
			int yes = 0, ok = 0;
			UIService.ShowYesNoUI(40516, p => yes++);
			Assert.Equal((Text(40516), Text(40500), Text(40501), true), (Confirm.contentText.text, Label("Confirm"), Label("Cancel"), Confirm.cancelBtnGobj.activeSelf));
			Press("Cancel");
			Engine.Step(2);
			// Cancel plays click_02 and leaves the yes callback uncalled; Confirm below plays
			// click_01 and calls it once.
			Assert.Equal((0, "click_02"), (yes, sound.clip.name));
			UIService.ShowYesNoUI(40516, p => yes++);
			Press("Confirm");
			Engine.Step(2);
			Assert.Equal((1, "click_01"), (yes, sound.clip.name));

			// The OK form has its own caption and a hidden cancel button; pressing it calls back
			// once and closes the dialog.
			UIService.ShowConfirmUI(40516, p => ok++);
			Assert.Equal((Text(40503), false), (Label("Confirm"), Confirm.cancelBtnGobj.activeSelf));
			Press("Confirm");
			Assert.Equal(1, ok);
			Assert.False(UIManager.HasUIOpened());
		}

		[Fact]
		public void TipsUI_ClosesItselfAfterItsDelay()
		{
			BootTo("LogIn");
			UIManager.ShowTipsUI(TipsUI.UIType.NoBtn, "Saved", 1f);
			var tips = (TipsUI)UIManager.GetUI("TipsUI");
			Assert.Equal(("Saved", false), (tips.contentText.text, tips.cancelBtnGobj.activeSelf));
			// At the default 1/30 s frame, 25 frames is about 0.83 s, short of the 1 s delay, and
			// 35 frames (about 1.17 s) pass it, so the dialog hides and UIManager reports nothing
			// open.
			Engine.Step(25);
			Assert.True(tips.gameObject.activeSelf && UIManager.HasUIOpened());
			Engine.Step(10);
			Assert.False(tips.gameObject.activeSelf || UIManager.HasUIOpened());
		}
	}
}
