/*
 * In-battle HUD that shows the monster's HP, hosts the weapon and shop menus, and spawns damage
 * numbers and thrown money. Awake registers it as GamePlayData.gameHUD. DoInitialization must run
 * after GamePlayData.monsterData is set, because it subscribes to that data's HP changes and
 * builds both menus under CenterMenuRoot. Opening the weapon menu, the shop or the home dialog
 * sets Time.timeScale to 0, and within this class only the home dialog's callbacks set it back to
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;
using EvtaRio.Library;
using HitMonster.Feature;
using Client.UI;
using HitMonster.Game;
using DG.Tweening;
using Client.Report;

namespace Client.UI
{
    public class GameHUD : BaseUI
    {
        public const string PREFAB_NAME = "GameHUD_new";

        [SerializeField]
        GameObject ThrowMoneyPrefab;
        [SerializeField]
        Transform MoneyRoot;

        [SerializeField]
        Transform MonsterHPBarParent;
        /// <summary>
        /// Both are components on MonsterHPBarParent and are fetched in CreateHPBar.
        /// </summary>
        SliderAnimation HPBar;
        TextNumberAnimation HPText;

        [SerializeField]
        private GameObject DamageNumberAnimationPrefab;
        [SerializeField]
        private Transform DamageNumberAnimationRoot;

        public GameObject HomeButton;

        public Transform MapRoot;

        public Transform CenterMenuRoot;

        WeaponMenu WeaponMenu;

        public ShopMenu ShopMenu
        {
            get;
            private set;
        }

        public GameObject ButtomLeft;
        public GameObject ButtomRight;
        public GameObject DevButton;
        public RectTransform MoneyCoordinate;

        public RectTransform TalkRoot;

        public RisingText TextWeaponButtonInBattle;

        [SerializeField]
        private AudioSource TimeUpSource;

        protected override void Awake()
        {
            Singleton<GamePlayData>.Instance.gameHUD = this;
            DevButton.SetActive(false);
        }

        protected override void OnDestroy()
        {
            // This unsubscribes the handler added in InitializeHP. The null check covers monster
            // data that is already cleared when the HUD is torn down.
            if(null != Singleton<GamePlayData>.Instance.monsterData)
            {
                Singleton<GamePlayData>.Instance.monsterData.HPData.ValueChangedCallback -= OnHPChanged;
            }

            base.OnDestroy();
        }

        public void DoInitialization()
        {
            CreateHPBar();

            BaseUI UIBase = UIManager.GetTransformUI("WeaponMenu", CenterMenuRoot);
            WeaponMenu = UIBase.gameObject.GetComponent<WeaponMenu>();
            WeaponMenu.gameObject.SetActive(false);


            UIBase = UIManager.GetTransformUI("Shop/ShopMenu", CenterMenuRoot);
            ShopMenu = UIBase.gameObject.GetComponent<ShopMenu>();
            ShopMenu.gameObject.SetActive(false);
            // Called directly so the weapon-button label is localized before any LANGUAGE_CHANGE
            // event arrives.
            OnLanguageChange(null);
            // Activating the object runs OnEnable, which starts listening for language changes.
            this.gameObject.SetActive(true);
        }

        void OnEnable()
        {
            EventCenter.AddListener(Event.GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        void OnDisable()
        {
            EventCenter.RemoveListener(Event.GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        private void OnLanguageChange(EventData data)
        {
            TextWeaponButtonInBattle.text = LocalizationManager.Instance.GetLocalizedString(40100);
        }

        void OnTimeUp(object obj)
        {
            // Ends gameplay with false as the notification payload.
            EventCenter.Notify(Event.GameEvent.GAME_END_GAMEPLAY, new Notification<bool>(false));
        }

        public void CreateHPBar()
        {
            HPBar = MonsterHPBarParent.GetComponent<SliderAnimation>();
            HPText = MonsterHPBarParent.GetComponent<TextNumberAnimation>();
            InitializeHP(Singleton<GamePlayData>.Instance.monsterData.HPData);
        }

        public void InitializeHP(BaseMinMaxValue pHPData)
        {
            pHPData.ValueChangedCallback += OnHPChanged;
            HPBar.SetValue(pHPData.Value, pHPData.MaxValue);
            HPText.SetValue(pHPData.Value, pHPData.MaxValue);
            if (Singleton<GameData>.Instance.BattleStageID.Substring(0, 1) == "1")
            {
                HPBar.gameObject.SetActive(false);
            }
            else
            {
                HPBar.gameObject.SetActive(false);
            }
        }

        void OnHPChanged(BaseMinMaxValue pHPData)
        {
            HPBar.SetValue(pHPData.Value, pHPData.MaxValue);
            HPText.SetValue(pHPData.Value, pHPData.MaxValue);
        }

        public void SetGameCountdownTime(int pSeconds)
        {
        }

        void TimeChange(double value)
        {
            // The clock sound plays on every call at or below 20, not just once.
            if(value <= 20)
            {
                AudioController.Instance.Play3DSound(TimeUpSource, HitMonster.Game.AudioName.clock_01.ToString());
            }
        }

        /// <summary>
        /// 点击武器按钮打开武器界面
        /// </summary>
        public void OnWeaponButton()
        {
            // While LockControll is set the weapon button does nothing; the home button checks the
            // same flag, but the shop button does not.
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }
            ShowHidMoneyRoot(false); 
            CloseAllUI();
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // CloseAllUI has just deactivated the menu, so this toggle always ends with the menu
            // active.
            WeaponMenu.gameObject.SetActive(!(WeaponMenu.gameObject.activeSelf));
            WeaponMenu.Initial(false);
            Time.timeScale = 0;
        }

        public bool HasWeaponMenuOpened()
        {
            return WeaponMenu.gameObject.activeSelf;
        }

        /// <summary>
        /// 商店界面
        /// </summary>
        public void OnShopButton()
        {
            Time.timeScale = 0;
            ShowHidMoneyRoot(false);
            // An OPEN_STORE purchase report is sent each time the shop opens. CloseAllUI is passed
            // to ShowShopMenu as its callback.
            JallaTecReport report = JallaTecReportUtility.CreateBuySituationReport(
                BuyMotivation.OPEN_STORE);
            JallaTecReportUtility.SendReport(report);
            UIService.ShowShopMenu(ShopMenu, CloseAllUI);
        }
        
        public void CloseAllUI()
        {
            UIManager.HideConfirmUI();
            WeaponMenu.gameObject.SetActive(false);
            ShopMenu.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// The diamond and coin buttons both open the shop the same way.
        /// </summary>
        public void OnDiamond()
        {
            OnShopButton();
        }

        public void OnCoin()
        {
            OnShopButton();
        }

        public void OnHome()
        {
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }

            CloseAllUI();
            Time.timeScale = 0;
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // The first callback, paired with text 40500, resumes time and returns to the map. The
            // second, paired with text 40501, only resumes time and stays in battle.
            UIManager.ShowConfirmUI(ConfirmUI.UIType.SHOW_TEXT_YES_NO,
                LocalizationManager.Instance.GetLocalizedString(41100),
                null,
                (object obj) =>
                {
                    AudioController.Instance.PlaySound(AudioName.click_01.ToString());
                    Time.timeScale = 1;
                    EventCenter.Notify(Event.GameEvent.RETURN_TO_MAP);
                }, LocalizationManager.Instance.GetLocalizedString(40500), (object obj) =>
                {
                    AudioController.Instance.PlaySound(AudioName.click_02.ToString());
                    Time.timeScale = 1;

                }, LocalizationManager.Instance.GetLocalizedString(40501));

        }


        public DamageNumberAnimation CreateDamageNumberAnimation()        
        {
            // Returns null when no prefab is assigned, so callers must handle a missing animation.
            if (null == DamageNumberAnimationPrefab )
            {
                return null;
            }
            GameObject damageNumberAnimationObj = GameObjectSpawner.Spawn(DamageNumberAnimationPrefab, DamageNumberAnimationRoot);
            return damageNumberAnimationObj.GetComponent<DamageNumberAnimation>();
        }

        /// <summary>
        /// 抛出金币
        /// </summary>
        public void ThrowMoney(GoldType _goldType, int _currency)
        {
            // Thrown money is spawned under MoneyRoot, so ShowHidMoneyRoot(false) also hides any
            // money in flight.
            GameObject Money = GameObjectSpawner.Spawn(ThrowMoneyPrefab, MoneyRoot);
            Money.GetComponent<ThrowMoney>().StartThrow(_goldType, _currency);
        }

        public void ShowHidMoneyRoot(bool boo)
        {
            MoneyRoot.gameObject.SetActive(boo);
        }
    }

}
