using UnityEngine;

/// <summary>
/// The game's analytics reporting (fights, purchases). The analytics service is not part of this
/// build, so each report only writes the event to the log.
/// </summary>
public class DataAnalysisManager
{
    public static readonly DataAnalysisManager SharedInstance = new DataAnalysisManager();

    public void OnLevelCompleted(int level)
    {
        Debug.Log("DataAnalysis OnLevelCompleted: " + level);
    }

    public void SetCurrentMaxLevel(int level)
    {
        Debug.Log("DataAnalysis SetCurrentMaxLevel: " + level);
    }

    public void OnPVPCompleted()
    {
        Debug.Log("Analytics PVP completed");
    }

    public void OnPVPFailed()
    {
        Debug.Log("Analytics PVP failed");
    }

    public void OnChargeRequest(string orderId, string productId, float price, string currency, int diamond, string paymentType)
    {
        Debug.Log("Analytics charge request: " + orderId + ", " + productId + ", " + price + ", " + currency + ", " + diamond + ", " + paymentType);
    }

    public void OnChargeSuccess(string orderId)
    {
        Debug.Log("Analytics charge success: " + orderId);
    }
}
