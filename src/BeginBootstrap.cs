/*
 * Starts the title scene: turns on analytics logging, reports the game start and, after 2 s, hides
 * the Android splash and plays the begin music. On the first run the static flag connects the
 * gamepad SDK, loads data and shows mode selection. Later loads of the scene show the begin screen
 * for the current gamepad type instead.
 */
using DG.Tweening;
using UnityEngine;

public class BeginBootstrap : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene reloads for the life of the process.
    /// </summary>
    private static bool open = false;

    private void Start()
    {
        Umeng.Analytics.SetLogEnabled(true);
        Singleton<UmengAgent>.getMe().OnGameStart();
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        DG.Tweening.DOVirtual.DelayedCall(2f, delegate
        {
            currentActivity.Call("HideSplash");
            Singleton<musicMgr>.instance.PlayMusic("bgm_Begin", SceneType.bgm);
        });
        if (!open)
        {
            MonoSingleton<LianJieAndroid>.Get();
            MonoSingleton<ShouBingSDK>.Ins.lianjie();
            DataMgr.GetMe().DataInit();
            UI_SelectGameModel.ShowOrHide(true);
            open = true;
            return;
        }
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            UI_Begin_RC.ShowOrHide(true);
        }
        else if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
        {
            UI_Begin.ShowOrHide(true);
        }
    }
    
}
