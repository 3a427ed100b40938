/*
 * Runs the one-player fighter select against the computer. The cursor moves through BaseUI's
 * button navigation, and each move that lands on a different button calls DisplayRoleAbout, which
 * swaps the info panel and slides in its model. A confirm sets isSelectRole, which locks
 * navigation, stores the player's fighter and draws a different one at random for the computer.
 * Update sees the flag on the next frame and plays the win pose and voice. About 2.6 s later the
 * screen hides and the loading screen opens.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_P1vsPCModel : BaseUI
{
    /// <summary>
    /// Parent of the info panels, one per fighter, each with a "Role" model child and an "Image"
    /// child.
    /// </summary>
    Transform roleAbout;
    Transform lastRoleAbout;
    bool isSelectRole;
    /// <summary>
    /// Fighters the computer may draw from; RoleQueInit refills it in Start and the player's pick
    /// is removed from it.
    /// </summary>
    List<string> roleNameList = new List<string>();

    /// <summary>
    /// Name of the button shown last; the move overrides compare against it and skip redrawing when
    /// navigation left the button unchanged.
    /// </summary>
    string currentCursor;

    /// <summary>
    /// Animator of the model now shown, set in ChangeRoleAbout and used by the show and select
    /// animations.
    /// </summary>
    Animator animator;
    public static new void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide("UI_P1vsPCModel", flag);
    }
    public static new UI_P1vsPCModel GetMe()
    {
        return (UI_P1vsPCModel)BaseUI.getMe("UI_P1vsPCModel");
    }

    #region 初始化

    public override void Start()
    {
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsPC);

        roleAbout = this.transform.Find("Content/About");

        base.Start();
        // Shows the panel for the button BaseUI starts on, so roleAbout must be found first.
        DisplayRoleAbout();

        isSelectRole = false;
        // The list must be filled before any confirm, because RoleRivalSelect indexes it.
        RoleQueInit();

        DOVirtual.DelayedCall(0.5f, () =>
        {
            isshowRole = true;
        });
    }
    public override bool Ok()
    {
        // Only the first confirm counts.
        if (isSelectRole) return false;
        RoleSelect();
        return false;
    }

    void RoleQueInit()
    {
        // Cleared first so the list holds exactly these four names after each Start.
        roleNameList.Clear();
        roleNameList.Add("Lad");
        roleNameList.Add("Girl");
        roleNameList.Add("Uncle");
        roleNameList.Add("Sister");
    }

    IEnumerator Wait(float t)
    {
        yield return new WaitForSeconds(t);
        ShowOrHide(false);
        UI_Loading.ShowOrHide(true, 2);
    }

    #endregion


    #region 生命周期

    public override bool onBack()
    {
        // Back is refused once a fighter is chosen, because Update is already heading to the
        // loading screen.
        if (isSelectRole) return false;

        ShowOrHide(false);
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
        return false;
    }

    public override bool Up()
    {
        if (isSelectRole) return false;

        base.Up();
        // base.Up moves the cursor. If the button name is unchanged, nothing is redrawn and the
        // voice doesn't replay; the other three directions follow the same pattern.
        if (currentCursor == GetCurButton().name) return false;

        DisplayRoleAbout();
        return false;
    }

    public override bool Down()
    {
        if (isSelectRole) return false;

        base.Down();
        if (currentCursor == GetCurButton().name) return false;

        DisplayRoleAbout();
        return false;
    }

    public override bool Left()
    {
        if (isSelectRole) return false;

        base.Left();
        if (currentCursor == GetCurButton().name) return false;

        DisplayRoleAbout();
        return false;
    }

    public override bool Right()
    {
        if (isSelectRole) return false;

        base.Right();
        if (currentCursor == GetCurButton().name) return false;

        DisplayRoleAbout();
        return false;
    }

    //更换角色介绍
    private void DisplayRoleAbout()
    {
        // The button's name serves as the fighter name for the voice, the panel lookup and
        // GameMgr.p1Name.
        currentCursor = GetCurButton().name;
        // Lad_About is the default, so "Lad" and any name the switch doesn't list both show it.
        Transform currentRoleAbout = roleAbout.Find("Lad_About");
        string soundName = currentCursor + "_Sound";
        Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.commen, 1f);

        switch (currentCursor)
        {
            case "Lad":
                break;
            case "Girl":
                currentRoleAbout = roleAbout.Find("Girl_About");
                break;
            case "Uncle":
                currentRoleAbout = roleAbout.Find("Uncle_About");
                break;
            case "Sister":
                currentRoleAbout = roleAbout.Find("Sister_About");
                break;
        }

        ChangeRoleAbout(lastRoleAbout, currentRoleAbout);
    }

    //选择角色
    void RoleSelect()
    {
        Singleton<musicMgr>.getMe().PlaySound("SelectRole", SceneType.commen, 1f);

        GameMgr.p1Name = GetCurButton().name;
        // Removes the player's fighter so the computer can't draw it, which leaves three names.
        roleNameList.Remove(GetCurButton().name);
        isSelectRole = true;
        DOTween.Kill("Role");

        GetCurButton().transform.Find("Select").gameObject.SetActive(true);
        RoleRivalSelect();
    }


    void RoleRivalSelect()
    {
        // Example: the player picks Girl, which leaves Lad, Uncle and Sister. Random.Range(0, 3)
        // gives 0 to 2, so an index of 1 picks Uncle.
        int index = Random.Range(0, 3);
        GameMgr.pc1Name = roleNameList[index];
    }

    #endregion

    #region 通用方法
    /// <summary>
    /// From scale 1 and 70% alpha, the overlay grows to 2.5 times its size and fades out over 0.4
    /// s, then hides and runs the action. With no overlay, the action runs at once.
    /// </summary>
    private void ShowAni(System.Action action, Transform afterimage)
    {
        if (afterimage != null)
        {
            afterimage.gameObject.SetActive(true);
            afterimage.transform.localScale = Vector3.one;
            afterimage.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            afterimage.DOScale(Vector3.one * 2.5f, 0.4f);
            afterimage.GetComponent<Image>().DOFade(0, 0.4f).OnComplete(() =>
            {
                afterimage.gameObject.SetActive(false);
                action?.Invoke();
            });
        }
        else
        {
            action?.Invoke();
        }
    }

    private void ChangeRoleAbout(Transform LastTrans, Transform CurTrans)
    {
        if (LastTrans != null)
        {
            LastTrans.gameObject.SetActive(false);
        }
        // Kills the old slide and any pending show triggers, so they can't fire on the newly shown
        // model.
        DOTween.Kill("Role");
        DOTween.Kill("RoleMove");

        animator = CurTrans.GetComponentInChildren<Animator>();

        // Both children go back to their resting spots before sliding, so a slide cut short by a
        // quick move doesn't leave them offset.
        CurTrans.Find("Role").localPosition = Vector3.zero;

        CurTrans.Find("Image").localPosition = Vector3.zero + new Vector3(-320, -250, -250);
        CurTrans.gameObject.SetActive(true);
        // From(true) treats the offset as relative, so the model starts 20 units to the right and
        // slides back to its local origin in 0.3 s. The show animation begins only after it lands,
        // and not on a fighter already confirmed.
        CurTrans.Find("Role").DOMove(new Vector3(20, 0, 0), 0.3f).From(true).SetId("RoleMove").OnComplete(() =>
             {
                 if (!isSelectRole) PlayShowAnimation(animator);
             });

        // The image slides by the same relative offset over 0.5 s with no id, so the kills above
        // don't stop it.
        CurTrans.Find("Image").DOMove(new Vector3(20, 0, 0), 0.5f).From(true);
        lastRoleAbout = CurTrans;
    }

    void PlayShowAnimation(Animator ani)
    {
        SchdulTime = 0;
        ani.SetTrigger("jumpKill");
        // The triggers fire at 0 s, 1 s and 1.5 s under the id "Role", so a move or a confirm
        // cancels the pending ones.
        DOVirtual.DelayedCall(1, () =>
        {
            ani.SetTrigger("rightLift");
        }).SetId("Role");

        DOVirtual.DelayedCall(1.5f, () =>
        {
            ani.SetTrigger("leftLift");
        }).SetId("Role");
    }

    private float SchdulTime;

    bool isshowRole;

    bool isenteringGame;
    void Update()
    {
        // isenteringGame makes this run only once: the first frame after a confirm starts the win
        // pose, and later frames skip it.
        if (isSelectRole && !isenteringGame)
        {
            isenteringGame = true;
            PlaySelectAnimation(() =>
            {
                StartCoroutine(Wait(1));
            }, animator);
        }
    }

    void PlaySelectAnimation(System.Action action, Animator ani)
    {
        ani.SetBool("isWin", true);

        // Random.Range(0, 3) gives 0, 1 or 2, so the name is like "Uncle_select_2".
        int index = Random.Range(0, 3);
        string soundName = currentCursor + "_select_" + index;
        Debug.Log("SoundName" + soundName);
        Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.commen, 1f);

        // The action runs after 1.6 s and starts Wait(1), so the loading screen opens about 2.6 s
        // after the confirm.
        DOVirtual.DelayedCall(1.6f, () =>
        {
            action?.Invoke();
        });
    }
    #endregion
}
