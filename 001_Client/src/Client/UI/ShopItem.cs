/*
 * One shop tile showing an item's icon and a highlight. Clicking broadcasts the tile's data on
 * SHOP_SELECT_ITEM, and every subscribed tile compares that ID with its own, so only the matching
 * tile stays highlighted.
 */
using Client.Event;
using Client.IAP;
using Client.Models;
using GameSettingData = Client.Models.GameSettingData;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class ShopItem : MonoBehaviour
    {
        public Image ItemImage;
        public Image ItemSelect;
        private GameSettingData.ShopData ShopData;

        private bool PlayerOwned;
        // Start is called before the first frame update
        void Start()
        {
            EventCenter.AddListener(GameEvent.SHOP_SELECT_ITEM, OnSelectShopItem);
        }

        void OnDestroy()
        {
            EventCenter.RemoveListener(GameEvent.SHOP_SELECT_ITEM, OnSelectShopItem);
        }

        /// <summary>
        /// DoInitialization must have run first, since this reads the tile's ShopData; the event is
        /// expected to carry a Notification of ShopData.
        /// </summary>
        private void OnSelectShopItem(EventData data)
        {
            var shopData = (data as Notification<GameSettingData.ShopData>).Parameter;
            this.ItemSelect.enabled = shopData.ID == this.ShopData.ID;
        }

        public void DoInitialization(GameSettingData.ShopData shopData)
        {
            this.ShopData = shopData;
            this.ItemImage.sprite = UIManager.GetShopUIIcon(this.ShopData.IconName);

            // A freshly set tile starts unselected until a matching event arrives.
            this.ItemSelect.enabled = false;
        }

        public void Click()
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            EventCenter.Notify(GameEvent.SHOP_SELECT_ITEM, new Notification<GameSettingData.ShopData>(ShopData));
        }
    }
}
