/*
 * Checks each frame in Update: releasing the enter key closes the application, and releasing
 * Escape hides this quit prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_QuitGame : BaseUI
{
    public static new void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide("UI_QuitGame", flag);
    }
    #region 初始化
    public override void Start()
    {
        base.Start();
        
    }

    #endregion


    #region 生命周期

    void Update()
    {
        if (BasekeyState.getEnterKeyUp())
        {
            Application.Quit();
            return;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ShowOrHide(false);
        }
    }

    #endregion
}
