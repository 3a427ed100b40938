/*
 * Runs the two-on-two pre-fight screen with four portraits. The left slots show p1Name and p2Name,
 * the right slots show pc1Name and pc2Name, and each has its translated name. Start chooses the
 * prompt for the input device, plays the opening music and starts one-second tweens that slide the
 * portraits in and bring in separate v and s images. Update waits one second and then sets isOk,
 * after which Ok starts the match. The back action opens a confirm notice, and isOnBack blocks
 * input until No is chosen.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UI_wait2 : BaseUI
{
    public static string UI_CurName = "UI_wait2";

    /// <summary>
    /// isOk turns true after the one-second wait, and isOnBack is true while the return notice is
    /// open. Ok and onBack act only when isOk is true and isOnBack is false.
    /// </summary>
    bool isOk = false;
    bool isOnBack = false;

    float jishitime;

    Transform Img_AvatarL;
    Transform Img_AvatarL2;
    Transform Img_AvatarR;
    Transform Img_AvatarR2;

    UnityEngine.UI.Image img_v;
    UnityEngine.UI.Image img_s;

    UnityEngine.Color color = new UnityEngine.Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Tween targets filled in by moveImg: the final local positions of v and s, and the scale they
    /// share.
    /// </summary>
    Vector3 v_dis;
    Vector3 s_dis;
    Vector3 scale;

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
        musicMgr.getMe().PlayMusic("bgm_Begin", SceneType.bgm, true, 1f);
        Transform t = transform.Find("Img_AvatarL");
        // The left slot is filtered before the fields are cached, and the other three right after
        // the tweens start. The tweens only move the parent objects, so the child visibility set
        // here is unaffected.
        parentclosename(t,GameMgr.p1Name);
        Img_AvatarL = transform.Find("Img_AvatarL");
        Img_AvatarL2 = transform.Find("Img_AvatarL2");
        Img_AvatarR = transform.Find("Img_AvatarR");
        Img_AvatarR2 = transform.Find("Img_AvatarR2");
        img_v = transform.Find("v").GetComponent<UnityEngine.UI.Image>();
        img_s = transform.Find("s").GetComponent<UnityEngine.UI.Image>();
        moveImg();
        t = transform.Find("Img_AvatarR");
        parentclosename(t, GameMgr.pc1Name);
        t = transform.Find("Img_AvatarL2");
        parentclosename(t, GameMgr.p2Name);
        t = transform.Find("Img_AvatarR2");
        parentclosename(t, GameMgr.pc2Name);

        transform.Find("Img_AvatarL/Text_NameL").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(GameMgr.p1Name);
        transform.Find("Img_AvatarR/Text_NameR").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(GameMgr.pc1Name);
        transform.Find("Img_AvatarL2/Text_NameL2").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(GameMgr.p2Name);
        transform.Find("Img_AvatarR2/Text_NameR2").GetComponent<UnityEngine.UI.Text>().text = GameMgr.getMe().RoleNameTranslator(GameMgr.pc2Name);
    }

    public override bool Ok()
    {
        // Ignored during the first second and while the notice is open; the method returns false
        // whether or not the match starts.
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

    private void ExitGame()
    {
        // Set before the notice opens so repeated presses cannot open it again or start the match
        // behind it.
        isOnBack = true;
        UI_Notice.ShowOrHide(true, new MessageTip()
        {
            Msg = "要返回主界面吗?",
            Ok = () =>
            {
                // The Ok handler hides this screen and shows the loading screen. isOnBack stays
                // true because the screen is going away.
                ShowOrHide(false);
                UI_Loading.ShowOrHide(true, 1);
            },
            No = () =>
            {
                // The No handler only closes the notice and lets Ok and back act again.
                UI_Notice.ShowOrHide(false);
                isOnBack = false;
            }
        });
    }


    private void parentclosename(Transform parent, string name)
    {
        // Keeps the child named exactly name and every child whose name contains Name active, and
        // hides the rest. For example, with children A, B and Text_NameL2 and name A, only B is
        // hidden.
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name || parent.GetChild(i).name.Contains("Name"))
            {
                parent.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                parent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        if (isOk)
            return;
        // At 30 frames per second each frame adds about 0.033, so the wait ends on about the 31st
        // frame, and isOk then stops all further counting.
        jishitime += Time.deltaTime;
        if (jishitime > 1)
        {
            isOk = true;
            transform.Find(keyMgr.instance.gamepadType == GamepadType.PC ? "GoOn_RC" : "GoOn").gameObject.SetActive(true);
            jishitime = 0;
        }
    }

    void moveImg()
    {
        // These targets double the width and height of v and s, with z staying 1, and move the
        // images to fixed local offsets; for example, v ends at (-50.4, -47.5).
        scale = new Vector3(2, 2, 1);
        v_dis = new Vector3(-50.4f, -47.5f, 0f);
        s_dis = new Vector3(53, 22, 0);
        // Both portraits on a side share one target x, so L and L2 end at -282 and R and R2 end at
        // 276. Their y positions, which these tweens leave alone, keep the two rows apart.
        Img_AvatarL.transform.DOLocalMoveX(-282, 1, false);
        Img_AvatarR.transform.DOLocalMoveX(276, 1, false);
        Img_AvatarL2.transform.DOLocalMoveX(-282, 1, false);
        Img_AvatarR2.transform.DOLocalMoveX(276, 1, false);
        img_v.transform.DOLocalMove(v_dis, 1, false);
        img_s.transform.DOLocalMove(s_dis, 1, false);
        img_v.DOColor(color, 1);
        img_v.transform.DOScale(scale, 1);
        img_s.DOColor(color, 1);
        img_s.transform.DOScale(scale, 1);

    }

}
