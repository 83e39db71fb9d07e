/*
 * Links the player's save to a social-platform account, or shows the already-linked ID for
 * support. Show branches on whether the runtime player data has an ID: with none it runs the
 * log-in flow and hands the returned platform ID to cloud restore; with one it opens a confirm
 * dialog that is given OnCopyMyId as its callback. Results reach the rest of the game only through
 * the shared RuntimeDataHolder player data and EventCenter save events.
 */
using EvtaRio.Library;

namespace Client.UI
{
    public class FacebookConnectUtility
    {
        public static void Show()
        {
            if (string.IsNullOrEmpty(Singleton<Models.RuntimeDataHolder>.Instance.PlayerData.ID))
            {
                OnFBConnect(null);
            }
            else
            {
                string recoveryFormat = LocalizationManager.Instance.GetLocalizedString(40012);
                // Text 40012 is used as a format string, with the player ID filling {0}.
                string recoveryContent = string.Format(recoveryFormat, Singleton<Models.RuntimeDataHolder>.Instance.PlayerData.ID);
                string recoveryCancel = LocalizationManager.Instance.GetLocalizedString(40013);

                UIManager.ShowConfirmUI(ConfirmUI.UIType.OKCANCEL, recoveryContent, null, OnCopyMyId, recoveryCancel, null, null);
            }
        }

        private static void OnFBConnect(object pParameter)
        {
            // 40005 is the text shown after the processor succeeds and 40006 the text shown if it
            // throws.
            DoSocialPlatformLogIn(40005, 40006, pSocialPlatformId =>
            {
                Models.CloudDataHelper.Restore(pSocialPlatformId, pPlayerData =>
                {
                    // When restore yields null, the current local data takes the platform ID and
                    // goes through a full save; otherwise the restored data replaces the local
                    // data and is saved only locally.
                    if (pPlayerData == null)
                    {
                        Singleton<Models.RuntimeDataHolder>.Instance.PlayerData.SetID(pSocialPlatformId);
                        EventCenter.Notify(Event.GameEvent.SAVE_PLAYER_DATA);
                    }
                    else
                    {
                        Singleton<Models.RuntimeDataHolder>.Instance.SetPlayerData(pPlayerData);
                        EventCenter.Notify(Event.GameEvent.ONLY_SAVE_TO_LOCAL_DATA);
                    }
                });
            });
        }

        private static void DoSocialPlatformLogIn(int pSuccessTextID, int pFailTextID, System.Action<string> pSuccessProcessor)
        {
            SocialPlatform.SocialPlatformHandler.SocialPlatform.LogIn(pSocialPlatformId =>
            {
                // A null or empty platform ID counts as a failed log-in: text 40011 is shown and
                // the success processor is never called.
                if(string.IsNullOrEmpty(pSocialPlatformId))
                {
                    UIService.ShowConfirmUI(40011);
                    return;
                }

                // Only exceptions thrown while the processor runs on this call stack are caught.
                // They are logged and turned into the fail text, and the success text is then
                // skipped.
                try
                {
                    if(null != pSuccessProcessor)
                    {
                        pSuccessProcessor(pSocialPlatformId);
                    }
                }
                catch(System.Exception e)
                {
                    UnityEngine.Debug.LogError(e.ToString());
                    UIService.ShowConfirmUI(pFailTextID);
                    return;
                }

                UIService.ShowConfirmUI(pSuccessTextID);
            });
        }

        private static void OnCopyMyId(object pParameter)
        {
            string userReport = GetUserReport();
            UniClipboard.SetText(userReport);
            UIManager.ShowTipsUI(TipsUI.UIType.NORMAL_IN_CENTER, LocalizationManager.Instance.GetLocalizedString(40014), 0.5f);
        }

        /// <summary>
        /// Placeholders in order: player ID, device ID, device model, operating system.
        /// </summary>
        private const string USER_REPORT_FORMAT = "Player ID: {0}\nDevice ID: {1}\nDevice Model: {2}\nOS: {3}";
        private static string GetUserReport()
        {
            string playerId = Singleton<Models.RuntimeDataHolder>.Instance.PlayerData.ID;
            string deviceId = CMPlaySDKUtils.Instance.getDeviceId();
            string deviceModel = UnityEngine.SystemInfo.deviceModel;
            string operatingSystem = UnityEngine.SystemInfo.operatingSystem;

            return string.Format(USER_REPORT_FORMAT, playerId, deviceId, deviceModel, operatingSystem);
        }
    }
}
