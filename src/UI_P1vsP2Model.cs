/*
 * Runs the two-player fighter select screen, where each player moves a cursor over the fighters
 * and confirms one. Input comes by two paths: delegates on keyMgr for the left and right gamepads,
 * and, when the gamepad type is PC, keyboard polling in Update plus the Ok and onBack overrides.
 * Every cursor move ends in DisplayP1RoleAbout or DisplayP2RoleAbout. These switch on the new info
 * panel, marker highlight and fighter model and store them in the last* fields, so the next move
 * can hide them. A confirm sets that player's flag, which locks their cursor; when both flags are
 * set, Wait closes the screen and opens the loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_P1vsP2Model : BaseUI
{
    /// <summary>
    /// Parents of each player's info panels, which hold one child per fighter with names such as
    /// "Girl_About".
    /// </summary>
    Transform p1About;
    Transform p2About;
    /// <summary>
    /// Panel, marker and model that each player's display switched on last; the next display
    /// switches these off before storing the new ones.
    /// </summary>
    Transform lastP1RoleAbout;
    Transform lastP2RoleAbout;

    /// <summary>
    /// Set when a player confirms and not cleared anywhere here, so it locks that player's cursor
    /// and confirm for the rest of the screen's life.
    /// </summary>
    bool isP1Select;
    bool isP2Select;
    /// <summary>
    /// Cursor positions, stepped with ++ and -- through RoleSelectType, so movement follows the
    /// enum's declaration order; Up stops at lad and Down stops at uncle.
    /// </summary>
    RoleSelectType p1Type;
    RoleSelectType p2Type = RoleSelectType.girl;

    /// <summary>
    /// Holds one marker per fighter, named after it, with a "ui_texiao" highlight that has "1P" and
    /// "2P" children and a "Select" child shown on confirm; the confirmed marker's name becomes
    /// GameMgr.p1Name or p2Name.
    /// </summary>
    Transform roleSelect;
    Transform lastP1RoleSelect;
    Transform lastP2RoleSelect;
    public static new void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide("UI_P1vsP2Model", flag);
    }
    public static new UI_P1vsP2Model GetMe()
    {
        return (UI_P1vsP2Model)BaseUI.getMe("UI_P1vsP2Model");
    }

    /// <summary>
    /// Models that each player's display slid in last; the next display kills their tween and hides
    /// them, and the confirm sets their win pose.
    /// </summary>
    Transform lastP2Role;

    Transform lastP1Role;

    /// <summary>
    /// Holds one fighter model per fighter, found by the same names as the markers, each with an
    /// Animator that the show and win animations drive.
    /// </summary>
    Transform Roles;

    #region 初始化
    /// <summary>
    /// The order matters. The panels must be found before the two DisplayP*RoleAbout calls,
    /// because those calls read p1About, p2About, roleSelect and Roles. P1 starts on the default
    /// value of p1Type and P2 starts on girl, so the two players never begin on the same fighter.
    /// </summary>
    public override void Start()
    {
        // Start puts keyMgr into normal mode, and both ways out (OnBack and Wait) switch it to
        // P1vsP2.
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.normal);
        p1About = this.transform.Find("Content/P1About");
        p2About = this.transform.Find("Content/P2About");
       

        roleSelect = transform.Find("Content/RoleSelect");
        Roles = transform.Find("Content/Roles");
        base.Start();

        DisplayP1RoleAbout(p1Type);
        DisplayP2RoleAbout(p2Type);

        RegisterDelegate();
    }
    #endregion


    #region 委托
    /// <summary>
    /// The left pad drives P1 and the right pad drives P2. Each += here has a matching -= in
    /// DeleteDelegate, and without it the hidden screen would keep reacting to presses.
    /// </summary>
    public void RegisterDelegate()
    {
        keyMgr.leftGamepadAKeyDownAction += LeftGamepadAKeyDown;
        keyMgr.leftGamepadBKeyDownAction += LeftGamepadBKeyDown;
        keyMgr.leftGamepadUpKeyDownAction += LeftGamepadUpMove;
        keyMgr.leftGamepadDownKeyDownAction += LeftGamepadDownMove;
        keyMgr.rightGamepadAKeyDownAction += RightGamepadAKeyDown;
        keyMgr.rightGamepadBKeyDownAction += RightGamepadBKeyDown;
        keyMgr.rightGamepadUpAction += RightGamepadUpMove;
        keyMgr.rightGamepadDownAction += RightGamepadDownMove;
    }

    void DeleteDelegate()
    {
        keyMgr.leftGamepadAKeyDownAction -= LeftGamepadAKeyDown;
        keyMgr.leftGamepadBKeyDownAction -= LeftGamepadBKeyDown;
        keyMgr.leftGamepadUpKeyDownAction -= LeftGamepadUpMove;
        keyMgr.leftGamepadDownKeyDownAction -= LeftGamepadDownMove;
        keyMgr.rightGamepadAKeyDownAction -= RightGamepadAKeyDown;
        keyMgr.rightGamepadBKeyDownAction -= RightGamepadBKeyDown;
        keyMgr.rightGamepadUpAction -= RightGamepadUpMove;
        keyMgr.rightGamepadDownAction -= RightGamepadDownMove;
    }

    void LeftGamepadAKeyDown()
    {
        // Ignored after P1 has confirmed, so RoleP1Select runs only once for this player.
        if (isP1Select) return;
        RoleP1Select();
    }

    void LeftGamepadBKeyDown()
    {
        // B on either pad leaves the screen, but OnBack refuses once both players have confirmed.
        OnBack();
    }

    void LeftGamepadUpMove()
    {
        // Moves P1 one step toward lad and skips the value P2 holds, so the two cursors never
        // share a fighter. A locked cursor, or one already on lad, does nothing.
        if (isP1Select || p1Type == RoleSelectType.lad)
            return;
        p1Type--;
        if (p1Type == p2Type)
        {
            p1Type--;
        }

        // A skip can step outside the defined values. Adding 2 then undoes both steps, so P1 stays
        // where it was and nothing is redrawn.
        if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
        {
            p1Type += 2;
            return;
        }
        DisplayP1RoleAbout(p1Type);
    }

    void LeftGamepadDownMove()
    {
        // This mirrors LeftGamepadUpMove toward uncle, and subtracting 2 undoes a skip that leaves
        // the enum.
        if (isP1Select || p1Type == RoleSelectType.uncle)
            return;
        p1Type++;

        if (p1Type == p2Type)
        {
            p1Type++;
        }

        if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
        {
            p1Type -= 2;
            return;
        }
        DisplayP1RoleAbout(p1Type);
    }

    void RightGamepadAKeyDown()
    {
        // The same one-time confirm guard as the left pad's A, for P2.
        if (isP2Select) return;
        RoleP2Select();
    }

    void RightGamepadBKeyDown()
    {
        OnBack();
    }

    void RightGamepadUpMove()
    {
        // The same stepping and skip rule as the left pad, for P2, skipping the value P1 holds.
        if (isP2Select || p2Type == RoleSelectType.lad)
            return;
        p2Type--;

        if (p1Type == p2Type)
        {
            p2Type--;
        }

        if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
        {
            p2Type += 2;
            return;
        }
        DisplayP2RoleAbout(p2Type);
    }

    void RightGamepadDownMove()
    {
        // Mirrors RightGamepadUpMove toward uncle, with -= 2 undoing a skip that leaves the enum.
        if (isP2Select || p2Type == RoleSelectType.uncle)
            return;
        p2Type++;

        if (p1Type == p2Type)
        {
            p2Type++;
        }

        if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
        {
            p2Type -= 2;
            return;
        }
        DisplayP2RoleAbout(p2Type);
    }


    #endregion

    public override bool Ok()
    {
        // On any other gamepad type this does nothing and leaves confirms to the pad delegates.
        if (Singleton<keyMgr>.instance.gamepadType != GamepadType.PC)
            return false;
        if (isP1Select) return false;
        RoleP1Select();
        return false;
    }

    public override bool onBack()
    {
        // Only on PC; on gamepads, back goes through the B delegates.
        if (Singleton<keyMgr>.instance.gamepadType != GamepadType.PC)
            return false;
        OnBack();
        return false;
    }

    private void OnBack()
    {
        // Once both have confirmed, Wait is already counting down to the loading screen, so
        // backing out is refused.
        if (isP1Select && isP2Select) return;
        ShowOrHide(false);
        DeleteDelegate();
        // Switches keyMgr to P1vsP2 mode as the screen closes; Start had set normal.
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
    }

    #region Update

    /// <summary>
    /// PC keyboard input: W and S move P2, the arrow keys move P1, Space confirms P2, and P1
    /// confirms through Ok. Each branch repeats the pad handlers' stepping and skip rule, and a
    /// return inside a branch ends this frame's checks.
    /// </summary>
    void Update()
    {
        if (Singleton<keyMgr>.instance.gamepadType != GamepadType.PC)
            return;
        //光标移动
        if (Input.GetKeyDown(KeyCode.W) && !isP2Select)
        {
            if (p2Type == RoleSelectType.lad)
                return;
            p2Type--;

            if (p1Type == p2Type)
            {
                p2Type--;
            }

            if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
            {
                p2Type += 2;
                return;
            }
            DisplayP2RoleAbout(p2Type);
        }
        if (Input.GetKeyDown(KeyCode.S) && !isP2Select)
        {
            if (p2Type == RoleSelectType.uncle)
                return;
            p2Type++;

            if (p1Type == p2Type)
            {
                p2Type++;
            }

            if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
            {
                p2Type -= 2;
                return;
            }
            DisplayP2RoleAbout(p2Type);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && !isP1Select)
        {
            if (p1Type == RoleSelectType.lad)
                return;
            p1Type--;
            if (p1Type == p2Type)
            {
                p1Type--;
            }

            if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
            {
                p1Type += 2;
                return;
            }
            DisplayP1RoleAbout(p1Type);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow) && !isP1Select)
        {
            if (p1Type == RoleSelectType.uncle)
                return;
            p1Type++;

            if (p1Type == p2Type)
            {
                p1Type++;
            }

            if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
            {
                p1Type -= 2;
                return;
            }
            DisplayP1RoleAbout(p1Type);
            return;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if(!isP2Select)
            RoleP2Select();
        }
    }
    #endregion

    #region 方法

    //更换角色介绍
    private void DisplayP1RoleAbout(RoleSelectType type)
    {
        // Lad is the fallback, so a value the switch doesn't list still shows Lad instead of
        // leaving these null.
        Transform CurrentAbout = p1About.Find("Lad_About");
        Transform roleSelectTran = roleSelect.Find("Lad");
        Transform tempRole = Roles.Find("Lad");

        switch (type)
        {
            case RoleSelectType.lad:
                CurrentAbout = p1About.Find("Lad_About");
                roleSelectTran = roleSelect.Find("Lad");
                tempRole = Roles.Find("Lad");
                break;
            case RoleSelectType.girl:
                CurrentAbout = p1About.Find("Girl_About");
                roleSelectTran = roleSelect.Find("Girl");
                tempRole = Roles.Find("Girl");
                break;
            case RoleSelectType.sister:
                CurrentAbout = p1About.Find("Sister_About");
                roleSelectTran = roleSelect.Find("Sister");
                tempRole = Roles.Find("Sister");
                break;
            case RoleSelectType.uncle:
                CurrentAbout = p1About.Find("Uncle_About");
                roleSelectTran = roleSelect.Find("Uncle");
                tempRole = Roles.Find("Uncle");
                break;
        }
        CurrentAbout.gameObject.SetActive(true);

        // Each marker carries both player tags, so P1's display shows the 1P tag and hides the 2P
        // tag.
        roleSelectTran.Find("ui_texiao").gameObject.SetActive(true);
        roleSelectTran.Find("ui_texiao/2P").gameObject.SetActive(false);
        roleSelectTran.Find("ui_texiao/1P").gameObject.SetActive(true);

        if (lastP1Role != null)
        {
            // Kills the previous model's slide so it stops moving a model that is about to be
            // hidden.
            DOTween.Kill("P1");
            lastP1Role.gameObject.SetActive(false);
        }
        // The voice is named after the model, for example "Girl_Sound".
        string soundName = tempRole.name + "_Sound";
        Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.commen, 1f);
        // Puts the model 5 units below the panel and 2 units back along z. Example: a panel at
        // (100, 40, 0) puts the model at (100, 35, -2).
        tempRole.position = CurrentAbout.position + new Vector3(0, -5, -2);
        tempRole.gameObject.SetActive(true);
        // From() makes the given point the start. The model jumps 50 units left and slides back to
        // its spot in 0.5 s, so a spot at x 100 starts at x 50. The "P1" id lets the next display
        // kill this tween.
        tempRole.DOMove(tempRole.position + new Vector3(-50, 0, 0), 0.5f).From().SetId("P1").OnComplete(() =>
        {
            // A fighter confirmed before it lands keeps its win pose.
            if (!isP1Select) Play1ShowAnimation(tempRole.GetComponent<Animator>());
        });

        if (lastP1RoleSelect != null)
        {
            // Switches off the highlight on the marker P1 just left.
            lastP1RoleSelect.Find("ui_texiao").gameObject.SetActive(false);
        }
        if (lastP1RoleAbout != null)
        {
            lastP1RoleAbout.gameObject.SetActive(false);
        }

        // Stored so the next call can hide them, and so RoleP1Select can read the chosen marker
        // and model.
        lastP1RoleAbout = CurrentAbout;
        lastP1RoleSelect = roleSelectTran;

        lastP1Role = tempRole;

    }

    /// <summary>
    /// This is the same as DisplayP1RoleAbout for P2's panel and marker. The slide-in comes from
    /// 50 units to the right, and the tween ids are "P2" and "Role2".
    /// </summary>
    private void DisplayP2RoleAbout(RoleSelectType type)
    {
        // Same Lad fallback as for P1.
        Transform CurrentAbout = p2About.Find("Lad_About");
        Transform roleSelectTran = roleSelect.Find("Lad");
        Transform tempRole = Roles.Find("Lad");

        switch (type)
        {
            case RoleSelectType.lad:
                CurrentAbout = p2About.Find("Lad_About");
                roleSelectTran = roleSelect.Find("Lad");
                tempRole = Roles.Find("Lad");
                break;
            case RoleSelectType.girl:
                CurrentAbout = p2About.Find("Girl_About");
                roleSelectTran = roleSelect.Find("Girl");
                tempRole = Roles.Find("Girl");
                break;
            case RoleSelectType.sister:
                CurrentAbout = p2About.Find("Sister_About");
                roleSelectTran = roleSelect.Find("Sister");
                tempRole = Roles.Find("Sister");
                break;
            case RoleSelectType.uncle:
                CurrentAbout = p2About.Find("Uncle_About");
                roleSelectTran = roleSelect.Find("Uncle");
                tempRole = Roles.Find("Uncle");
                break;
        }
        CurrentAbout.gameObject.SetActive(true);

        roleSelectTran.Find("ui_texiao").gameObject.SetActive(true);
        roleSelectTran.Find("ui_texiao/1P").gameObject.SetActive(false);
        roleSelectTran.Find("ui_texiao/2P").gameObject.SetActive(true);

        if (lastP2Role != null)
        {
            DOTween.Kill("P2");
            lastP2Role.gameObject.SetActive(false);
        }

        string soundName = tempRole.name + "_Sound";
        Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.commen, 1f);

        tempRole.position = CurrentAbout.position + new Vector3(0, -5, -2);
        tempRole.gameObject.SetActive(true);
        tempRole.DOMove(tempRole.position + new Vector3(50, 0, 0), 0.5f).From().SetId("P2").OnComplete(() =>
        {
            if (!isP2Select) Play2ShowAnimation(tempRole.GetComponent<Animator>());
        });

        if (lastP2RoleSelect != null)
        {
            lastP2RoleSelect.Find("ui_texiao").gameObject.SetActive(false);
        }
        if (lastP2RoleAbout != null)
        {
            lastP2RoleAbout.gameObject.SetActive(false);
        }

        lastP2RoleAbout = CurrentAbout;
        lastP2RoleSelect = roleSelectTran;

        lastP2Role = tempRole;
    }

    //选择角色
    void RoleP1Select()
    {
        Singleton<musicMgr>.getMe().PlaySound("SelectRole", SceneType.commen, 1f);


        // The flag is set first, so the slide's OnComplete skips the show animation if it lands
        // later. Killing "Role1" cancels pending show triggers so they don't fire over the win
        // pose.
        isP1Select = true;
        GameMgr.p1Name = lastP1RoleSelect.name;
        DOTween.Kill("Role1");

        // With ints, Random.Range excludes the upper bound, so index is 0, 1 or 2, which gives
        // names such as "Lad_select_1".
        int index = Random.Range(0, 3);
        string soundName = GameMgr.p1Name + "_select_" + index;
        Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.commen, 1f);
        lastP1Role.GetComponent<Animator>().SetBool("isWin", true);
        //选中状态
        lastP1RoleSelect.transform.Find("Select").gameObject.SetActive(true);

        // Starts the handoff only if P2 has already confirmed, and the same holds the other way
        // round for P2.
        IsStartGame();
    }

    void RoleP2Select()
    {
        Singleton<musicMgr>.getMe().PlaySound("SelectRole", SceneType.commen, 1f);

        GameMgr.p2Name = lastP2RoleSelect.name;

        isP2Select = true;

        // Cancels P2's pending show triggers so they don't fire over the win pose.
        DOTween.Kill("Role2");

        lastP2Role.GetComponent<Animator>().SetBool("isWin", true);
        //选中状态
        lastP2RoleSelect.transform.Find("Select").gameObject.SetActive(true);

        IsStartGame();
    }

    private void IsStartGame()
    {
        if (isP1Select && isP2Select)
        {
            // Both win poses keep playing during the 2.5 s before Wait closes the screen.
            StartCoroutine(Wait(2.5f));
        }
    }
    IEnumerator Wait(float t)
    {
        yield return new WaitForSeconds(t);
        // Closes the screen the same way OnBack does, then opens the loading screen with argument
        // 2.
        Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
        DeleteDelegate();
        ShowOrHide(false);
        UI_Loading.ShowOrHide(true, 2);
    }

    //角色展示动画
    void Play1ShowAnimation(Animator ani)
    {
        // Fires jumpKill now, rightLift after 1 s and leftLift after 1.5 s. Both delayed calls
        // share the id "Role1", which RoleP1Select kills after a confirm.
        ani.SetTrigger("jumpKill");

        DOVirtual.DelayedCall(1, () =>
        {
            ani.SetTrigger("rightLift");
        }).SetId("Role1");

        DOVirtual.DelayedCall(1.5f, () =>
        {
            ani.SetTrigger("leftLift");
        }).SetId("Role1");
    }

    void Play2ShowAnimation(Animator ani)
    {
        // The same timing as Play1ShowAnimation, but under the id "Role2" so it can be cancelled
        // apart from P1's calls.
        ani.SetTrigger("jumpKill");

        DOVirtual.DelayedCall(1, () =>
        {
            ani.SetTrigger("rightLift");
        }).SetId("Role2");

        DOVirtual.DelayedCall(1.5f, () =>
        {
            ani.SetTrigger("leftLift");
        }).SetId("Role2");
    }
    #endregion
}
