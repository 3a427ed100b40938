/*
 * Variant main menu with the same music, mode reset, button lookup and back confirmation as the
 * other menu. P1vsPC opens UI_P1vsPCModel and the fourth button opens UI_Buy, both after the
 * afterimage effect. The P1vsP2 and P1orP2vsPC buttons open nothing; they only blink a Hint image
 * under their ui_texiao child. A shared isPlay flag lets only one blink run at a time.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Main_RC : BaseUI
{
    Button P1vsPC, P1vsP2, P1orP2vsPC, btn_Buy;
    Image hintP1vsP2,hintP1orP2vsPC;
    /// <summary>
    /// True while either hint is blinking. Both blink handlers share it, so a press on the other
    /// button is ignored as well.
    /// </summary>
    bool isPlay;
    public static void ShowOrHide(bool flag)
    {
        ShowOrHide("UI_Main_RC", flag);
    }

    public override void Start()
    {
        Singleton<musicMgr>.getMe().PlayMusic("bgm_Begin", SceneType.bgm, true, 1f);
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
        P1vsPC = transform.Find("Btn_P1vsPC").GetComponent<Button>();
        P1vsP2 = transform.Find("Btn_P1vsP2").GetComponent<Button>();
        P1orP2vsPC = transform.Find("Btn_P1orP2vsPC").GetComponent<Button>();
        btn_Buy = transform.Find("Btn_Buy").GetComponent<Button>();
        hintP1vsP2 = P1vsP2.transform.Find("ui_texiao/Hint").GetComponent<Image>();
        hintP1orP2vsPC = P1orP2vsPC.transform.Find("ui_texiao/Hint").GetComponent<Image>();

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
        tip.Ok = () =>
        {
            SceneManager.LoadScene("Begin");
        };

        UI_Notice.ShowOrHide(true, tip);
    }

    public override bool onBack()
    {
        ExitGame();
        return base.onBack();
    }

    void P1vsPCAction()
    {
        ShowAni(() =>
        {
            UI_P1vsPCModel.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }

    void P1vsP2Action()
    {
        if (isPlay)
            return;
        isPlay = true;
        // Three 0.2 s Yoyo legs run 1→0, 0→1, 1→0 and end transparent. OnComplete then fades the
        // hint back to 1.
        hintP1vsP2.DOFade(0f, 0.2f).SetLoops(3, LoopType.Yoyo).OnComplete(()=> {
            hintP1vsP2.DOFade(1f,0.2f);
            // isPlay clears as the restore fade starts, so a new press can begin before the hint
            // is fully back.
            isPlay = false;
        });
    }

    void P1orP2vsPCAction()
    {
        if (isPlay)
            return;
        isPlay = true;
        hintP1orP2vsPC.DOFade(0f, 0.2f).SetLoops(3, LoopType.Yoyo).OnComplete(() => {
            hintP1orP2vsPC.DOFade(1f, 0.2f);
            isPlay = false;
        });
    }

    void Role()
    {
        ShowAni(() =>
        {
            UI_Buy.ShowOrHide(true);
        }, m_key.m_key.getButton().transform.Find("ui_afterimage"));
    }


    /// <summary>
    /// Grows the afterimage to 1.5× and fades it from 0.7 alpha over 0.2 s, then hides it and runs
    /// action. When afterimage is null, action runs at once.
    /// </summary>
    void ShowAni(Action action, Transform afterimage)
    {
        if (afterimage != null)
        {
            afterimage.gameObject.SetActive(true);
            afterimage.transform.localScale = Vector3.one;
            afterimage.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            afterimage.DOScale(Vector3.one * 1.5f, 0.2f);
            afterimage.GetComponent<Image>().DOFade(0f, 0.2f).OnComplete(() => {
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
