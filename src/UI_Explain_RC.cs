/*
 * Tutorial that steps through ExplainType pages, showing the matching About, Introduction and
 * HintImage children for each. It has no battery display and no trigger subscriptions. Ok moves
 * forward until useSkill ends the introduction. After that, Left and Right browse pages in every
 * gamepad mode, and Ok or Back closes the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Explain_RC : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_Explain_RC", flag);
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
		base.Start();
		// The first page shown is the default branch, because type has not been set yet.
		DisplayExplain(type);
    }
	private void R2KeyDown()
	{
		if (!this.isIntroductionEnd)
		{
			return;
		}
		// Forward browsing stops at useSkill; backward browsing in L2KeyDown stops at the enum's
		// zero value.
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
		// Unlike UI_Explain, there is no gamepad-type check, so Left and Right browse in any mode
		// once the introduction ends.
		L2KeyDown();

		return false;
	}
	public override bool Right()
	{
        R2KeyDown();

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
			// No bound check is needed, because reaching useSkill sets isIntroductionEnd and the
			// next Ok closes the screen.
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
		// These are the default pages, used for any type without its own case. A missing child
		// makes the SetActive calls below throw.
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
			// Runs only the first time useSkill is shown: it reveals the arrows, unlocks browsing
			// and turns OK into an exit.
			if (!isIntroductionEnd)
			{
				this.leftMove.gameObject.SetActive(true);
				this.rightMove.gameObject.SetActive(true);
				isIntroductionEnd = true;
				base.transform.Find("Content/OK/Text").GetComponent<Text>().text = "退出";
			}
			break;
		}
		// Null before the first page. After that it holds the previous page, which is hidden so
		// that only one set shows.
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
        // Only hides the screen; this variant registers no delegates, so there is nothing to
        // remove.
        ShowOrHide(false);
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
}
