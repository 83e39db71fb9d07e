/*
 * One weapon cell in the shop grid showing the icon, price and selection highlight.
 * DoInitialization stores the weapon, sets the highlight (in GamePlay, on when the weapon matches
 * the player's current one) and runs the refresh handler directly to fill the icon and price.
 * REFLASH_SELECT_WEAPON re-renders the cell after its weapon is bought, and SELECT_WEAPON moves
 * the highlight so only the clicked weapon's cell shows it. Click broadcasts SELECT_WEAPON, which
 * every cell and the menu receive.
 */
using Client.Event;
using Client.Models;
using Client.Models.RuntimeDataStructure;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HitMonster.Game;
using UnityEngine.SceneManagement;
using HitMonster.Feature;

namespace Client.UI
{
    /// 武器商店武器
    public class WeaponItem : MonoBehaviour
    {
        public Image ItemImage;
        public Text Price;
        public Image PriceIcon;
        public Image PlayerNoneOwned;
        public Text Info;
        public Image ItemSelect;

        /// <summary>
        /// Set by DoInitialization; both event handlers read it, so they assume initialization has
        /// already happened.
        /// </summary>
        WeaponItemData WeaponItemData;
        bool PlayerOwned;

        void Start()
        {
            EventCenter.AddListener(GameEvent.REFLASH_SELECT_WEAPON, OnReflashSelectWeapon);
            EventCenter.AddListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
        }

        void OnDestroy()
        {
            EventCenter.RemoveListener(GameEvent.REFLASH_SELECT_WEAPON, OnReflashSelectWeapon);
            EventCenter.RemoveListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
        }

        /// <summary>
        /// Every cell receives each selection, so the highlight is on for the matching ID and off
        /// for all others.
        /// </summary>
        void OnSelectWeapon(EventData data)
        {
            Notification<WeaponItemData> Notify = data as Notification<WeaponItemData>;
            WeaponItemData WeaponItemData = Notify.Parameter;

            ItemSelect.enabled = WeaponItemData.Main.ID == this.WeaponItemData.Main.ID;
        }

        public void DoInitialization(WeaponItemData weaponData)
        {
            Info.enabled = false;
            WeaponItemData = weaponData;
            if (SceneManager.GetActiveScene().name == "GamePlay")
                ItemSelect.enabled = WeaponItemData.Main.ID == Singleton<GamePlayData>.Instance.playerController.WeaponData.ID ? true : false;
            else {
                ItemSelect.enabled = false;
            }

            PlayerOwned = RuntimeDataHolder.Instance.PlayerData.HasWeapon(weaponData.Main.ID);
            if (PlayerOwned)
            {
                ItemImage.sprite = UIManager.GetWeaponUIIcon(weaponData.Main.IconNameUnlock);
            }
            else
            {
                ItemImage.sprite = UIManager.GetWeaponUIIcon(weaponData.Main.IconName);
            }

            // Calls the refresh handler directly with this cell's own weapon, so the price and
            // ownership parts are filled whether or not the event listener is registered yet.
            OnReflashSelectWeapon(new Notification<WeaponItemData>(this.WeaponItemData));
        }

        void OnReflashSelectWeapon(EventData data)
        {
            Notification<WeaponItemData> Notify = data as Notification<WeaponItemData>;
            WeaponItemData refleshWeaponItemData = Notify.Parameter;

            // Events for other weapons are ignored, so only the bought cell re-renders.
            if (refleshWeaponItemData.Main.ID != WeaponItemData.Main.ID)
                return;

            PlayerOwned = RuntimeDataHolder.Instance.PlayerData.HasWeapon(refleshWeaponItemData.Main.ID);
            if (PlayerOwned)
            {
                ItemImage.sprite = UIManager.GetWeaponUIIcon(refleshWeaponItemData.Main.IconNameUnlock);
            }
            else
            {
                ItemImage.sprite = UIManager.GetWeaponUIIcon(refleshWeaponItemData.Main.IconName);
            }


            // Owned weapons hide the price text, the price icon and the not-owned overlay.
            Price.enabled = !PlayerOwned;
            PlayerNoneOwned.enabled = !PlayerOwned;
            PriceIcon.enabled = !PlayerOwned;

            if (!PlayerOwned)
            {

                // A price of 0 shows a localized label with no currency icon instead of a number.
                if (WeaponItemData.Main.Price == 0)
                {
                    PriceIcon.enabled = false;
                    Price.text = LocalizationManager.Instance.GetLocalizedString(40505);
                }
                else
                {
                    PriceIcon.sprite = Singleton<GameData>.Instance.GetPriceTypeUISprite(WeaponItemData.Main.PriceType);
                    Price.text = WeaponItemData.Main.Price.ToString();
                }

            }
        }

        /// <summary>
        /// The menu and all cells react to this event, including the cell that raised it.
        /// </summary>
        public void Click()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            EventCenter.Notify(GameEvent.SELECT_WEAPON, new Notification<WeaponItemData>(WeaponItemData));
        }
    }
}
