/*
 * Runs the shop panel. Initial resets the selection, hides the buy button and ResRoot, collects
 * the group toggles, fills the item group and marks group 0. A selected item arrives as a ShopData
 * event. The menu stores it, sends an interaction report for store-backed products, and redraws
 * the caption, button price and price icon. OnBuy asks for yes/no confirmation and buys through
 * GameData on yes. Language changes redraw the caption and refresh events refill the items. The
 * language listener exists only while enabled; the others run from Start to OnDestroy.
 */
using Client.Event;
using Client.IAP;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Report;
using HitMonster.Feature;
using HitMonster.Game;
using EvtaRio.Library;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    /// <summary>
    /// Shop
    /// </summary>
    public class ShopMenu : BaseUI
    {
        public GameObject ResRoot;
        public ShopItemGroup ShopItemGroup;
        ShopData SelectShopData;
        public GameObject BuyButton;
        public Image BuyButtonPriceIcon;
        public Text CommonText;
        int CurrentGroup;
        public GameObject GroupButtons;
        Toggle[] listToggle;
        public ToggleGroup toggleGroup;
        public RisingText TextBuyButton;
        private bool IsMapMode = true;

        void Start()
        {
            EventCenter.AddListener(GameEvent.SHOP_SELECT_ITEM, OnSelectShopItem);
            EventCenter.AddListener(GameEvent.REFLASH_SHOP_MENU, OnReflashShpMenu);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventCenter.RemoveListener(GameEvent.SHOP_SELECT_ITEM, OnSelectShopItem);
            EventCenter.RemoveListener(GameEvent.REFLASH_SHOP_MENU, OnReflashShpMenu);
        }

        /// <summary>
        /// Init shop and show fun type.
        /// </summary>
        /// <param name="isMapMode"> true/Map mode, false/Battle mode</param>
        public void Initial(bool isMapMode)
        {
            IsMapMode = isMapMode;
            // Moves the panel to the end of its parent's children so it draws above its siblings.
            transform.SetAsLastSibling();
            // Clearing the selection makes UpdateShopCommon show the pick-an-item prompt until an
            // item event arrives.
            SelectShopData = null;
            BuyButton.SetActive(false);
            ResRoot.SetActive(false);
            // Collected again on every Initial; SetToggle indexes this array, so Initial has to
            // run before SetToggle.
            listToggle = GroupButtons.transform.GetComponentsInChildren<Toggle>();
            CurrentGroup = 0;
            ShopItemGroup.Set();
            SetToggle(CurrentGroup);
            // The handler ignores its argument, so null is enough to refresh the localized
            // caption.
            OnLanguageChange(null);//call i18n
        }

        private void OnEnable()
        {
            EventCenter.AddListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        private void OnDisable()
        {
            EventCenter.RemoveListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        private void OnLanguageChange(EventData data)
        {
            UpdateShopCommon();
        }

        public void OnClose()
        {
            AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            this.gameObject.SetActive(false);
            // Puts time scale back to normal speed when the shop closes.
            Time.timeScale = 1f;
            // Checks Unity object truthiness, so a missing or destroyed HUD is skipped instead of
            // used.
            if (Singleton<GamePlayData>.Instance.gameHUD)
            {
                Singleton<GamePlayData>.Instance.gameHUD.ShowHidMoneyRoot(true);
            }
        }

        public void OnBuy()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // With nothing selected, the click only plays its sound.
            if (SelectShopData == null)
            {
                return;
            }

            UIManager.ShowConfirmUI(ConfirmUI.UIType.YESNO, Singleton<GameData>.Instance.GetShopPriceString(SelectShopData), null, delegate (object obj)
            {
                // BuyShopItem reports success; the second click sound plays only then. The no
                // callback plays click_02.
                if (Singleton<GameData>.Instance.BuyShopItem(SelectShopData))
                {
                    AudioController.Instance.PlaySound(AudioName.click_01.ToString());
                }
            }, delegate (object obj)
            {
                AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            });
        }

        /// <summary>
        /// Credits coin and diamond rewards to the player's data through PlayerDataHelper.Earn; any
        /// other reward type throws NotImplementedException.
        /// </summary>
        private void GiveReward(string pRewardID)
        {
            RewardData reward = GameSettingDataManager.GetData<RewardData>(pRewardID);
            ResourceType rewardResourceType = reward.RewardType;
            if (
                rewardResourceType == ResourceType.COIN
                || rewardResourceType == ResourceType.DIAMOND
                )
            {
                PlayerDataHelper.Earn(
                    Singleton<RuntimeDataHolder>.Instance.PlayerData,
                    rewardResourceType,
                    reward.RewardAmount,
                    true
                    );
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private void SetToggle(int group)
        {
            for (int i = 0; i < listToggle.Length; i++)
            {
                // The toggle whose index equals the group gets UI_Button04 and every other gets
                // UI_Button05. For example, group 0 with three toggles gives 04, 05, 05.
                listToggle[i].image.sprite = UIManager.GetUIIcon(group == i ? "UI_Button04" : "UI_Button05");
            }
        }

        private void OnSelectShopItem(EventData data)
        {
            Notification<ShopData> n = data as Notification<ShopData>;
            SelectShopData = n.Parameter;

            // Only items whose ID is a store product ID send a CLICK interaction report, carrying
            // the product's index.
            string itemID = SelectShopData.ID;
            if (ProductUtility.HasProductID(itemID))
            {
                int productIndex = ProductUtility.GetProductIndex(itemID);
                JallaTecReport report = JallaTecReportUtility.CreateInteractionReport(GoodsInteraction.CLICK, productIndex);
                JallaTecReportUtility.SendReport(report);
            }


            UpdateShopCommon();
        }

        private void UpdateShopCommon()
        {
            // A null selection updates only the caption; the buy button keeps whatever state
            // Initial or an earlier selection left.
            if (SelectShopData == null)
            {
                CommonText.text = LocalizationManager.Instance.GetLocalizedString(41005); //選取欲購買項目
            }
            else
            {
                BuyButton.SetActive(true);
                TextBuyButton.text = Singleton<GameData>.Instance.GetShopButtonPriceString(SelectShopData); //按鈕上的價格
                Sprite priceTypeSprite = Singleton<GameData>.Instance.GetPriceTypeUISprite(SelectShopData.PriceType);

                // Price types with no sprite hide the icon object instead of showing an empty
                // image.
                if (null == priceTypeSprite)
                {
                    BuyButtonPriceIcon.gameObject.SetActive(false);
                }
                else
                {
                    BuyButtonPriceIcon.gameObject.SetActive(true);
                    BuyButtonPriceIcon.sprite = priceTypeSprite;
                }

                CommonText.text = GetProductName(SelectShopData); //商品名字
            }
        }

        /// <summary>
        /// Store-product items show their product title; other items show the localized text for
        /// their NameID.
        /// </summary>
        private string GetProductName(ShopData pShopData)
        {
            if (ProductUtility.HasProductID(pShopData.ID))
            {
                return SelectShopData.ProductTitle;
            }
            return LocalizationManager.Instance.GetLocalizedString(SelectShopData.NameID);
        }

        private void OnReflashShpMenu(EventData data)
        {
            // Rebuilds the item list without changing the current selection or caption.
            ShopItemGroup.Set();
        }

        //Next Button and Last Button Sound
        public void NextAndLasttPageSound()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        }
    }
}
