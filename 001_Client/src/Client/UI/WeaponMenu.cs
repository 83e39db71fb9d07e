/*
 * Runs the weapon selection menu. Initial picks a group, fills WeaponItemGroup for it and marks
 * that group's toggle. SELECT_WEAPON events store the chosen weapon and refresh the name text and
 * the buy/use button, and OnBuyOrUse either equips an owned weapon or opens a purchase
 * confirmation. SelectWeaponData is the shared state, cleared by Initial and by a group change.
 * Selection and refresh listeners live from Start to OnDestroy, while the language listener is
 * attached only while the menu is enabled.
 */
using Client.Event;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class WeaponMenu : BaseUI
    {
        /// <summary>
        /// True when opened from the map and false during play; it decides the starting group and
        /// whether owned weapons show the button.
        /// </summary>
        bool IsMapMode = true;
        public GameObject ResRoot;
        public WeaponItemGroup WeaponItemGroup;
        WeaponItemData SelectWeaponData;
        public GameObject BuyOrUseButton;
        public Text CommonText;
        int CurrentGroup;
        public GameObject GroupButtons;
        Toggle[] listToggle;
        public ToggleGroup toggleGroup;
        public RisingText TextBuyButton;

        private void Start()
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
            transform.SetAsLastSibling();
            SelectWeaponData = null;
            BuyOrUseButton.SetActive(false);
            ResRoot.SetActive(false);
            // listToggle is filled here, so Initial must run before OnGroup or SetToggle read it.
            listToggle = GroupButtons.transform.GetComponentsInChildren<Toggle>();
            if (isMapMode)
            {
                CurrentGroup = 0;
            }
            else
            {
                // During play, the menu opens on the equipped weapon's group.
                CurrentGroup = GamePlayData.Instance.playerController.WeaponData.Group.ToInt();
            }
            WeaponItemGroup.Set((Client.Models.GameSettingData.WeaponGroup)CurrentGroup);
            SetToggle(CurrentGroup);
            // With the selection just cleared, this shows the prompt text.
            OnLanguageChange(null);
        }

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

        public void OnClose()
        {
            AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_02.ToString());
            gameObject.SetActive(false);
            // Restores normal game speed when the menu closes.
            Time.timeScale = 1;
            if (GamePlayData.Instance.gameHUD)
            {
                GamePlayData.Instance.gameHUD.ShowHidMoneyRoot(true);
            }
        }

        public void OnBuyOrUse()
        {
            AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_01.ToString());
            if (SelectWeaponData == null)
            {
                return;
            }
            bool ownit = RuntimeDataHolder.Instance.PlayerData.HasWeapon(SelectWeaponData.Main.ID);
            if (ownit)
            {
                // An owned weapon is equipped at once and the menu closes.
                EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));

                OnClose();
            }
            else
            {
                UIManager.ShowConfirmUI(ConfirmUI.UIType.BuyWeapon, GameData.Instance.GetWeaponPriceString(SelectWeaponData), null, (obj) =>
                {
                    // Runs only on confirm. The weapon is added and selected only if GameData
                    // reports the purchase succeeded; listeners then hear it was unlocked, changed
                    // and selected, and the text and button are refreshed.
                    if (GameData.Instance.BuyWeapon(SelectWeaponData))
                    {
                        AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_01.ToString());
                        RuntimeDataHolder.Instance.PlayerData.AddWeapon(SelectWeaponData.Main.ID, 1);
                        RuntimeDataHolder.Instance.PlayerData.SelectWeapon = SelectWeaponData.Main.ID;
                        EventCenter.Notify(GameEvent.UNLOCK_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                        EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                        EventCenter.Notify(GameEvent.REFLASH_SELECT_WEAPON, new Notification<WeaponItemData>(SelectWeaponData));
                        UpdateWeaponCommon();
                    }
                }, (obj) =>
                {
                    AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_02.ToString());
                });
            }
        }

        public void OnGroup(int group)
        {
            if (group < 0 || group >= listToggle.Length)
            {
                return;
            }

            // Only a toggle that is now on rebuilds the list, so a call for a toggle that turned
            // off does nothing. The selection is then cleared and the prompt shown.
            if (listToggle[group].isOn)
            {
                AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_01.ToString());
                SetToggle(group);
                CurrentGroup = group;
                WeaponItemGroup.Set((Client.Models.GameSettingData.WeaponGroup)CurrentGroup);
                SelectWeaponData = null;
                BuyOrUseButton.SetActive(false);
                CommonText.fontSize = 30;
                CommonText.text = LocalizationManager.Instance.GetLocalizedString(40701);
            }
        }

        /// <summary>
        /// The active group's toggle gets the UI_Button04 sprite, and every other toggle gets
        /// UI_Button05.
        /// </summary>
        private void SetToggle(int group)
        {
            for (int i = 0; i < listToggle.Length; i++)
            {
                if (group == i)
                {
                    listToggle[i].image.sprite = UIManager.GetUIIcon("UI_Button04");
                }
                else
                {
                    listToggle[i].image.sprite = UIManager.GetUIIcon("UI_Button05");
                }
            }
        }

        void OnSelectWeapon(EventData data)
        {
            // Expects a Notification carrying WeaponItemData as the event payload.
            var d = data as Notification<WeaponItemData>;
            SelectWeaponData = d.Parameter;
            UpdateWeaponCommon();
        }


        void UpdateWeaponCommon()
        {
            if (SelectWeaponData == null)
            {
                CommonText.fontSize = 30;
                CommonText.text = LocalizationManager.Instance.GetLocalizedString(40701);
                return;
            }
            bool ownit = RuntimeDataHolder.Instance.PlayerData.HasWeapon(SelectWeaponData.Main.ID);
            // From the map, the button appears only for weapons not yet owned. During play it is
            // always shown, and its label is picked by ownership.
            if (IsMapMode)
            {
                BuyOrUseButton.SetActive(ownit ? false : true);
            }
            else
            {
                BuyOrUseButton.SetActive(true);
            }

            TextBuyButton.text = ownit ? LocalizationManager.Instance.GetLocalizedString(40703) : LocalizationManager.Instance.GetLocalizedString(40700);

            CommonText.fontSize = 40;
            CommonText.text = string.Format("{0}", LocalizationManager.Instance.GetLocalizedString(SelectWeaponData.Main.NameID));
        }

        void OnReflashWeaponMenu(EventData data)
        {
            // Rebuilds the current group's cells without touching the selection.
            WeaponItemGroup.Set((Client.Models.GameSettingData.WeaponGroup)CurrentGroup);
        }

        public void NextAndLasttPageSound()
        {
            AudioController.Instance.PlaySound(HitMonster.Game.AudioName.click_01.ToString());
        }
    }
}
