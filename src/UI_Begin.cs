/*
 * Title screen that starts a match: on PC by Ok, on gamepads by holding both triggers at once. On
 * gamepad modes, Start subscribes four handlers to keyMgr's static trigger events, switches to
 * P1vsP2, and opens the connection screen once per process. The handler names are crossed: the
 * left L2 events set isR2KeyDown and the right R2 events set isL2KeyDown, but a start needs both
 * anyway. BeginGame plays the intro animation, then unsubscribes, hides this screen and opens
 * loading.
 */
using DG.Tweening;
using UnityEngine;

public class UI_Begin : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_Begin", flag);
	}
	public static UI_Begin GetMe()
	{
        return (UI_Begin)BaseUI.getMe("UI_Begin");
	}
	public override bool onBack()
	{
		// Once the start animation is running, Back is swallowed instead of offering to quit.
		if (this.isBegin)
		{
			return false;
		}
        ExitGame();
		return true;
	}
	public override void Start()
	{
		base.Start();
        // PC mode uses Ok instead of triggers, so it gets no trigger subscriptions and no
        // connection screen.
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC) { return; }
        RegisterAction();
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
        // Static flag, so reopening the title screen later does not show the connection screen
        // again.
        if (!isshowConnect)
        {
            isshowConnect = true;
            UI_ConnectionGamepad.ShowOrHide(true);
        }
    }
	public override bool Ok()
	{
		if (this.isBegin)
		{
			return false;
		}
        // Gamepad modes ignore Ok here; they start only through IsStartGame.
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
		    BeginGame();
		return false;
	}
	private void BeginGame()
	{
		// The sound plays before the isBegin guard, so a repeated call replays it even though the
		// start runs once.
		Singleton<musicMgr>.getMe().PlaySound("gameStart", SceneType.commen, 1f);
		if (this.isBegin)
		{
			return;
		}
		this.isBegin = true;
		Animator animator = base.transform.Find("BG/Begin/Image").GetComponent<Animator>();
		animator.enabled = true;
		// The callback fires 0.1 s before the animation's current state ends, with DOTween
		// ignoring time scale. Handlers are removed there, so trigger presses during the animation
		// still reach BeginGame but stop at the guard.
		DOVirtual.DelayedCall(animator.GetCurrentAnimatorStateInfo(0).length - 0.1f, delegate
		{
            DeleteAction();
			UI_Begin.ShowOrHide(false);
			UI_Loading.ShowOrHide(true, 1);
		}, true);
        ShouBingSDK.getbattery();
    }
	private void R2KeyDown()
	{
        // Trigger presses are ignored while the connection screen is open, since it uses the same
        // triggers for pairing.
        if (UI_ConnectionGamepad.GetMe() != null)
            return;
		this.isR2KeyDown = true;
		this.IsStartGame();
	}
	private void R2KeyUp()
	{
        this.isR2KeyDown = false;
	}
	private void L2KeyDown()
	{
        if (UI_ConnectionGamepad.GetMe() != null)
            return;
		this.isL2KeyDown = true;
		this.IsStartGame();
	}
	private void L2KeyUp()
	{
        this.isL2KeyDown = false;
	}
	private void IsStartGame()
	{
		// Each key-down checks both flags, so the match starts on whichever trigger is pressed
		// second while the other is still held.
		if (this.isR2KeyDown && this.isL2KeyDown)
		{
			this.BeginGame();
		}
	}
    private void ExitGame()
    {
        MessageTip messageTip = default(MessageTip);
        messageTip.Msg = "要退出游戏吗?";
        messageTip.Ok = delegate
        {
            Singleton<UmengAgent>.getMe().OnGameOver();
            Application.Quit();
        };
        UI_Notice.ShowOrHide(true, messageTip);
    }
    private void DeleteAction()
    {
        keyMgr.leftGamepadL2KeyDownAction -= this.R2KeyDown;
        keyMgr.leftGamepadL2KeyUpAction -= this.R2KeyUp;
        keyMgr.rightGamepadR2KeyDownAction -= this.L2KeyDown;
        keyMgr.rightGamepadR2KeyUpAction -= this.L2KeyUp;
    }
    private void RegisterAction()
    {
        keyMgr.leftGamepadL2KeyDownAction += this.R2KeyDown;
        keyMgr.leftGamepadL2KeyUpAction += this.R2KeyUp;
        keyMgr.rightGamepadR2KeyDownAction += this.L2KeyDown;
        keyMgr.rightGamepadR2KeyUpAction += this.L2KeyUp;
    }
	private bool isBegin;
    private static bool isshowConnect;
	private bool isR2KeyDown;
	private bool isL2KeyDown;
}
