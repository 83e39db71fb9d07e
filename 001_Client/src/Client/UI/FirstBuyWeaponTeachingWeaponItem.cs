/*
 * Drives one entry in a weapon list, showing its icon, price, ownership mask and selection
 * highlight. DoInitialization stores the weapon, sets the icon and starting highlight, then runs
 * the refresh handler once for itself. Through the event center, each entry hears every refresh
 * and select event. Refresh redraws price and ownership only when the event's weapon ID matches
 * the entry's own. Select turns the highlight on for the matching entry and off for all others.
 * Click broadcasts the select event. Both handlers read the stored weapon, so DoInitialization is
 * expected before either event arrives. Listeners live from Start to OnDestroy.
 */
using Client.Event;
using Client.Models;
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Client.UI
{
    /// <summary>
    /// Shop all weapon item base 
    /// </summary>
    public class FirstBuyWeaponTeachingWeaponItem : MonoBehaviour
    {
        /// <summary>
        /// Weapon Icon
        /// </summary>
        public Image ItemImage;
        /// <summary>
        /// Item Price
        /// </summary>
        public Text Price;
        /// <summary>
        /// 價格圖桉
        /// </summary>
        public Image PriceIcon;
        /// <summary>
        /// 玩家沒擁有。顯示遮罩
        /// </summary>
        public Image PlayerNoneOwned;
        public Text Info;
        /// <summary>
        /// 顯示已選擇/選中
        /// </summary>
        public Image ItemSelect;

        private WeaponItemData WeaponItemData;
        private bool PlayerOwned;

        /// <summary>
        /// 選中Head顯示用
        /// </summary>
        public GameObject keyHead;
        public GameObject BuykeyHead;

        void Start()
        {
            // The buy marker starts hidden; only Click turns it on.
            BuykeyHead.SetActive(false);
            EventCenter.AddListener(GameEvent.REFLASH_SELECT_WEAPON, OnReflashSelectWeapon);
            EventCenter.AddListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
        }

        void OnDestroy()
        {
            EventCenter.RemoveListener(GameEvent.REFLASH_SELECT_WEAPON, OnReflashSelectWeapon);
            EventCenter.RemoveListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
        }

        /// <summary>
        /// 炫顯選擇用
        /// </summary>
        /// <param name="data"></param>
        private void OnSelectWeapon(EventData data)
        {
            Notification<WeaponItemData> n = data as Notification<WeaponItemData>;
            WeaponItemData itemData = n.Parameter;
            // Every entry receives the same select event, so this line also clears the highlight
            // on entries that were selected before.
            ItemSelect.enabled = itemData.Main.ID == this.WeaponItemData.Main.ID;
        }

        public void DoInitialization(WeaponItemData weaponData)
        {
            Info.enabled = false;
            this.WeaponItemData = weaponData;


            // In the GamePlay scene, the starting highlight follows the weapon the player
            // controller currently holds; in any other scene, no entry starts highlighted.
            if (SceneManager.GetActiveScene().name == "GamePlay")
            {
                ItemSelect.enabled = (this.WeaponItemData.Main.ID
                    == Singleton<GamePlayData>.Instance.playerController.WeaponData.ID) ? true : false;
            }
            else
            {
                ItemSelect.enabled = false;
            }

            ItemImage.sprite = UIManager.GetWeaponUIIcon(weaponData.Main.IconName);

            // Wraps its own weapon in a notification so the ID check in the refresh handler passes
            // and the price display is filled right away.
            OnReflashSelectWeapon(new Notification<WeaponItemData>(this.WeaponItemData));
        }

        private void OnReflashSelectWeapon(EventData data)
        {
            Notification<WeaponItemData> n = data as Notification<WeaponItemData>;
            WeaponItemData itemData = n.Parameter;

            // Refresh events go to every entry, so entries for other weapons ignore them.
            if (itemData.Main.ID != this.WeaponItemData.Main.ID)
            {
                return;
            }

            PlayerOwned = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasWeapon(itemData.Main.ID);

            // Owned weapons hide the price, price icon and not-owned mask; unowned ones show all
            // three, and the branch below then fills them.
            Price.enabled = !PlayerOwned;
            this.PlayerNoneOwned.enabled = !PlayerOwned;
            this.PriceIcon.enabled = !PlayerOwned;
            if (!PlayerOwned)
            {
                // A price of zero hides the currency icon and shows localized text ID 40505
                // instead of a number.
                if (WeaponItemData.Main.Price == 0)
                {
                    this.PriceIcon.enabled = false;
                    this.Price.text = LocalizationManager.Instance.GetLocalizedString(40505/*Get It*/);
                }
                else
                {
                    // The icon comes from the price type and the text is the raw amount, so a
                    // price of 300 shows "300" beside that currency's sprite.
                    PriceIcon.sprite = Singleton<GameData>.Instance.GetPriceTypeUISprite(WeaponItemData.Main.PriceType);
                    this.Price.text = WeaponItemData.Main.Price.ToString();
                }
            }

        }

        public void Click()
        {
            // Swaps the selection marker for the buy marker on this entry only.
            this.keyHead.SetActive(false);
            this.BuykeyHead.SetActive(true);
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // Goes through the event center rather than setting the highlight directly, so every
            // entry, including this one, updates through OnSelectWeapon.
            EventCenter.Notify(GameEvent.SELECT_WEAPON, new Notification<WeaponItemData>(this.WeaponItemData));
        }
    }
}
