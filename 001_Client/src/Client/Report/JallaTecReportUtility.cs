/*
 * Builds analytics reports for a single purchase table and forwards them to the SDK wrapper.
 * DoInitialization initializes the SDK and then pulls cloud configuration for the default
 * language. The user id in every report is read from the SDK instance. The three Create methods
 * fill the fields they don't use with NONE or -1 and all go through one formatter. That formatter
 * puts the shared user, platform and time prefix in front of the purchase fields, and the caller
 * then hands the finished report to SendReport.
 */
using System;

namespace Client.Report
{
	public class JallaTecReportUtility
	{
		private const string DEFAULT_LANGUAGE = "en";
		private const string TABLE_PURCHASES = "kickmonster_purchase";

		public static void DoInitialization()
		{
			CMPlaySDKUtils.Initialize();
			InitializeLanguage();
		}

		private static void InitializeLanguage()
		{
			SwitchLanguage(DEFAULT_LANGUAGE);
		}

		public static void SwitchLanguage(string pCurrentLanguage)
		{
			CMPlaySDKUtils.Instance.PullCloudConfigData(pCurrentLanguage);
		}

		public static string GetUserId() {
			return CMPlaySDKUtils.Instance.getDeviceId();
		}
		
		public static JallaTecReport CreateBuySituationReport(BuyMotivation pSituation)
		{
			// Only the motivation matters here. Item index -1 is written as order_detail=0 because
			// the formatter adds one.
			string reportData = CreatePurchaseReportData(pSituation, GoodsInteraction.NONE, -1, PurchaseStep.NONE, PurchaseFlag.NONE, string.Empty);
			return new JallaTecReport(TABLE_PURCHASES, reportData);
		}

		public static JallaTecReport CreateInteractionReport(GoodsInteraction pInteraction, int pItemIndex)
		{
			string reportData = CreatePurchaseReportData(BuyMotivation.NONE, pInteraction, pItemIndex, PurchaseStep.NONE, PurchaseFlag.NONE, string.Empty);
			return new JallaTecReport(TABLE_PURCHASES, reportData);
		}

		/// <summary>
		/// With the default empty order id the payload ends in "order_id=" with no value.
		/// </summary>
		public static JallaTecReport CreatePurchaseReport(int pItemIndex, PurchaseStep pStep, bool pIsFirstPurchase, string pOrderId = "")
		{
			PurchaseFlag flag = GetPurchaseFlag(pIsFirstPurchase);
			string reportData = CreatePurchaseReportData(BuyMotivation.NONE, GoodsInteraction.NONE, pItemIndex, pStep, flag, pOrderId);
			return new JallaTecReport(TABLE_PURCHASES, reportData);
		}
		
		private static string CreatePurchaseReportData(BuyMotivation pSituation, GoodsInteraction pInteraction, int pItemIndex, PurchaseStep pStep, PurchaseFlag pFlag, string pOrderId)
		{
			string dataReport = CreateSharedReportData();
			// Enums are written as their integer values and the item index is shifted up by one.
			// For example, index 2 with step 1 gives "&order_detail=3&order_status=1", appended
			// after the shared prefix.
			dataReport = string.Format("{0}&scenes={1}&action={2}&order_detail={3}&order_status={4}&source_type={5}&order_id={6}", 
				dataReport, (int)pSituation, (int)pInteraction, pItemIndex + 1, (int)pStep, (int)pFlag, pOrderId);
			return dataReport;
		}

		private static string CreateSharedReportData()
		{
			return string.Format("user_id={0}&type={1}&uptime={2}", GetUserId(), GetPlatformType(), GetUnixTimestamp());
		}

		private static string GetPlatformType()
		{
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
			{
				return "Andriod";
			}
			
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
			{
				return "iOS";
			}

			// Any other runtime platform, the editor included, sends an empty type.
			return string.Empty;
		}

		private static int GetUnixTimestamp()
		{
			// Seconds since the Unix epoch. The epoch is shifted into local time, so subtracting
			// it from the local clock cancels the time-zone offset.
			DateTime zeroTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			return (int)(DateTime.Now - zeroTime).TotalSeconds;
		}

		private static PurchaseFlag GetPurchaseFlag(bool pIsFirstPurchase)
		{
			if (pIsFirstPurchase)
			{
				return PurchaseFlag.FIRST_PURCHASE;
			}

			return PurchaseFlag.NOT_FIRST_PURCHASE;
		}

		public static void SendReport(JallaTecReport pReport)
		{
			// Only the table name and payload are forwarded; delivery is left to the SDK.
			CMPlaySDKUtils.Instance.ReportData(pReport.TableName, pReport.Data);
		}
	}
}
