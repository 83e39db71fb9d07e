/*
 * Runs the map screen's HUD. Start registers this HUD in GameData and takes the effect camera. It
 * then creates the setting, weapon, book and shop menus under CenterMenuRoot, all hidden, and the
 * map menu under MapRoot, shown and initialised. Most button handlers do nothing while
 * GameData.LockControll is set; otherwise they close every center menu before opening one. Update
 * turns the effect camera off while any menu is open. FlyMoney and FlyDiamond spawn
 * flying-currency icons and are reached through GameData.MapHUD.
 */
using UnityEngine;
using EvtaRio.Library;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Event;

using Client.Report;
using UnityEngine.UI;
using HitMonster.Game;
using Client.IAP;

namespace Client.UI
{
    public class MapHUD : BaseUI
    {
        /// <summary>
        /// One prefab serves both gold and diamond flights; FlyMoney and FlyDiamond differ only in
        /// the parent they spawn it under.
        /// </summary>
        [SerializeField]
        private GameObject FlyMoneyPrefab;
        [SerializeField]
        private Transform MoneyRoot;
        [SerializeField]
        private Transform DiamondRoot;
        /// <summary>
        /// Start replaces this if a scene object named UIEffectCamera exists; otherwise the
        /// serialized reference stays.
        /// </summary>
        public Camera UIEffectCamera;

        /// <summary>
        /// button
        /// </summary>
        public GameObject SettingButton;

        public Transform MapRoot;
        public Transform CenterMenuRoot;


        public const string PREFAB_NAME = "MapHUD";

        /// <summary>
        /// Assigned in Start and readable from outside, so other code can reach the shop menu
        /// instance created here.
        /// </summary>
        public ShopMenu ShopMenu { get; private set; }
        private SettingMenu SettingMenu;
        private WeaponMenu WeaponMenu;
        private BookMenu BookMenu;
        public GameObject ButtomLeft;
        public GameObject ButtomRight;


        private MapMenu MapMenu;

        public GameObject DevButton;

        // 飞钻飞金币的目的地
        public RectTransform MoneyCoordinate;
        public RectTransform DiamondCoordinate;

        public RisingText TextWeaponButton;
        public RisingText TextShopButton;
        public RisingText TextBookButton;


        /// <summary>
        /// Hides the dev button each time the HUD loads.
        /// </summary>
        protected override void Awake()
        {
            DevButton.SetActive(false);
        }

        public void Start()
        {
            // MapHUDASync and other callers reach this HUD through this field, so they depend on
            // Start having run.
            Singleton<GameData>.Instance.MapHUD = this;

            GameObject go = GameObject.Find("UIEffectCamera");
            if (null != go) { UIEffectCamera = go.GetComponent<Camera>(); }

            // Each center menu is created under CenterMenuRoot and hidden at once. The handlers
            // below dereference these fields, so they must not be called before Start.
            BaseUI settingMenu = UIManager.GetTransformUI("SettingMenu", CenterMenuRoot);
            this.SettingMenu = settingMenu.gameObject.GetComponent<SettingMenu>();
            this.SettingMenu.gameObject.SetActive(false);

            BaseUI weaponMenu = UIManager.GetTransformUI("WeaponMenu", CenterMenuRoot);
            this.WeaponMenu = weaponMenu.gameObject.GetComponent<WeaponMenu>();
            this.WeaponMenu.gameObject.SetActive(false);

            BaseUI bookMenu = UIManager.GetTransformUI("Book/BookMenu", CenterMenuRoot);
            this.BookMenu = bookMenu.gameObject.GetComponent<BookMenu>();
            this.BookMenu.gameObject.SetActive(false);

            BaseUI shopMenu = UIManager.GetTransformUI("Shop/ShopMenu", CenterMenuRoot);
            this.ShopMenu = shopMenu.gameObject.GetComponent<ShopMenu>();
            this.ShopMenu.gameObject.SetActive(false);

            // Only the map menu starts visible. It is initialised here, which builds the stage
            // items and may start the new-stage reveal.
            BaseUI mapMenu = UIManager.GetTransformUI("Map/MapMenu", MapRoot);
            this.MapMenu = mapMenu.gameObject.GetComponent<MapMenu>();
            this.MapMenu.gameObject.SetActive(true);
            this.MapMenu.Initial();

            // Sets the button labels once at startup; the handler ignores its argument, so null is
            // accepted.
            this.OnLanguageChange(null);
        }

        #region Event

        void OnEnable()
        {
            // Listeners are added in OnEnable and removed in OnDisable, so a disabled HUD reacts
            // to neither language changes nor challenge-gate requests.
            EventCenter.AddListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
            EventCenter.AddListener(GameEvent.BOOK_CHALLENGE_GATE, OnChallengeGate);
        }

        void OnDisable()
        {
            EventCenter.RemoveListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
            EventCenter.RemoveListener(GameEvent.BOOK_CHALLENGE_GATE, OnChallengeGate);
        }

        #endregion

        #region Public

        /// <summary>
        /// True when any of the four center menus is active or UIManager reports an open UI; the
        /// map menu is not counted.
        /// </summary>
        public bool HasUIOpened()
        {
            if (this.SettingMenu.gameObject.activeSelf ||
                this.WeaponMenu.gameObject.activeSelf ||
                this.BookMenu.gameObject.activeSelf ||
                this.ShopMenu.gameObject.activeSelf
                )
            {
                return true;
            }

            if (UIManager.HasUIOpened())
            {
                return true;
            }

            return false;
        }

        #endregion


        void Update()
        {
            // Checked every frame, so the effect camera switches off as soon as a menu opens and
            // back on once all are closed.
            UIEffectCamera.enabled = !this.HasUIOpened();
        }

        private void OnLanguageChange(EventData data)
        {
            TextWeaponButton.text = LocalizationManager.Instance.GetLocalizedString(40100);
            TextShopButton.text = LocalizationManager.Instance.GetLocalizedString(40101);
            TextBookButton.text = LocalizationManager.Instance.GetLocalizedString(40102);
        }

        public void OnWeaponButton()
        {
            // While LockControll is set, for example during the map's new-stage reveal, the click
            // is ignored.
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }

            this.CloseAllUI();
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            // CloseAllUI has just hidden this menu, so activeSelf is false here and the toggle
            // always ends with the menu shown.
            this.WeaponMenu.gameObject.SetActive(!this.WeaponMenu.gameObject.activeSelf);
            this.WeaponMenu.Initial(true);
        }

        public bool HasWeaponMenuOpened()
        {
            return this.WeaponMenu.gameObject.activeSelf;
        }

        /// <summary>
        /// Raised by MapMenu.OnChallengeGate. Opens the same book menu as the book button, but
        /// initialises it with true instead of false.
        /// </summary>
        private void OnChallengeGate(EventData data)
        {
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }

            this.CloseAllUI();
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            this.BookMenu.gameObject.SetActive(!this.BookMenu.gameObject.activeSelf);
            this.BookMenu.Initial(true);
        }

        public void OnBookButton()
        {
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }

            this.CloseAllUI();
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            this.BookMenu.gameObject.SetActive(!this.BookMenu.gameObject.activeSelf);
            this.BookMenu.Initial(false);
        }

        public bool HasBookMenuOpened()
        {
            return this.BookMenu.gameObject.activeSelf;
        }

        /// <summary>
        /// This handler does not check LockControll. It sends an OPEN_STORE buy-situation report
        /// first, then lets UIService show the shop, passing CloseAllUI as a callback.
        /// </summary>
        public void OnShopButton()
        {
            JallaTecReport botLog = JallaTecReportUtility.CreateBuySituationReport(BuyMotivation.OPEN_STORE);
            JallaTecReportUtility.SendReport(botLog);

            UIService.ShowShopMenu(this.ShopMenu, CloseAllUI);
        }

        public void CloseAllUI()
        {
            // Also hides the confirm dialog; the map menu is left as it is.
            UIManager.HideConfirmUI();

            this.SettingMenu.gameObject.SetActive(false);
            this.WeaponMenu.gameObject.SetActive(false);
            this.ShopMenu.gameObject.SetActive(false);
            this.BookMenu.gameObject.SetActive(false);
        }

        public void OnSetting()
        {
            if (Singleton<GameData>.Instance.LockControll)
            {
                return;
            }

            this.CloseAllUI();
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            this.SettingMenu.gameObject.SetActive(!this.SettingMenu.gameObject.activeSelf);
        }

        /// <summary>
        /// The diamond and coin counters both open the shop through OnShopButton, so each click
        /// also sends the report.
        /// </summary>
        public void OnDiamond()
        {
            this.OnShopButton();
        }
        public void OnCoin()
        {
            this.OnShopButton();
        }

        /// <summary>
        /// Spawns one flying icon under MoneyRoot. The cast to Vector2 drops position.z before
        /// StartFly receives it.
        /// </summary>
        public void FlyMoney(GoldType _goldType, int _currency, Vector3 position)
        {
            GameObject go = GameObjectSpawner.Spawn(FlyMoneyPrefab, MoneyRoot);
            go.GetComponent<FlyMoney>().StartFly(_goldType, _currency, (Vector2)position);
        }

        public void FlyDiamond(GoldType _goldType, int _currency, Vector3 position)
        {
            GameObject go = GameObjectSpawner.Spawn(FlyMoneyPrefab, DiamondRoot);
            go.GetComponent<FlyMoney>().StartFly(_goldType, _currency, (Vector2)position);
        }
    }
}
