/*
 * Screen that ignores Ok and, on Back, hides itself before passing Back on to BaseUI.
 */
using UnityEngine;

public class UI_Buy : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_Buy", flag);
	}
	public static UI_Buy GetMe()
	{
        return (UI_Buy)BaseUI.getMe("UI_Buy");
	}
	public override bool onEnter()
	{
		return base.onEnter();
	}
	public override bool Ok()
	{
		return false;
	}
	public override bool onBack()
	{
        ShowOrHide(false);
        return base.onBack();
	}
}
