using UnityEngine;

/// <summary>
/// A MonoBehaviour with a game id field and a game key field, an Awake hook, a static Login and a
/// pause handler, none of whose bodies change any state.
/// </summary>
public class Tp2SDKBrige :MonoBehaviour {

    private int game_id;
    private string game_key = string.Empty;

    private void Awake()
    {
    }
    public static void Login(int worldId, string userId, string heroId)
    {
        int game_id = 99;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause == false)
            return;
    }
}
