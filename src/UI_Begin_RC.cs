/*
 * Title screen variant that starts on Ok and asks for confirmation before quitting on Back.
 * BeginGame plays the intro animation and opens the loading screen shortly before the animation
 * ends; this screen is not hidden here.
 */
using UnityEngine;

public class UI_Begin_RC : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_Begin_RC", flag);
	}
	public override bool onBack()
	{
		if (this.isBegin)
		{
			return false;
		}
		this.ExitGame();
		return true;
	}
	public override void Start()
	{
		base.Start();
	}
	public override bool Ok()
	{
		if (this.isBegin)
		{
			return false;
		}
		this.BeginGame();
		// BeginGame runs before the base Ok_down handling, and its result is passed back.
		return base.Ok_down();
	}
    
	private void BeginGame()
	{
		Singleton<musicMgr>.getMe().PlaySound("gameStart", SceneType.commen, 1f);
        // This and the sound run before the isBegin guard, so every Ok reaches them.
        Singleton<GamepadBatteryLevel>.getMe();
		if (this.isBegin)
		{
			return;
		}
		this.isBegin = true;
		Animator animator = base.transform.Find("BG/Begin/Image").GetComponent<Animator>();
		animator.enabled = true;
		DG.Tweening.DOVirtual.DelayedCall(animator.GetCurrentAnimatorStateInfo(0).length - 0.1f, delegate
		{
            UI_Loading.ShowOrHide(true, 1);
		}, true);
	}
	private void ExitGame()
	{
		MessageTip messageTip = default(MessageTip);
		messageTip.Msg = "要退出游戏吗?";
		messageTip.Ok = delegate
		{
			Application.Quit();
		};
		UI_Notice.ShowOrHide(true, messageTip);
	}
	private bool isBegin;
}
