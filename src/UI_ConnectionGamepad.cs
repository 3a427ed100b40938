/*
 * Pairing screen that waits for the SDK to report gamepads, then asks the player to press left L2
 * and right R2. Each press fills its gauge over one second. A connection arrives either through
 * the LianJieAndroid.yes event or by polling canlianjie in Update; Success then swaps the
 * unconnect panel for the connection panel and subscribes the trigger handlers. Once both triggers
 * are pressed, it shows success and hides itself a second later. Failure undoes all of this and
 * closes the toggle and battery screens. UI_Begin ignores its own triggers while GetMe here is
 * non-null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_ConnectionGamepad : BaseUI
{
	public static void ShowOrHide(bool flag)
	{
        BaseUI.ShowOrHide("UI_ConnectionGamepad", flag);
	}
	public static UI_ConnectionGamepad GetMe()
	{
        return (UI_ConnectionGamepad)BaseUI.getMe("UI_ConnectionGamepad");
	}
	public override void Start()
	{
		base.Start();
		this.rightGamepadSucc = base.transform.Find("BG/RightGamepad/Success");
		this.leftGamepadSucc = base.transform.Find("BG/LeftGamepad/Success");
		// The gauges start empty and fill to 1 when their trigger is pressed.
		this.leftGamepadSucc.GetComponent<Image>().fillAmount = 0f;
        this.rightGamepadSucc.GetComponent<Image>().fillAmount = 0f;
        this.unconnect = base.transform.Find("BG/UNconnect");
		this.connection = base.transform.Find("BG/Connection");
		this.connectionSuccess = base.transform.Find("BG/ConnectionSuccess");

		unconnect.gameObject.SetActive(true);
		connection.gameObject.SetActive(false);
		connectionSuccess.gameObject.SetActive(false);

        LianJieAndroid.yes += GamepadLianJie;
    }
	private void Update()
	{
        // Until connected, every frame asks the SDK, so a gamepad that connected before the
        // screen opened counts without the LianJieAndroid.yes event.
        if (isConnection) { return; }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape opens the quit screen only while no gamepad is connected.
            UI_QuitGame.ShowOrHide(true);
        }
        if (ShouBingSDK.Ins.canlianjie()) GamepadLianJie();
	}
	private void RegisterDelegate()
	{
		keyMgr.leftGamepadL2KeyDownAction += this.LeftL2KeyDown;
		keyMgr.rightGamepadR2KeyDownAction += this.RightR2KeyDown;
	}
    private void DeleteDelegate()
    {
        keyMgr.leftGamepadL2KeyDownAction -= this.LeftL2KeyDown;
        keyMgr.rightGamepadR2KeyDownAction -= this.RightR2KeyDown;
    }
	public void Success()
	{
        // isConnection keeps Success and Failure from repeating; each acts only on a real change
        // of state.
        if (isConnection) { return; }
		this.unconnect.gameObject.SetActive(false);
		this.connection.gameObject.SetActive(true);
        isConnection = true;
		this.RegisterDelegate();
    }
    public void Failure()
	{
        if (!isConnection) { return; }
		this.connectionSuccess.gameObject.SetActive(false);
        isConnection = false;
		// Clearing both click flags means the player must press both triggers again after
		// reconnecting.
		this.isKeyCodeRClick = false;
		this.isKeyCodeLClick = false;
		this.leftGamepadSucc.GetComponent<Image>().fillAmount = 0f;
		this.rightGamepadSucc.GetComponent<Image>().fillAmount = 0f;
		this.unconnect.gameObject.SetActive(true);
		this.connection.gameObject.SetActive(false);
        DeleteDelegate();
        // GamepadLianJie removed this subscription on the first success, so it is added back to
        // catch the next connection.
        LianJieAndroid.yes += GamepadLianJie;

        if (UI_GamepadToggle.GetMe() != null)
        {
            UI_GamepadToggle.ShowOrHide(false);
        }
        if (UI_BatteryLevel.GetMe() != null)
        {
            UI_BatteryLevel.ShowOrHide(false);
        }
    }
	public override bool Ok()
	{
		return false;
	}
	private void RightR2KeyDown()
	{
        // The flag keeps a repeat press from restarting the fill tween or calling StartGame again.
        if (this.isKeyCodeRClick) { return; }
		this.isKeyCodeRClick = true;
		this.rightGamepadSucc.GetComponent<Image>().DOFillAmount(1f, 1f);
		this.StartGame();
	}
	private void LeftL2KeyDown()
	{
        if (this.isKeyCodeLClick) { return; }
		this.isKeyCodeLClick = true;
		this.leftGamepadSucc.GetComponent<Image>().DOFillAmount(1f, 1f);
		this.StartGame();
	}
	private void StartGame()
	{
		if (this.isKeyCodeRClick && this.isKeyCodeLClick)
		{
            connection.gameObject.SetActive(false);
			this.connectionSuccess.gameObject.SetActive(true);
			// A one-second delay, ignoring time scale, lets the success panel and the one-second
			// gauge fills show before the screen closes.
			DOVirtual.DelayedCall(1f, delegate
			{
				ShowOrHide(false);
			}, true);
        }
	}
    public override void OnDestroy()
    {
        this.DeleteDelegate();
    }

    private void GamepadLianJie()
    {
        Success();
        // Removing a handler that is not subscribed is a no-op, so this is harmless when Update
        // polling calls it.
        LianJieAndroid.yes -= GamepadLianJie;

    }

	private Transform unconnect;
	private Transform connection;
	private Transform connectionSuccess;
    private Transform rightGamepadSucc;
    private Transform leftGamepadSucc;
    private bool isKeyCodeRClick;
	private bool isKeyCodeLClick;
    private bool isConnection;
}
