/*
 * Keeps the open screens in the order they were opened and hands menu keys to the last one still
 * open; the screens beneath never see the key. Screens destroyed by a scene load compare equal to
 * null and are dropped from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class uiMgr
{
    private static uiMgr _instance;
    public static uiMgr getMe()
    {
        if (_instance == null)
        {
            _instance = new uiMgr();
        }
        return _instance;
    }

    /// <summary>
    /// Open screens, the most recently opened last.
    /// </summary>
    public List<BaseUI> uiList = new List<BaseUI>();

    /// <summary>
    /// The screen opened last that is still open, or null.
    /// </summary>
    public BaseUI GetTopUI()
    {
        uiList.RemoveAll(ui => ui == null);
        return uiList.Count > 0 ? uiList[uiList.Count - 1] : null;
    }

    /// <summary>
    /// Return confirms, Escape goes back, the arrows move; other keys are ignored.
    /// </summary>
    public void OnKeyUp(KeyCode key)
    {
        BaseUI ui = GetTopUI();
        if (ui == null)
        {
            return;
        }
        switch (key)
        {
            case KeyCode.Return:
                ui.Ok();
                break;
            case KeyCode.Escape:
                ui.onBack();
                break;
            case KeyCode.UpArrow:
                ui.Up();
                break;
            case KeyCode.DownArrow:
                ui.Down();
                break;
            case KeyCode.LeftArrow:
                ui.Left();
                break;
            case KeyCode.RightArrow:
                ui.Right();
                break;
        }
    }
}
