/*
 * Builds JallaTecReport objects for purchase steps, buy situations and goods interactions, then
 * sends them through JallaTecReportUtility. Initialization happens once in Awake, before any button
 * can send. Each send is echoed to an on-screen list and to the Unity console.
 */
using UnityEngine;
using System.Text;
using Client.Report;

public class TestCMPlaySDK : MonoBehaviour
{
    private const int BUTTON_HEIGHT = 30;

    private StringBuilder stringBuilder = new StringBuilder();

    private void Awake()
    {
       JallaTecReportUtility.DoInitialization();
    }

    private void OnGUI()
    {
        GUILayout.Label("= Purchase =");
        if (GUILayout.Button("Send Transaction Success Report", GUILayout.Width(250f), GUILayout.Height(BUTTON_HEIGHT)))
        {
            // Only the success report carries a non-empty string as the last argument; the fail
            // and click reports pass an empty string.
            JallaTecReport report = JallaTecReportUtility.CreatePurchaseReport(0, PurchaseStep.TRANSACTION_SUCCESS, true, "TestOrder");
            SendReport(report);
        }
        GUILayout.Space(20f);
        
        if (GUILayout.Button("Send Transaction Fail Report", GUILayout.Width(250f), GUILayout.Height(BUTTON_HEIGHT)))
        {
            JallaTecReport report = JallaTecReportUtility.CreatePurchaseReport(0, PurchaseStep.TRANSACTION_FAIL, true, string.Empty);
            SendReport(report);
        }
        GUILayout.Space(20f);
        
        if (GUILayout.Button("Send Buy Report", GUILayout.Width(250f), GUILayout.Height(BUTTON_HEIGHT)))
        {
            JallaTecReport report = JallaTecReportUtility.CreatePurchaseReport(0, PurchaseStep.CLICK, true, string.Empty);
            SendReport(report);
        }
        GUILayout.Space(20f);
        
        GUILayout.Label("= Buy Situation =");
        // Buy-situation reports take only a BuyMotivation value.
        if (GUILayout.Button("Send Open Store Report", GUILayout.Width(250f), GUILayout.Height(BUTTON_HEIGHT)))
        {
            JallaTecReport report = JallaTecReportUtility.CreateBuySituationReport(BuyMotivation.OPEN_STORE);
            SendReport(report);
        }
        GUILayout.Space(20f);
        
        if (GUILayout.Button("Send Interaction Report", GUILayout.Width(250f), GUILayout.Height(BUTTON_HEIGHT)))
        {
            // Interaction reports take a GoodsInteraction value and a number, here 0.
            JallaTecReport report = JallaTecReportUtility.CreateInteractionReport(GoodsInteraction.CLICK, 0);
            SendReport(report);
        }
        GUILayout.Space(20f);
        
        GUILayout.Label("= Debug Messages =");
        GUILayout.Label(stringBuilder.ToString());
    }

    /// <summary>
    /// Every button goes through here, so each sent report is also logged.
    /// </summary>
    private void SendReport(JallaTecReport pReport)
    {
        JallaTecReportUtility.SendReport(pReport);
        // Data is read after SendReport returns, so the log shows the report's contents after
        // sending.
        ShowDebugMessage("Send Report: " + pReport.Data);
    }

    private void ShowDebugMessage(string pMessage)
    {
        // Appended to the on-screen list and written to the console.
        stringBuilder.AppendLine(pMessage);
        Debug.Log(pMessage);
    }
}
