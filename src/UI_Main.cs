/*
 * Main menu that plays the opening music, sets keyMgr to P1vsP2, finds four buttons by child path
 * and registers each with m_key. Three buttons set GameMgr.gameModel and open UI_Tip, and the
 * fourth opens UI_Buy. Each action runs only after ShowAni plays the afterimage effect on the
 * button that m_key currently reports. Back asks for confirmation through UI_Notice and loads the
 * Begin scene on Ok.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Main : BaseUI
{
    Button P1vsPC, P1vsP2, P1orP2vsPC, btn_Buy;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide("UI_Main", flag);
    }

    public static UI_Main GetMe()
    {
        return (UI_Main)getMe("UI_Main");
    }

    public override void Start()
    {
        Singleton<musicMgr>.getMe().PlayMusic("bgm_Begin", SceneType.bgm, true, 1f);
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);

        P1vsPC = transform.Find("Btn_P1vsPC").GetComponent<Button>();
        P1vsP2 = transform.Find("Btn_P1vsP2").GetComponent<Button>();
        P1orP2vsPC = transform.Find("Btn_P1orP2vsPC").GetComponent<Button>();
        btn_Buy = transform.Find("Btn_Buy").GetComponent<Button>();

        base.Start();
        m_key.registerCallBack(P1vsPC, P1vsPCAction);
        m_key.registerCallBack(P1vsP2, P1vsP2Action);
        m_key.registerCallBack(P1orP2vsPC, P1orP2vsPCAction);
        m_key.registerCallBack(btn_Buy, Role);
    }

    void ExitGame()
    {
        MessageTip tip = new MessageTip();
        tip.Msg = "要返回游戏首页吗?";
        // Runs only when the player confirms. No is left unset, so choosing No just closes the
        // notice.
        tip.Ok = () =>
        {
            SceneManager.LoadScene("Begin");
        };

        UI_Notice.ShowOrHide(true, tip);
    }

    public override bool onBack()
    {
        ExitGame();
        // The confirmation is shown whatever base.onBack returns.
        return base.onBack();
    }

    void P1vsPCAction()
    {
        // The mode is written only after the effect ends, so UI_Tip opens with GameMgr already
        // holding the chosen mode.
        ShowAni(() =>
        {
            GameMgr.gameModel = GameModel.P1vsPC;
            UI_Tip.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }

    void P1vsP2Action()
    {
        ShowAni(() =>
        {
            GameMgr.gameModel = GameModel.P1vsP2;
            UI_Tip.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }

    void P1orP2vsPCAction()
    {
        ShowAni(() =>
        {
            GameMgr.gameModel = GameModel.P1orP2vsPC;
            UI_Tip.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }

    void Role()
    {
        ShowAni(() =>
        {
            UI_Buy.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }


    /// <summary>
    /// Resets afterimage to scale 1 and white at 0.7 alpha, then over 0.2 s grows it to 1.5× while
    /// fading it to 0. When the fade completes, it hides the object and runs action. If the button
    /// has no afterimage child, action runs at once.
    /// </summary>
    void ShowAni(Action action,Transform afterimage)
    {
        if (afterimage != null)
        {
            afterimage.gameObject.SetActive(true);
            // Resetting scale and colour first makes a repeated press replay the effect from the
            // same start.
            afterimage.transform.localScale = Vector3.one;
            afterimage.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            afterimage.DOScale(Vector3.one * 1.5f, 0.2f);
            afterimage.GetComponent<Image>().DOFade(0f,0.2f).OnComplete(()=> {
                afterimage.gameObject.SetActive(false);
                action?.Invoke();
            });
        }
        else
        {
            action?.Invoke();
        }
    }
}
