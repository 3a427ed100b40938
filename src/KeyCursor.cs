/*
 * The menu cursor of one screen. It gathers the screen's Buttons (active or not) in hierarchy
 * order and starts on the first active one. m_key is the current key; a move goes to the nearest
 * active button lying in the pressed direction, by the buttons' screen positions, and stays put
 * when there is none. Each button can carry one callback, which Ok runs for the current key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyCursor
{
    /// <summary>
    /// One button of the screen and the callback registered for it.
    /// </summary>
    public class KeyItem
    {
        Button button;
        public Action callBack;
        public KeyItem(Button button)
        {
            this.button = button;
        }
        public Button getButton()
        {
            return button;
        }
    }

    public List<KeyItem> keys = new List<KeyItem>();
    /// <summary>
    /// The current key; null only when the screen has no buttons.
    /// </summary>
    public KeyItem m_key;

    public KeyCursor(Transform root)
    {
        foreach (Button button in root.GetComponentsInChildren<Button>(true))
        {
            KeyItem key = new KeyItem(button);
            keys.Add(key);
            if (m_key == null && button.gameObject.activeInHierarchy)
            {
                m_key = key;
            }
        }
        // With no active button the cursor still starts on the first one.
        if (m_key == null && keys.Count > 0)
        {
            m_key = keys[0];
        }
    }

    KeyItem find(Button button)
    {
        return keys.Find(k => k.getButton() == button);
    }

    /// <summary>
    /// Puts the cursor on the button with this object name; an unknown name leaves it where it is.
    /// </summary>
    public void setCurKey(string name)
    {
        KeyItem key = keys.Find(k => k.getButton().name == name);
        if (key != null)
        {
            m_key = key;
        }
    }

    public void setCurKey(Button button)
    {
        KeyItem key = find(button);
        if (key != null)
        {
            m_key = key;
        }
    }

    /// <summary>
    /// A later registration for the same button replaces the earlier one.
    /// </summary>
    public void registerCallBack(Button button, Action callBack)
    {
        KeyItem key = find(button);
        if (key != null)
        {
            key.callBack = callBack;
        }
    }

    /// <summary>
    /// Moves toward dir (screen axes, y up). A candidate must lie ahead (positive offset along dir);
    /// the one with the highest offset-along-dir / squared-distance wins, which favours near buttons
    /// in line with the cursor over diagonal or far ones. Returns false when the cursor stays.
    /// Example: from a button at (400,500), Right picks (800,500) over (800,300).
    /// </summary>
    public bool Move(Vector2 dir)
    {
        if (m_key == null)
        {
            return false;
        }
        Vector3 from = m_key.getButton().transform.position;
        KeyItem best = null;
        float bestScore = 0;
        foreach (KeyItem key in keys)
        {
            if (key == m_key || !key.getButton().gameObject.activeInHierarchy)
            {
                continue;
            }
            Vector3 p = key.getButton().transform.position;
            Vector2 offset = new Vector2(p.x - from.x, p.y - from.y);
            float along = offset.x * dir.x + offset.y * dir.y;
            if (along <= 0)
            {
                continue;
            }
            float score = along / (offset.x * offset.x + offset.y * offset.y);
            if (score > bestScore)
            {
                bestScore = score;
                best = key;
            }
        }
        if (best == null)
        {
            return false;
        }
        m_key = best;
        return true;
    }

    /// <summary>
    /// Runs the current key's callback; false when there is none.
    /// </summary>
    public bool Ok()
    {
        if (m_key == null || m_key.callBack == null)
        {
            return false;
        }
        m_key.callBack();
        return true;
    }
}
