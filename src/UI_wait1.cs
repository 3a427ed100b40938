/*
 * Runs a one-on-one pre-fight screen. Start picks the prompt for the input device, plays the fight
 * music and shows the right portrait and translated name for each fighter. It then starts the
 * slide-in tweens. Update counts one second and then sets isOk, and Ok and onBack ignore all input
 * until that happens. The back action opens a confirm notice, and isOnBack blocks both inputs
 * until the player answers No.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class UI_wait1 : BaseUI
{
    public static string UI_CurName = "UI_wait1";

    /// <summary>
    /// Target colour for the vs image tween is opaque white, so the image fades up to its full
    /// sprite colour.
    /// </summary>
    UnityEngine.Color color = new UnityEngine.Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Seconds counted by Update until input is accepted; it goes back to zero once the one-second
    /// wait ends.
    /// </summary>
    float jishitime;
    bool isOk=false;
    /// <summary>
    /// True while the return notice is open; Ok and onBack do nothing until the notice's No handler
    /// clears it.
    /// </summary>
    bool isOnBack = false;

    Transform Img_AvatarL;
    Transform Img_AvatarR;

    UnityEngine.UI.Image img_vs;
    Vector3 scale = new Vector3(1f,1f,1f);


    public static void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide(UI_CurName, flag);
    }

    public override void Start()
    {
        // Only the Kinect and PC types pick a prompt; any other type leaves both objects as the
        // scene set them.
        if (keyMgr.instance.gamepadType == GamepadType.Kinect)
        {
            transform.Find("GoOn").gameObject.SetActive(true);
            transform.Find("GoOn_RC").gameObject.SetActive(false);
        }
        else if (keyMgr.instance.gamepadType == GamepadType.PC)
        {
            transform.Find("GoOn").gameObject.SetActive(false);
            transform.Find("GoOn_RC").gameObject.SetActive(true);
        }
        base.Start();
        musicMgr.getMe().PlayMusic("bgm_Fight", SceneType.bgm, true, 0.7f);
        Transform t = transform.Find("Img_AvatarL");
        Img_AvatarL = transform.Find("Img_AvatarL");
        Img_AvatarR = transform.Find("Img_AvatarR");
        img_vs = transform.Find("vs").GetComponent<UnityEngine.UI.Image>();
        moveImg();
        string name = GameMgr.p1Name;
        parentclosename(t, name);
        transform.Find("Img_AvatarL/Text_NameL").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(name);

        t = transform.Find("Img_AvatarR");
        // Against the computer, the right side shows pc1Name and hides duikang. Otherwise it shows
        // the second player, hides text and sets the Com label to 2p. Either way, name holds the
        // chosen fighter for the label set below.
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            name = GameMgr.pc1Name;
            parentclosename(t, name);
            transform.Find("duikang").gameObject.SetActive(false);
        }
        else
        {
            name = GameMgr.p2Name;
            parentclosename(t, name);
            transform.Find("text").gameObject.SetActive(false);
            transform.Find("Img_AvatarR/Text_NameR/Com").GetComponent<UnityEngine.UI.Text>().text = "2p";
        }
        transform.Find("Img_AvatarR/Text_NameR").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(name);
    }

    /// <summary>
    /// Leaves active only the child named exactly name, plus any child whose name contains Name, so
    /// the name labels stay visible. For example, with children A, B and Text_NameL and name B, A
    /// is hidden and the other two are shown. A null or unmatched name shows just the labels.
    /// </summary>
    private void parentclosename(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if(parent.GetChild(i).name == name || parent.GetChild(i).name.Contains("Name"))
            {
                parent.GetChild(i).gameObject.SetActive(true);
            }else
            {
                parent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public override bool Ok()
    {
        // Ignored during the first second and while the notice is open; returns false in every
        // case.
        if (!isOk || isOnBack)
        {
            return false;
        }
        ShowOrHide(false);
        GameMgr.instance.GameStart();
        return false;
    }

    public override bool onBack()
    {
        if (!isOk || isOnBack)
        {
            return false;
        }
        ExitGame();
        return false;
    }

    void Update()
    {
        // Once isOk is set the timer stops for good, so the prompt is activated only once.
        if (isOk)
            return;
        jishitime += Time.deltaTime;
        // At 60 frames per second about 0.0167 is added each frame, so this passes on roughly the
        // 61st frame.
        if(jishitime > 1)
        {
            isOk = true;
            transform.Find(keyMgr.instance.gamepadType == GamepadType.PC ? "GoOn_RC" : "GoOn").gameObject.SetActive(true);
            jishitime = 0;
        }
    }


    private void ExitGame()
    {
        // Set before the notice opens so further Ok or back presses are dropped. The notice's Ok
        // handler leaves it set because this screen is closing.
        isOnBack = true;
        UI_Notice.ShowOrHide(true, new MessageTip()
        {
            Msg = "要返回主界面吗?",
            Ok = () =>
            {
                ShowOrHide(false);
                UI_Loading.ShowOrHide(true, 1);
                
            },
            No = () =>
            {
                UI_Notice.ShowOrHide(false);
                isOnBack = false;
            }
        });
    }

    void moveImg()
    {
        // Each tween runs for one second without snapping, sliding the portraits to fixed local x
        // positions while the vs image fades and scales to its targets.
        Img_AvatarL.transform.DOLocalMoveX(-282, 1, false);
        Img_AvatarR.transform.DOLocalMoveX(276, 1, false);
        img_vs.DOColor(color, 1);
        img_vs.transform.DOScale(scale, 1);
    }
}
