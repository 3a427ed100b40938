/*
 * Tutorial that steps through ExplainType pages, showing three matching child objects for each,
 * and also shows both gamepads' battery levels. At first Ok moves forward one page. Reaching
 * useSkill ends the introduction: it reveals the arrows, relabels OK, and in Kinect mode
 * subscribes the triggers. After that, left and right browse pages between the first value and
 * useSkill, and Ok closes. Left and Right do the browsing on PC, and the L2 and R2 events do it on
 * Kinect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Explain : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_Explain", flag);
	}
	public static UI_Explain GetMe()
	{
        return (UI_Explain)BaseUI.getMe("UI_Explain");
	}
	public override void Start()
	{
		this.about = base.transform.Find("Content/About");
		this.introduction = base.transform.Find("Content/Introduction/Step");
		this.hintImage = base.transform.Find("Content/HintImage");
		this.leftMove = base.transform.Find("Content/Introduction/LeftMove");
		this.rightMove = base.transform.Find("Content/Introduction/RightMove");
        this.leftMove.gameObject.SetActive(false);
        this.rightMove.gameObject.SetActive(false);
        this.leftBatteryLevel = base.transform.Find("Content/LeftBatteryLevel");
        this.rightBatteryLevel = base.transform.Find("Content/RightBatteryLevel");
        base.Start();
		// type is still its default value here, so the first page shown is the default branch of
		// DisplayExplain.
		DisplayExplain(type);
        DisplayGamepadBatteryLevel();
    }
	private void RegisterDelegate()
	{
		keyMgr.leftGamepadL2KeyDownAction += this.L2KeyDown;
		keyMgr.rightGamepadR2KeyDownAction += this.R2KeyDown;
	}
    private void DeleteDelegate()
    {
        keyMgr.leftGamepadL2KeyDownAction -= this.L2KeyDown;
        keyMgr.rightGamepadR2KeyDownAction -= this.R2KeyDown;
    }
	private void R2KeyDown()
	{
		if (!this.isIntroductionEnd)
		{
			return;
		}
		// Browsing is clamped: R2 stops at useSkill, and L2 stops at the enum's zero value.
		if (this.type == ExplainType.useSkill)
		{
			return;
		}
		this.type++;
		this.DisplayExplain(this.type);
	}
	private void L2KeyDown()
	{
        if (!this.isIntroductionEnd)
		{
			return;
		}
		if (this.type == default(ExplainType))
		{
			return;
		}
		this.type--;
		this.DisplayExplain(this.type);
	}
	public override bool Left()
	{
        // Only PC mode browses through Left and Right. Kinect browses through the trigger
        // delegates, and other modes cannot browse after the introduction.
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            L2KeyDown();
        }

		return false;
	}
	public override bool Right()
	{
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            R2KeyDown();
        }

		return false;
	}
	public override bool Ok()
	{
		if (this.isIntroductionEnd)
		{
			Close();
		}
		else
		{
			// No bound check is needed: when type reaches useSkill, DisplayExplain sets
			// isIntroductionEnd, so the next Ok closes instead.
			this.type++;
			this.DisplayExplain(this.type);
		}
		return false;
	}
	public override bool onBack()
	{
        Close();
        return base.onBack();
	}
	private void DisplayExplain(ExplainType type)
	{
		// These are the default pages, used for any type without its own case, including the
		// starting value. Every Find must succeed, or the SetActive calls below throw.
		Transform stepAbout = this.about.Find("XvLi");
		Transform stepIntroduction = this.introduction.Find("Btn_XvLi/ui_texiao");
		Transform stepHintImage = this.hintImage.Find("XvLi");
		switch (type)
		{
		case ExplainType.jiaSu:
			stepIntroduction = this.introduction.Find("Btn_JiaSu/ui_texiao");
			stepAbout = this.about.Find("JiaSu");
			stepHintImage = this.hintImage.Find("JiaSu");
			break;
		case ExplainType.falseStart:
			stepIntroduction = this.introduction.Find("Btn_FalseStart/ui_texiao");
			stepAbout = this.about.Find("FalseStart");
			stepHintImage = this.hintImage.Find("FalseStart");
			break;
		case ExplainType.useSkill:
			stepIntroduction = this.introduction.Find("Btn_UseSkill/ui_texiao");
			stepAbout = this.about.Find("UseSkill");
			stepHintImage = this.hintImage.Find("UseSkill");
			if (!isIntroductionEnd)
			{
				this.leftMove.gameObject.SetActive(true);
				this.rightMove.gameObject.SetActive(true);
				isIntroductionEnd = true;
				// Runs once, when useSkill is first reached: after this Ok closes the screen, and
				// the trigger handlers are registered at most once.
				base.transform.Find("Content/OK/Text").GetComponent<Text>().text = "退出";
                if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
                {
                    RegisterDelegate();
                } 
			}
			break;
		}
		// The last* fields are null on the first call. Afterwards they hold the previous page,
		// which is hidden before the new one is shown.
		if (this.lastAbout != null)
		{
			this.lastAbout.gameObject.SetActive(false);
		}
		if (this.lastIntroduction != null)
		{
			this.lastIntroduction.gameObject.SetActive(false);
		}
		if (this.lastHintImage != null)
		{
			this.lastHintImage.gameObject.SetActive(false);
		}
		stepAbout.gameObject.SetActive(true);
		stepIntroduction.gameObject.SetActive(true);
		stepHintImage.gameObject.SetActive(true);
		this.lastAbout = stepAbout;
		this.lastIntroduction = stepIntroduction;
		this.lastHintImage = stepHintImage;
	}
	private void Close()
	{
        ShowOrHide(false);
        // Removing delegates that were never added is a no-op in C#, so this is fine outside
        // Kinect mode or before the introduction ends.
        DeleteDelegate();
    }
    public void DisplayGamepadBatteryLevel()
    {
        leftBatteryLevel.Find("TexDianLiang").GetComponent<Text>().text = ShouBingSDK.leftGamepadBatteryLevel.ToString() + "%";
        rightBatteryLevel.Find("TexDianLiang").GetComponent<Text>().text = ShouBingSDK.rightGamepadBatteryLevel.ToString() + "%";
        // The percentage is scaled to the Image's 0–1 fill range: a level of 45 gives a fillAmount
        // of 0.45.
        leftBatteryLevel.Find("BatteryLevel/Dianliang").GetComponent<Image>().fillAmount = ShouBingSDK.leftGamepadBatteryLevel * 0.01f;
        rightBatteryLevel.Find("BatteryLevel/Dianliang").GetComponent<Image>().fillAmount = ShouBingSDK.rightGamepadBatteryLevel * 0.01f;
    }
    private Transform about;
	private Transform introduction;
	private Transform hintImage;
	private Transform lastAbout;
	private Transform lastIntroduction;
	private Transform lastHintImage;
	private Transform leftMove;
	private Transform rightMove;
	private ExplainType type;
	private bool isIntroductionEnd;

    private Transform leftBatteryLevel;
    private Transform rightBatteryLevel;
}
