/*
 * Confirmation dialog. Its message and callbacks come from a static MessageTip that ShowOrHide
 * stores before the panel opens. Start writes the message and shows one of two button pairs by
 * gamepad type. Ok runs Yes and onBack runs No; each invokes its callback if set, then closes the
 * dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class UI_Notice : BaseUI
{
    static MessageTip _tip;
    Button but_yes, but_no;
    /// <summary>
    /// new MessageTip() is allowed as a default only for a value type, so an omitted tip is a
    /// default struct with no callbacks.
    /// </summary>
    public static void ShowOrHide(bool flag, MessageTip tip = new MessageTip())
    {
        _tip = tip;
        ShowOrHide(UIname, flag);
    }

    public static UI_Notice GetMe()
    {
        return (UI_Notice)getMe(UIname);
    }
    public override void Start()
    {
        base.Start();
        transform.Find("BG/Text").GetComponent<Text>().text = _tip.Msg;
        // For any other gamepadType, all four buttons keep their scene state.
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
        {
            transform.Find("BG/But_no").gameObject.SetActive(true);
            transform.Find("BG/But_yes").gameObject.SetActive(true);
            transform.Find("BG/But_no_RC").gameObject.SetActive(false);
            transform.Find("BG/But_yesRC").gameObject.SetActive(false);
        }
        else if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            transform.Find("BG/But_no").gameObject.SetActive(false);
            transform.Find("BG/But_yes").gameObject.SetActive(false);
            transform.Find("BG/But_no_RC").gameObject.SetActive(true);
            transform.Find("BG/But_yesRC").gameObject.SetActive(true);
        }
    }
    public override bool Ok()
    {
        Yes();
        return false;
    }
    private static string UIname = "UI_Notice";

    public override bool onBack()
    {
        No();
        return true;
    }

    void No()
    {
        _tip.No?.Invoke();
        ShowOrHide(false);
    }
    void Yes()
    {
        _tip.Ok?.Invoke();
        ShowOrHide(false);
    }
}
