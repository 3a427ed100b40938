/*
 * On start, shows the main menu for the current gamepad type: UI_Main for Kinect, UI_Main_RC for
 * PC.
 */
using UnityEngine;

public class MainBootstrap : MonoBehaviour
{
    private void Start()
    {
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
        {
            UI_Main.ShowOrHide(true);
        }
        else if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            UI_Main_RC.ShowOrHide(true);
        }
    }
}
