/*
 * Shows a low-battery warning for the left or right gamepad, or just a countdown for the normal
 * type, and closes itself when the countdown runs out. ShowOrHide stores the hint type in a static
 * field, and Display reads it when Start runs. Start caches the two hint panels and the time
 * label. FixedUpdate then counts down whole seconds, and Ok or Back can close the screen early.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_BatteryLevel : BaseUI
{
	public static void ShowOrHide(bool flag, GamepadBatteryLevelHintType type = GamepadBatteryLevelHintType.normal)
	{
        BaseUI.ShowOrHide("UI_BatteryLevel", flag);
		hintType = type;
	}
	public static UI_BatteryLevel GetMe()
	{
        return (UI_BatteryLevel)BaseUI.getMe("UI_BatteryLevel");
	}
	public override void Start()
	{
		base.Start();
		leftHint = base.transform.Find("Content/LeftHint");
		rightHint = base.transform.Find("Content/RightHint");
		timeText = base.transform.Find("Content/Time").GetComponent<Text>();
		timeText.text = maxTime.ToString();
		this.Display();
	}
	public override bool Ok()
	{
        ShowOrHide(false, GamepadBatteryLevelHintType.normal);
		return false;
	}
    public override bool onBack()
    {
        ShowOrHide(false, GamepadBatteryLevelHintType.normal);
        return false;
    }
	private void FixedUpdate()
	{
		// In FixedUpdate, Time.deltaTime is the fixed step, so this adds up real seconds.
		// Resetting to zero instead of subtracting 1 drops any overshoot past the second.
		time += Time.deltaTime;
		if (time >= 1f)
		{
			time = 0f;
			this.maxTime -= 1f;
			// With maxTime starting at 5, the label shows 5, then 4, 3, 2, 1, and the screen
			// closes on the fifth elapsed second instead of showing 0.
			if (this.maxTime <= 0f)
			{
                ShowOrHide(false);
				return;
			}
			timeText.text = maxTime.ToString();
		}
	}
	private void Display()
	{
		// Both panels are hidden first, so at most one shows; the normal type shows neither.
		leftHint.gameObject.SetActive(false);
		rightHint.gameObject.SetActive(false);
		switch (hintType)
		{
		case GamepadBatteryLevelHintType.leftHint:
			leftHint.Find("Text").GetComponent<Text>().text = "手柄仅剩" + ShouBingSDK.leftGamepadBatteryLevel.ToString() + "%电量\n请及时充电";
			leftHint.gameObject.SetActive(true);
			return;
		case GamepadBatteryLevelHintType.rightHint:
			rightHint.Find("Text").GetComponent<Text>().text = "手柄仅剩" + ShouBingSDK.rightGamepadBatteryLevel.ToString() + "%电量\n请及时充电";
			rightHint.gameObject.SetActive(true);
			return;
		default:
			return;
		}
	}
	private Transform leftHint;
	private Transform rightHint;
    private Text timeText;
	private float time;
	private float maxTime = 5f;
    /// <summary>
    /// Static, so it persists across instances of the screen and is read by whichever instance runs
    /// Display next.
    /// </summary>
    private static GamepadBatteryLevelHintType hintType;
}
