/*
 * Starts an Umeng Analytics session with the app key and channel in Start, then sends GameStart
 * and GameOver events when the game calls the matching methods.
 */
using UnityEngine;

public class UmengAgent : Singleton<UmengAgent>
{
    public string appKey = "YOUR_UMENG_APP_KEY";
    public string channelId = "holyblade";

    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, channelId);
    }
    public void OnGameStart()
    {
        Debug.Log("启动时发送");
        Umeng.Analytics.Event("GameStart");
    }

    public void OnGameOver()
    {
        Umeng.Analytics.Event("GameOver");

    }

}
