/*
 * Base of every menu screen. ShowOrHide(name, true) instantiates the plain prefab Resources/UI/<name>
 * under the scene's UIRoot (created when the scene has none), names it <name> and registers it with
 * uiMgr, so getMe(name) finds it; onEnter runs at once and Start on the next frame, as the engine
 * calls it. ShowOrHide(name, false) unregisters and destroys it. A scene load destroys UIRoot and
 * with it every open screen. Start builds the cursor m_key over the screen's Buttons; the base
 * moves, confirm and back drive it and play the button sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseUI : MonoBehaviour
{
    /// <summary>
    /// Name of the scene object the screens are placed under.
    /// </summary>
    public const string UIRootName = "UIRoot";

    protected KeyCursor m_key;

    /// <summary>
    /// Opening an open screen does nothing; closing a closed one is harmless.
    /// </summary>
    public static void ShowOrHide(string name, bool flag)
    {
        BaseUI ui = getMe(name);
        if (flag)
        {
            if (ui != null)
            {
                return;
            }
            GameObject root = GameObject.Find(UIRootName);
            if (root == null)
            {
                root = new GameObject(UIRootName);
            }
            GameObject obj = Instantiate(Resources.Load<GameObject>("UI/" + name), root.transform);
            obj.name = name;
            ui = obj.GetComponent<BaseUI>();
            uiMgr.getMe().uiList.Add(ui);
            ui.onEnter();
        }
        else if (ui != null)
        {
            uiMgr.getMe().uiList.Remove(ui);
            Destroy(ui.gameObject);
        }
    }

    /// <summary>
    /// The open screen registered under name, or null.
    /// </summary>
    public static BaseUI getMe(string name)
    {
        return uiMgr.getMe().uiList.Find(ui => ui != null && ui.name == name);
    }

    public virtual void Start()
    {
        m_key = new KeyCursor(transform);
    }

    public virtual void OnDestroy()
    {
    }

    public Button GetCurButton()
    {
        return m_key != null && m_key.m_key != null ? m_key.m_key.getButton() : null;
    }

    /// <summary>
    /// The Button at path under this screen, e.g. "Content/RemoteControl".
    /// </summary>
    public Button FindButtonByName(string path)
    {
        Transform t = transform.Find(path);
        return t != null ? t.GetComponent<Button>() : null;
    }

    /// <summary>
    /// Runs when the screen opens, before its Start.
    /// </summary>
    public virtual bool onEnter()
    {
        return true;
    }

    /// <summary>
    /// Confirm: plays the click sound and runs the current button's callback; true when one ran.
    /// </summary>
    public bool Ok_down()
    {
        Singleton<musicMgr>.instance.OnClick();
        return m_key != null && m_key.Ok();
    }

    public virtual bool Ok()
    {
        return Ok_down();
    }

    /// <summary>
    /// Plays the back sound; closing is up to the screen.
    /// </summary>
    public virtual bool onBack()
    {
        Singleton<musicMgr>.instance.OnBackUP();
        return true;
    }

    public virtual bool Up()
    {
        return Move(Vector2.up);
    }

    public virtual bool Down()
    {
        return Move(Vector2.down);
    }

    public virtual bool Left()
    {
        return Move(Vector2.left);
    }

    public virtual bool Right()
    {
        return Move(Vector2.right);
    }

    /// <summary>
    /// The move sound plays only when the cursor really moves; at an edge nothing happens.
    /// </summary>
    bool Move(Vector2 dir)
    {
        if (m_key == null || !m_key.Move(dir))
        {
            return false;
        }
        Singleton<musicMgr>.instance.OnkeyUp();
        return true;
    }
}
