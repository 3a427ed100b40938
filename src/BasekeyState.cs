/*
 * Keyboard state queries shared by the menus and the player controller.
 */
using UnityEngine;

public class BasekeyState
{
    /// <summary>
    /// True on the frame the confirm key (Return) is released.
    /// </summary>
    public static bool getEnterKeyUp()
    {
        return Input.GetKeyUp(KeyCode.Return);
    }
}
