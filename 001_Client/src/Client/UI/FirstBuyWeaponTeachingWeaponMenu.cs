/*
 * Tutorial weapon menu that lets the player pick a weapon group, select a weapon and either equip
 * it or buy it. Initial resets the selection, picks the starting group (group 0 in map mode,
 * otherwise the current weapon's group), fills WeaponItemGroup and highlights the matching toggle.
 * A SELECT_WEAPON event raised by a clicked cell stores the chosen weapon, and UpdateWeaponCommon
 * then updates the name text and the buy/use button. OnBuyOrUse equips an owned weapon or opens a
 * purchase confirmation that, on success, records ownership and broadcasts the unlock and change
 * events. OnClose hides the menu, sets time scale back to 1 and destroys the tutorial object.
 */
using Client.Event;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;
using HitMonster.Feature;

namespace Client.UI
{
    /// <summary>
    /// 武器商店菜单
    /// </summary>
    public class FirstBuyWeaponTeachingWeaponMenu : BaseUI
    {
        public GameObject ResRoot;
        public FirstBuyWeaponTeachingWeaponItemGroup WeaponItemGroup;
        /// <summary>
        /// Null until a SELECT_WEAPON event arrives; Initial and OnGroup reset it so that the
        /// buy/use button stays hidden.
        /// </summary>
        WeaponItemData SelectWeaponData;
        public GameObject BuyOrUseButton;
        public Text CommonText;
        /// <summary>
        /// Group index used both as the toggle index and as the WeaponGroup value passed to the
        /// grid.
        /// </summary>
        int CurrentGroup;
        public GameObject GroupButtons;
        /// <summary>
        /// Filled in Initial, so OnGroup and SetToggle need Initial to have run first.
        /// </summary>
        Toggle[] listToggle;
        /// <summary>
        /// 是否是点选地图打开此界面
        /// 因为需要同时处理中途打开此界面的功能
        /// </summary>
        bool IsMapMode = true;

        public ToggleGroup toggleGroup;

        public RisingText TextBuyButton;

        public GameObject keyHead;
        public GameObject BombKeyHead;
        public GameObject FirstTeaching;

        /// <summary>
        /// These two listeners stay registered for the menu's whole lifetime, even while it is
        /// hidden, and are removed only in OnDestroy.
        /// </summary>
        void Start()
        {
            EventCenter.AddListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
            EventCenter.AddListener(GameEvent.REFLASH_WEAPON_MENU, OnReflashWeaponMenu);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            EventCenter.RemoveListener(GameEvent.SELECT_WEAPON, OnSelectWeapon);
            EventCenter.RemoveListener(GameEvent.REFLASH_WEAPON_MENU, OnReflashWeaponMenu);
        }

        public void Initial(bool isMapMode)
        {
            IsMapMode = isMapMode;

            /// 如果同时存在其他弹出框，是会出现本菜单被其他弹出框覆盖的情况
            /// 估置于最初层，避免此问题
            transform.SetAsLastSibling();

            SelectWeaponData = null;

            // 隐藏按钮
            BuyOrUseButton.SetActive(false);
            //隐藏价格
            ResRoot.SetActive(false);

            // SetToggle and OnGroup treat the toggle at index i as group i, so the child order
            // must match the group numbering.
            listToggle = GroupButtons.transform.GetComponentsInChildren<Toggle>();
            if (isMapMode)
                CurrentGroup = 0;
            else
                CurrentGroup = EvtaRio.Library.Singleton<GamePlayData>.Instance.playerController.WeaponData.Group.ToInt();

            WeaponItemGroup.Set((WeaponGroup)CurrentGroup);
            SetToggle(CurrentGroup);
            // Refreshes the prompt text immediately, because the language listener only reacts to
            // later language changes.
            OnLanguageChange(null);
        }

        /// <summary>
        /// Language changes are only handled while the menu is active.
        /// </summary>
        void OnEnable()
        {
            EventCenter.AddListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        void OnDisable()
        {
            EventCenter.RemoveListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        void OnLanguageChange(EventData data)
        {
            UpdateWeaponCommon();
        }

        /// <summary>
        /// Restores normal time speed and removes the tutorial object along with the menu.
        /// </summary>
        public void OnClose()
        {
            AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            gameObject.SetActive(false);
            Time.timeScale = 1;
            Destroy(FirstTeaching);
            if (Singleton<GamePlayData>.Instance.gameHUD)
                Singleton<GamePlayData>.Instance.gameHUD.ShowHidMoneyRoot(true);
        }

        /// <summary>
        /// Owned weapons are equipped at once and the menu closes; unowned ones need the purchase
        /// confirmed first.
        /// </summary>
        public void OnBuyOrUse()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());

            if (SelectWeaponData == null)
                return;

            bool pHaveWeapon = RuntimeDataHolder.Instance.PlayerData.HasWeapon(SelectWeaponData.Main.ID);
            if (pHaveWeapon)
            {
                // 发送换武器请求
                EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                OnClose();
            }
            else
            {
                // The dialog shows the weapon's price string; the first callback runs on confirm
                // and the second on cancel.
                UIManager.ShowConfirmUI(EvtaRio.Library.ConfirmUI.UIType.CommonTwoButton, Singleton<GameData>.Instance.GetWeaponPriceString(SelectWeaponData), null, (object obj) =>
                {                                    
                    // When BuyWeapon returns false, nothing changes and the dialog simply closes.
                    if (Singleton<GameData>.Instance.BuyWeapon(SelectWeaponData))
                    {
                        AudioController.Instance.PlaySound(AudioName.click_01.ToString());
                        RuntimeDataHolder.Instance.PlayerData.AddWeapon(SelectWeaponData.Main.ID, 1);
                        RuntimeDataHolder.Instance.PlayerData.SelectWeapon = SelectWeaponData.Main.ID;

                        EventCenter.Notify(GameEvent.UNLOCK_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));   
                        EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                        // WeaponItem listens for this event to swap its icon and hide its price;
                        // UpdateWeaponCommon then switches the button text to the owned form.
                        EventCenter.Notify(GameEvent.REFLASH_SELECT_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                        UpdateWeaponCommon();
                    }
                }, (object obj) =>
                {
                    AudioController.Instance.PlaySound(AudioName.click_02.ToString());
                });
            }
        }


        /// <summary>
        /// Out-of-range indexes are ignored, and so are calls where that toggle is off, so the
        /// handler reacts only to a toggle being switched on.
        /// </summary>
        public void OnGroup(int group)
        {
            if (group < 0 || group >= listToggle.Length)
                return;

            if (listToggle[group].isOn)
            {
                keyHead.SetActive(false);
                AudioController.Instance.PlaySound(AudioName.click_01.ToString());
                SetToggle(group);
                CurrentGroup = group;
                WeaponItemGroup.Set((WeaponGroup)CurrentGroup);
                // Switching groups clears the selection, so the button stays hidden until a weapon
                // in the new group is clicked.
                SelectWeaponData = null;
                BuyOrUseButton.SetActive(false);
                CommonText.fontSize = 30;
                //武器显示提示选择武器
                CommonText.text = LocalizationManager.Instance.GetLocalizedString(40701);
                BombKeyHead.SetActive(true);
            }
        }

        /// <summary>
        /// Marks the chosen group's toggle with one sprite and every other toggle with the other
        /// sprite.
        /// </summary>
        void SetToggle(int group)
        {
            for (int i = 0; i < listToggle.Length; i++)
            {
                listToggle[i].image.sprite = UIManager.GetUIIcon(group == i ? "UI_Button04" : "UI_Button05");
            }
        }

        void OnSelectWeapon(EventData data)
        {
            Notification<WeaponItemData> Notify = data as Notification<WeaponItemData>;
            SelectWeaponData = Notify.Parameter;

            UpdateWeaponCommon();
        }

        /// <summary>
        /// With no selection it shows the prompt at size 30; otherwise it shows the weapon name at
        /// size 40 and sets up the button.
        /// </summary>
        void UpdateWeaponCommon()
        {
            if (null == SelectWeaponData)
            {
                CommonText.fontSize = 30;
                CommonText.text = LocalizationManager.Instance.GetLocalizedString(40701);
                return;
            }

            bool pSelect = RuntimeDataHolder.Instance.PlayerData.HasWeapon(SelectWeaponData.Main.ID);

            // In map mode the button appears only for weapons the player does not own; otherwise
            // it is always shown, so an owned weapon can be equipped.
            if (IsMapMode)
            {
                BuyOrUseButton.SetActive(!pSelect);
            }
            else
            {
                BuyOrUseButton.SetActive(true);
            }

            TextBuyButton.text = RuntimeDataHolder.Instance.PlayerData.HasWeapon(SelectWeaponData.Main.ID) ? LocalizationManager.Instance.GetLocalizedString(40703) : LocalizationManager.Instance.GetLocalizedString(40700);

            CommonText.fontSize = 40;
            CommonText.text = string.Format("{0}", LocalizationManager.Instance.GetLocalizedString(SelectWeaponData.Main.NameID));
        }

        /// <summary>
        /// Rebuilds the grid for the group already on screen without resetting the current
        /// selection.
        /// </summary>
        void OnReflashWeaponMenu(EventData data)
        {
            WeaponItemGroup.Set((WeaponGroup)CurrentGroup);
        }

        public void NextAndLasttPageSound()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        }
    }
}
