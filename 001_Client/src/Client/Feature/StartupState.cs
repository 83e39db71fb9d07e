/*
 * Runs the one-time boot sequence when the startup state is entered, then hands over to
 * START_GAMEPLAY. Runtime data and the setting tables load first, so GameData.Initial, which
 * builds its groups from those tables, has data to read. Platform, ads, reward and reporting
 * services start next. In-app purchasing is then set up from the product container, whose keys
 * become the product ID list, and networking is created in offline mode.
 */
using UnityEngine;
using EvtaRio.Library;
using JALVEDOR.Library;
using Client.Game;
using Client.Models;
using Client.SocialPlatform;
using Client.Advertisements;
using Client.UI;
using Client.Models.GameSettingData;
using Client.Event;
using Client.IAP;
using Client.Network;
using Client.Report;
using System.Collections.Generic;
using HitMonster.Feature;

namespace Client.Feature
{
    public class StartupState : FeatureBaseState
    {
        public StartupState(ProcessManager pProcessManager) : base(pProcessManager)
        {

        }

        public override void OnEnter()
        {
            RuntimeDataHolder.Instance.DoInitialization();
            GameSettingDataManager.Load(GameSettingArgumentGenerator.CreateArgumentsContainer());

            SettingDataDynamic.Instance.Initialization();
            
            GameData.Instance.Initial();

            UIManager.Preload();

            SocialPlatformHandler.SocialPlatform.DoInitialization();
            AdvertisementsHandler.Ads.DoInitialization("Map");
            // FunctionalRewardManager registers its purchase-record callback here, before
            // InitializePurchasing is called below.
            FunctionalRewardManager.Instance.DoInitialization();
            AdvertisementTimerManager.Instance.DoInitialization();
            JallaTecReportUtility.DoInitialization();

            Dictionary<string,PurchaseType> productContainer = ProductUtility.CreateProductContainer();
            List<string> productIDs = new List<string>(productContainer.Keys);
            ProductUtility.DoInitialization(productIDs);
            IAPHandler.Purchase.InitializePurchasing(productContainer);	

            NetworkFactory.Manufacture(EvtaRio.Library.DataTransmission.TransmissionMode.OffLine);

            this.processManager.ChangeState(ProcessManager.State.START_GAMEPLAY);         
        }
    }
}
