/*
 * Holds game-wide data and rules shared by the UI and battle code. Initial runs during startup
 * after the setting tables load and indexes weapon and monster IDs by group. The getters answer
 * from these indexes or directly from GameSettingDataManager. Stage progress is written to
 * RuntimeDataHolder's PlayerData and saved by raising SAVE_PLAYER_DATA. The shop methods build
 * localized price strings from LocalizationManager text IDs. They buy items either with in-game
 * currency through PlayerDataHelper.Pay or as store products through IAPHandler, showing tips and
 * confirm dialogs and sending purchase reports.
 */
using System.Collections.Generic;
using EvtaRio.Library;
using UnityEngine;
using Client.Event;
using Client.IAP;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models.DataHelper;
using Client.UI;
using Client.Report;

public class GameData : EvtaRio.Library.Singleton<GameData>
{
    public Dictionary<Client.Models.GameSettingData.WeaponGroup, List<string>> WeaponGroup { get; private set; }

    public Dictionary<Client.Models.GameSettingData.MonsterGroup, List<string>> MonsterGroup { get; private set; }

    public MapHUD MapHUD;

    /// <summary>
    /// 為空代表此時非作戰狀態
    /// 若有ID，表示此時作戰狀態
    /// 作戰結束後便歸空
    /// </summary>
    public string BattleStageID;

    public bool BattleWin;

    /// <summary>
    /// 若為Empty，代表沒有firset clear的獎勵
    /// </summary>
    public string FirsetWinStageID;

    public string FinalStageID = string.Empty;

    /// <summary>
    /// 防暴機制，可控制不能按，就變成佔據控制度狀
    /// </summary>
    public bool LockControll;

    /// <summary>
    /// 遊戲初始化
    /// </summary>
    public void Initial()
    {
        // weapon save data to dictionary
        GameSettingDataDictionary<WeaponData> weaponDic = GameSettingDataManager.GetDataDictionary<WeaponData>();
        // The group index is rebuilt from scratch on each call, so calling Initial again drops
        // earlier entries.
        this.WeaponGroup = new Dictionary<WeaponGroup, List<string>>();

        foreach (var item in weaponDic)
        {
            var data = item.Value;
            List<string> ids = null;

            // The first ID seen for a group creates that group's list, and later IDs are appended
            // in the table's enumeration order. For example, weapons A and B in one group and C in
            // another give [A, B] and [C].
            if (WeaponGroup.TryGetValue(data.Group, out ids) == false)
            {
                ids = new List<string>();
                WeaponGroup.Add(data.Group, ids);
            }

            ids.Add(data.ID);
        }

        // monster save data to dictionary
        GameSettingDataDictionary<MonsterDataList> monsterDic = GameSettingDataManager.GetDataDictionary<MonsterDataList>();
        // Monsters are grouped the same way as weapons above.
        this.MonsterGroup = new Dictionary<MonsterGroup, List<string>>();

        foreach (var item in monsterDic)
        {
            var data = item.Value;
            List<string> ids = null;

            if (this.MonsterGroup.TryGetValue(data.Group, out ids) == false)
            {
                ids = new List<string>();
                this.MonsterGroup.Add(data.Group, ids);
            }

            ids.Add(data.ID);
        }
    }

    /// <summary>
    /// 取得武器群ID
    /// </summary>
    public List<string> GetWeaponGroupIDs(Client.Models.GameSettingData.WeaponGroup group)
    {
        // Returns the stored list itself, not a copy, so a caller that changes it changes the
        // index. An unknown group gives null. Initial must have run first, or WeaponGroup is still
        // null.
        List<string> result = null;

        this.WeaponGroup.TryGetValue(group, out result);

        return result;
    }

    /// <summary>
    /// 取得怪物群ID
    /// </summary>
    public List<string> GetMonsterGroupIDs(Client.Models.GameSettingData.MonsterGroup group)
    {
        // Same contract as GetWeaponGroupIDs, applied to the monster groups.
        List<string> result = null;

        this.MonsterGroup.TryGetValue(group, out result);

        return result;
    }

    public Client.Models.GameSettingData.MonsterDataList GetMonsterData(string pMonsterID)
    {
        GameSettingDataDictionary<MonsterDataList> monsterDic = GameSettingDataManager.GetDataDictionary<MonsterDataList>();
        Client.Models.GameSettingData.MonsterDataList result = null;

        // An unknown monster ID leaves result null, and the caller receives null.
        monsterDic.TryGetValue(pMonsterID, out result);

        return result;
    }

    public Client.Models.GameSettingData.ShopData GetShopData(string pId)
    {
        return GameSettingDataManager.GetData<ShopData>(pId);
    }

    /// <summary>
    /// 過關
    /// </summary>
    public void StageWin(string pID)
    {
        // Expects a known stage ID, since stageData is used without a null check.
        StageData stageData = this.GetStageData(pID);

        // The time recorded is the stage's configured GoldTime, not a time measured in play.
        RuntimeDataHolder.Instance.PlayerData.UpdateStageTime(stageData.ID, stageData.GoldTime);

        RuntimeDataHolder.Instance.PlayerData.AddMonster(stageData.MonsterIDs);

        // A stage with no UnlockStage unlocks nothing further. If the next stage is already held,
        // UnlockNewStage returns without adding it.
        if (string.IsNullOrEmpty(stageData.UnlockStage) == false)
        {
            this.UnlockNewStage(stageData.UnlockStage);
        }

        // 通过已过关的关卡会影响很多功能开放和物品的解锁，存储数据为全局保存
        EventCenter.Notify(GameEvent.SAVE_PLAYER_DATA, null);
    }

    public bool IsNewStage(string pUnlockID)
    {
        // A stage counts as new when the player's data has no record of it.
        if (RuntimeDataHolder.Instance.PlayerData.HasStage(pUnlockID) == true)
            return false;
        return true;
    }

    /// <summary>
    /// 開啟新關
    /// </summary>
    public bool UnlockNewStage(string pUnlockID)
    {
        // Returns false for a stage the player already has, so a duplicate call never reaches
        // AddStage. True means the stage was just added.
        if (RuntimeDataHolder.Instance.PlayerData.HasStage(pUnlockID) == true)
        {
            return false;
        }

        RuntimeDataHolder.Instance.PlayerData.AddStage(pUnlockID);

        return true;
    }

    /// <summary>
    /// 取得關卡資訊
    /// </summary>
    public Client.Models.GameSettingData.StageData GetStageData(string pID)
    {
        GameSettingDataDictionary<StageData> dic = GameSettingDataManager.GetDataDictionary<StageData>();
        StageData result = null;

        // Unknown stage IDs yield null.
        dic.TryGetValue(pID, out result);

        return result;
    }

    public string GetPriceTypeString(ResourceType type)
    {
        // Each currency type maps to a fixed localized text ID. A type outside these four falls
        // through to the literal "NONE", which is not localized.
        switch (type)
        {
            case ResourceType.NONE:
                return LocalizationManager.Instance.GetLocalizedString(40505);
            case ResourceType.COIN:
                return LocalizationManager.Instance.GetLocalizedString(40506);
            case ResourceType.DIAMOND:
                return LocalizationManager.Instance.GetLocalizedString(40507);
            case ResourceType.CASH:
                return LocalizationManager.Instance.GetLocalizedString(40508);
        }

        return "NONE";
    }

    public Sprite GetPriceTypeUISprite(ResourceType type)
    {
        // Only coin and diamond have icons. NONE, CASH and any other type return null, so callers
        // must handle a missing sprite.
        switch (type)
        {
            case ResourceType.NONE:
                break;
            case ResourceType.COIN:
                return UIManager.GetIcon(UIManager.ICON_COIN);
            case ResourceType.DIAMOND:
                return UIManager.GetIcon(UIManager.ICON_DIAMOND);
            case ResourceType.CASH:
                break;
        }

        return null;
    }

    public string GetWeaponPriceString(WeaponItemData weaponData)
    {
        // A price of 0 selects text 40509 with only the weapon name. Otherwise text 40510
        // receives, in order, the price, the localized currency word and the weapon name.
        if (weaponData.Main.Price == 0)
        {
            return string.Format(LocalizationManager.Instance.GetLocalizedString(40509), LocalizationManager.Instance.GetLocalizedString(weaponData.Main.NameID));
        }
        else
        {
            return string.Format(LocalizationManager.Instance.GetLocalizedString(40510), weaponData.Main.Price, Singleton<GameData>.Instance.GetPriceTypeString(weaponData.Main.PriceType), LocalizationManager.Instance.GetLocalizedString(weaponData.Main.NameID));
        }
    }

    public bool BuyWeapon(WeaponItemData weaponData)
    {
        // Only the payment happens here, followed by a tip on success. Nothing in this method adds
        // the weapon to the player's data, so the caller must do that when true comes back.
        bool successBuy = PlayerDataHelper.Pay(RuntimeDataHolder.Instance.PlayerData, weaponData.Main.PriceType, weaponData.Main.Price);

        if (successBuy)
        {
            UIManager.ShowTipsUI(EvtaRio.Library.TipsUI.UIType.NoControll, LocalizationManager.Instance.GetLocalizedString(40511), 0.5f);
        }
        else
        {
            // On failure the message names the currency that is short. The dialog callback reports
            // CURRENCY_IS_NOT_ENOUGH before opening the shop menu.
            string msg = string.Format(LocalizationManager.Instance.GetLocalizedString(40512), Singleton<GameData>.Instance.GetPriceTypeString(weaponData.Main.PriceType));
            UIManager.ShowConfirmUI(EvtaRio.Library.ConfirmUI.UIType.NoControll, msg, null, delegate (object obj)
            {
                JallaTecReport report = JallaTecReportUtility.CreateBuySituationReport(BuyMotivation.CURRENCY_IS_NOT_ENOUGH);
                JallaTecReportUtility.SendReport(report);
                UIService.ShowShopMenu();
            }, LocalizationManager.Instance.GetLocalizedString(40513), null, LocalizationManager.Instance.GetLocalizedString(40514));
        }

        return successBuy;
    }

    public string GetShopButtonPriceString(ShopData shopData)
    {
        // Store products show PriceDescription unchanged, before any of the price checks below.
        if (ProductUtility.HasProductID(shopData.ID))
        {
            return shopData.PriceDescription;
        }

        if (shopData.Price == 0)
        {
            return string.Format(LocalizationManager.Instance.GetLocalizedString(40505), LocalizationManager.Instance.GetLocalizedString(shopData.NameID));
        }
        else
        {
            // Paid items show the number followed directly by the currency word with no space; for
            // example, a price of 50 becomes "50" joined to the localized coin word.
            return string.Format("{0}{1}", shopData.Price, Singleton<GameData>.Instance.GetPriceTypeString(shopData.PriceType), LocalizationManager.Instance.GetLocalizedString(shopData.NameID));
        }
    }

    public string GetShopPriceString(ShopData shopData)
    {
        string normalFormat = LocalizationManager.Instance.GetLocalizedString(40510);
        //桩产品比较特殊，有专属的价格格式
        if (ProductUtility.HasProductID(shopData.ID))
        {
            // For store products, PriceDescription fills the price slot and the store's
            // ProductTitle replaces the localized item name.
            return string.Format(normalFormat, shopData.PriceDescription, Singleton<GameData>.Instance.GetPriceTypeString(shopData.PriceType), shopData.ProductTitle);
        }

        if (shopData.Price == 0)
        {
            return string.Format(LocalizationManager.Instance.GetLocalizedString(40509), LocalizationManager.Instance.GetLocalizedString(shopData.NameID));
        }
        else
        {
            return string.Format(normalFormat, shopData.Price, Singleton<GameData>.Instance.GetPriceTypeString(shopData.PriceType), LocalizationManager.Instance.GetLocalizedString(shopData.NameID));
        }
    }

    public bool BuyShopItem(ShopData shopData)
    {
        bool succesBuy = false;
        string shopDataID = shopData.ID;
        //商品型
        if (ProductUtility.HasProductID(shopDataID))
        {
            int iapItemIndex = ProductUtility.GetProductIndex(shopDataID);
            // The first-purchase flag is read before the purchase count can grow, so both the
            // CLICK report and the result report describe the state at click time.
            bool isFirstPurchase = RuntimeDataHolder.Instance.PlayerData.IsFirstPurchase(shopDataID);
            JallaTecReport report = JallaTecReportUtility.CreatePurchaseReport(iapItemIndex, PurchaseStep.CLICK, isFirstPurchase);
            JallaTecReportUtility.SendReport(report);

            // The purchase completes in this callback. Setting succesBuy inside it changes the
            // returned value only if BuyProduct invokes the callback before returning.
            IAPHandler.Purchase.BuyProduct(shopDataID, delegate (PurchaseResult pResult, string pReceipt)
            {
                PurchaseStep step = PurchaseStep.NONE;

                if (pResult == PurchaseResult.SUCCESS)
                {
                    RuntimeDataHolder.Instance.PlayerData.AddPurchaseCount(shopDataID);

                    string rewardID = shopData.RewardID;
                    // Functional rewards go through FunctionalRewardManager.Process with the shop
                    // item's ID, so that ID must match a case there. Other rewards show the
                    // diamond tip and are then granted.
                    if (ProductUtility.IsFunctionalProduct(rewardID))
                    {
                        FunctionalRewardManager.Instance.Process(shopDataID);
                        UIManager.ShowTipsUI(EvtaRio.Library.TipsUI.UIType.NoControll, LocalizationManager.Instance.GetLocalizedString(40511), 0.5f);
                    }
                    else
                    {
                        this.ShowDiamonds(rewardID);
                        this.GiveReward(rewardID);
                    }

                    succesBuy = true;

                    step = PurchaseStep.TRANSACTION_SUCCESS;
                }
                else
                {
                    UIManager.ShowTipsUI(EvtaRio.Library.TipsUI.UIType.NoControll, LocalizationManager.Instance.GetLocalizedString(40515), 1.0f);
                    succesBuy = false;
                    step = PurchaseStep.TRANSACTION_FAIL;
                }

                // The result report reuses the click-time index and first-purchase flag, adds the
                // receipt, and carries step TRANSACTION_SUCCESS or TRANSACTION_FAIL.
                report = JallaTecReportUtility.CreatePurchaseReport(iapItemIndex, step, isFirstPurchase, pReceipt);
                JallaTecReportUtility.SendReport(report);
            });
        }
        else//货币型
        {
            // Currency items are paid for and rewarded immediately, so the return value is final
            // on this path.
            succesBuy = PlayerDataHelper.Pay(RuntimeDataHolder.Instance.PlayerData, shopData.PriceType, shopData.Price);

            if (succesBuy)
            {
                this.GiveReward(shopData.RewardID);
                UIManager.ShowTipsUI(EvtaRio.Library.TipsUI.UIType.NoControll, LocalizationManager.Instance.GetLocalizedString(40511), 0.5f);
            }
            else
            {
                string msg = string.Format(LocalizationManager.Instance.GetLocalizedString(40512), Singleton<GameData>.Instance.GetPriceTypeString(shopData.PriceType));
                UIManager.ShowConfirmUI(EvtaRio.Library.ConfirmUI.UIType.NoControll, msg, null, delegate (object obj)
                {
                    JallaTecReport report = JallaTecReportUtility.CreateBuySituationReport(BuyMotivation.CURRENCY_IS_NOT_ENOUGH);
                    JallaTecReportUtility.SendReport(report);
                    UIService.ShowShopMenu();
                }, LocalizationManager.Instance.GetLocalizedString(40513), null, LocalizationManager.Instance.GetLocalizedString(40514));
            }
        }

        return succesBuy;
    }

    private void ShowDiamonds(string pRewardID)
    {
        RewardData rewardData = GameSettingDataManager.GetData<RewardData>(pRewardID);
        // Text 40504 is formatted with the reward amount, whatever the reward's type.
        string tip = LocalizationManager.Instance.GetLocalizedString(40504);
        string diamonds = string.Format(tip, rewardData.RewardAmount);
        UIManager.ShowTipsUI(EvtaRio.Library.TipsUI.UIType.NoControll, diamonds, 1.0f);
    }

    private void GiveReward(string pRewardID)
    {
        RewardData rewardData = GameSettingDataManager.GetData<RewardData>(pRewardID);

        // Only coin and diamond rewards are credited; any other RewardType is ignored.
        switch (rewardData.RewardType)
        {
            case ResourceType.COIN:
            case ResourceType.DIAMOND:
                PlayerDataHelper.Earn(RuntimeDataHolder.Instance.PlayerData, rewardData.RewardType, rewardData.RewardAmount, true);
                break;
        }
    }

    public bool HasControllEnable()
    {
        // Player control is blocked while any managed UI or the in-battle weapon menu is open.
        // GamePlayData.gameHUD must be assigned before this is called.
        if (UIManager.HasUIOpened())
        {
            return false;
        }

        if (Singleton<HitMonster.Feature.GamePlayData>.Instance.gameHUD.HasWeaponMenuOpened())
        {
            return false;
        }

        return true;
    }
}
