/*
 * Tutorial UI for a first weapon purchase. Clicking its button hides the prompt and the button,
 * plays the click sound, toggles the weapon menu and pauses the game.
 */
using UnityEngine;
using EvtaRio.Library;
using UnityEngine.UI;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.DataHelper;
using Client.Report;
using UnityEngine.EventSystems;
using Client.IAP;
using Client.Event;
using HitMonster.Game;

namespace Client.UI
{
    public class FirstBuyWeaponTeaching : BaseUI
    {
        public const string PREFAB_NAME = "FirstBuyWeaponTeaching";

        [SerializeField]
        private GameObject openWeaponKeyHead;

        [SerializeField]
        private Button openWeaponMenu;

        [SerializeField]
        private FirstBuyWeaponTeachingWeaponMenu weaponMenu;

        private void Start()
        {

        }

        private void Update()
        { 

        }

        public void OnClickOpenWeaponMenuButton()
        {
            this.openWeaponKeyHead.SetActive(false);
            this.openWeaponMenu.gameObject.SetActive(false);
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());

            this.weaponMenu.gameObject.SetActive(!this.weaponMenu.gameObject.activeSelf);
            // Initial(false) is called on every click, even when the toggle has just closed the
            // menu. The time scale set below stays at 0 until other code changes it.
            this.weaponMenu.Initial(false);

            // 遊戲暫停
            Time.timeScale = 0;
        }
    }
}
