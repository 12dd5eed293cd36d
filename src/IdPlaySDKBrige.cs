using UnityEngine;

/// <summary>
/// The bridge to the IdPlay SDK. The SDK is not part of this build, so each call only writes what it
/// hands on to the log.
/// </summary>
public static class IdPlaySDKBrige
{
    public static void SetServer(string serverId, string serverUrl)
    {
        Debug.Log("IdPlay SetServer: " + serverId + ", " + serverUrl);
    }

    public static void OnPassStage(int stage)
    {
        Debug.Log("IdPlay OnPassStage: " + stage);
    }

    public static void OnPurchase(string amount)
    {
        Debug.Log("IdPlay OnPurchase: " + amount);
    }
}
