/*
 * Polls pad battery levels every ten seconds and shows a one-time low-battery hint for each pad at
 * a level of 25 or below. Once a hint flag is set it is never cleared here, and polling stops
 * after both hints have been shown. The timer starts at 13, above the 10-second threshold, so the
 * first request goes out on the first frame.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 显示手柄的电池用量
/// </summary>
public class GamepadBatteryLevel:Singleton< GamepadBatteryLevel>
{
    private float m_time = 13;
    //是否已显示左手柄电池提示
    private static bool isDisplayLeftGamepadBatteryLevelHint = false;
    //是否已显示右手柄电池提示
    private static bool isDisplayRightGamepadBatteryLevelHint = false;


    private void Awake()
    {
        DontDestroyOnLoad(this);/*切换场景时不销毁自身*/
    }
    private void Update()
    {
        FixedUpdate_dianchi();
    }
    private static void DisplayLeftGamepadBatteryLevel()
    {
        // Any battery panel already open is hidden before the left hint is shown, so only one hint
        // is on screen at a time.
        if (ShouBingSDK.leftGamepadBatteryLevel <= 25 && !isDisplayLeftGamepadBatteryLevelHint)
        {
            isDisplayLeftGamepadBatteryLevelHint = true;
            if (UI_BatteryLevel.GetMe() != null)
            {
                UI_BatteryLevel.ShowOrHide(false, GamepadBatteryLevelHintType.normal);
            }
            UI_BatteryLevel.ShowOrHide(true, GamepadBatteryLevelHintType.leftHint);
        }
    }
    private static  void DisplayRightGamepadBatteryLevelHint()
    {
        if (ShouBingSDK.rightGamepadBatteryLevel <= 25 && !isDisplayRightGamepadBatteryLevelHint)
        {
            isDisplayRightGamepadBatteryLevelHint = true;
            if (UI_BatteryLevel.GetMe() != null)
            {
                UI_BatteryLevel.ShowOrHide(false, GamepadBatteryLevelHintType.normal);
            }
            UI_BatteryLevel.ShowOrHide(true, GamepadBatteryLevelHintType.rightHint);
        }
    }
    private void FixedUpdate_dianchi()
    {
        if (isDisplayLeftGamepadBatteryLevelHint&& isDisplayRightGamepadBatteryLevelHint)
        {
            return;
        }
        // Accumulates frame time until ten seconds pass, then requests fresh levels.
        m_time += Time.deltaTime;
        if (m_time>=10)
        {
            m_time = 0;
            ShouBingSDK.getbattery();
            // Levels are checked two seconds after the request, giving the SDK time to update
            // them. While the left hint is up, the right one waits for a later check.
            DOVirtual.DelayedCall(2f, () =>
            {
                DisplayLeftGamepadBatteryLevel();
                if (UI_BatteryLevel.GetMe() == null) DisplayRightGamepadBatteryLevelHint();
            });
        }
    }

}
