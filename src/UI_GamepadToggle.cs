/*
 * Waits for the keyMgr.kinectMode event, then hides the Success child, fills the OK image over one
 * second and closes the panel a second later. The handler is attached in Start and detached in
 * OnDestroy; Ok and onBack both return false.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_GamepadToggle : BaseUI
{
    public static void ShowOrHide(bool flag)
    {
        ShowOrHide("UI_GamepadToggle", flag);
    }

    public static UI_GamepadToggle GetMe()
    {
        return (UI_GamepadToggle)getMe("UI_GamepadToggle");
    }

    public override void Start()
    {
        base.Start();
        keyMgr.kinectMode += ToggleSuccess;
    }

    public override bool Ok()
    {
        return false;
    }

    public override bool onBack()
    {
        return false;
    }

    void ToggleSuccess()
    {
        transform.Find("Content/Success").gameObject.SetActive(false);

        transform.Find("Content/OK").GetComponent<Image>().DOFillAmount(1, 1);

        // The delay starts with the one-second fill, so the panel closes as the fill reaches 1.
        DOVirtual.DelayedCall(1, () =>
        {
            ShowOrHide(false);
        });
    }

    public override void OnDestroy()
    {
        keyMgr.kinectMode -= ToggleSuccess;
    }
}
