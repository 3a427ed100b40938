/*
 * Runs the character-select screen for the players-versus-computer mode. Each of two players
 * highlights and confirms one of four roles, and the computer takes the remaining two. Input comes
 * from gamepad delegates registered on keyMgr and, when the gamepad type is PC, from keyboard
 * polling in Update and the Ok/onBack overrides; every path feeds the same move, display and
 * confirm logic. p1Type and p2Type hold each cursor, and the move code steps over the other
 * player's role so the two never match. The display methods swap the shown panel, highlight and
 * sliding model and store them in the last* fields, which the confirm methods then read; after
 * both confirm, rivals are drawn from roleNameList and the screen closes after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_P1orP2vsPCModel : BaseUI
{
    Transform p1About;              //角色介绍

    Transform p2About;              //角色介绍

    Transform lastP1RoleAbout;         //上一个角色介绍

    Transform lastP2RoleAbout;         //上一个角色介绍

    bool isP1Select = false;          //角色是否选择

    bool isP2Select = false;                 //角色是否选择

    /// <summary>
    /// The two cursors start on different roles because every move step skips over the other
    /// player's role, so they stay distinct only if they begin distinct.
    /// </summary>
    RoleSelectType p1Type = RoleSelectType.lad;                 //角色显示 

    RoleSelectType p2Type = RoleSelectType.girl;                //角色显示 

    Transform roleSelect;                   //角色选择框

    Transform lastP1RoleSelect;                 //上一个角色选择框

    Transform lastP2RoleSelect;                 //上一个角色选择框

    Transform lastP1Role;                       //上一个角色

    Transform lastP2Role;                       //上一个角色

    Transform Roles;                           //角色视图

    /// <summary>
    /// Role names still free for the computer. Entries must match the child names under RoleSelect,
    /// because confirming removes lastP1RoleSelect.name or lastP2RoleSelect.name from this list.
    /// </summary>
    List<string> roleNameList = new List<string>();
    public static void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide("UI_P1orP2vsPCModel", flag);
    }
    public static UI_P1orP2vsPCModel GetMe()
    {
        return getMe("UI_P1orP2vsPCModel") as UI_P1orP2vsPCModel;
    }
    /// <summary>
    /// Transforms are looked up before the first display calls, which dereference p1About, p2About,
    /// roleSelect and Roles. The name list is filled last, which works because nothing removes from
    /// it until a player confirms.
    /// </summary>
    public override void Start()
    {
        keyMgr.instance.ChangeGameMode(GameModel.normal);
        p1About = transform.Find("Content/P1About");
        p2About = transform.Find("Content/P2About");
        roleSelect = transform.Find("Content/RoleSelect");
        Roles = transform.Find("Content/Roles");
        base.Start();
        DisplayP1RoleAbout(p1Type);
        DisplayP2RoleAbout(p2Type);
        RegisterDelegate();
        RoleQueInit();
    }

    void RoleQueInit()
    {
        roleNameList.Clear();
        roleNameList.Add("Lad");
        roleNameList.Add("Girl");
        roleNameList.Add("Uncle");
        roleNameList.Add("Sister");
    }

    /// <summary>
    /// Acts only for the PC input type and confirms P1 unless P1 has already confirmed; it returns
    /// false on every path.
    /// </summary>
    public override bool Ok()
    {
        if (keyMgr.instance.gamepadType != GamepadType.PC)
        {
            return false;
        }
        if (isP1Select)
        {
            return false;
        }
        RoleP1Select();
        return false;
    }
    /// <summary>
    /// Also PC-only and always returns false; the real back handling is in OnBack, which both
    /// gamepad B buttons share.
    /// </summary>
    public override bool onBack()
    {
        if (keyMgr.instance.gamepadType != GamepadType.PC)
        {
            return false;
        }
        OnBack();
        return false;
    }

    /// <summary>
    /// Once both players have confirmed, the delayed transition in Wait is already scheduled, so
    /// back is ignored. Otherwise the screen hides, unhooks its handlers from the static keyMgr
    /// events and returns to P1vsP2 mode.
    /// </summary>
    void OnBack()
    {
        if (isP1Select && isP2Select)
        {
            return;
        }
        ShowOrHide(false);
        DeleteDelegate();
        keyMgr.instance.ChangeGameMode(GameModel.P1vsP2);
        return;
    }
    /// <summary>
    /// Called once from Start and paired with DeleteDelegate, which both exit paths (OnBack and
    /// Wait) call; without that pairing the handlers would stay attached to the static events after
    /// the screen hides.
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
        if (isP1Select)
        {
            return;
        }
        RoleP1Select();
    }
    void LeftGamepadBKeyDown()
    {
        OnBack();
    }
    /// <summary>
    /// Moves P1's cursor one step toward lad. If it lands on P2's role it steps again to jump over
    /// it, and if the result is not a defined RoleSelectType the +2 undoes both steps without
    /// redrawing. For example, with P2 on lad and P1 one step past it, the step lands on P2, the
    /// skip goes beyond lad to an undefined value, and +2 puts P1 back where it was.
    /// </summary>
    void LeftGamepadUpMove()
    {
        if (isP1Select)
        {
            return;
        }

        if (p1Type == RoleSelectType.lad)
        {
            return;
        }
        p1Type -= 1;
        if (p1Type == p2Type)
        {
            p1Type -= 1;
        }
        if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
        {
            p1Type += 2;
            return;
        }
        DisplayP1RoleAbout(p1Type);
    }
    /// <summary>
    /// Mirror of LeftGamepadUpMove in the uncle direction; the -2 undoes the step plus the skip
    /// when the skip runs past the last defined value.
    /// </summary>
    void LeftGamepadDownMove()
    {
        if (isP1Select)
        {
            return;
        }

        if (p1Type == RoleSelectType.uncle)
        {
            return;
        }
        p1Type += 1;
        if (p1Type == p2Type)
        {
            p1Type += 1;
        }
        if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
        {
            p1Type -= 2;
            return;
        }
        DisplayP1RoleAbout(p1Type);
    }

    /// <summary>
    /// Confirms P2; ignored once P2 has confirmed.
    /// </summary>
    void RightGamepadAKeyDown()
    {
        if (isP2Select)
        {
            return;
        }
        RoleP2Select();
    }
    void RightGamepadBKeyDown()
    {
        OnBack();
    }
    /// <summary>
    /// P2 counterpart of LeftGamepadUpMove. The collision test still compares against p1Type, so P2
    /// skips over P1's role.
    /// </summary>
    void RightGamepadUpMove()
    {
        if (isP2Select)
        {
            return;
        }

        if (p2Type == RoleSelectType.lad)
        {
            return;
        }
        p2Type -= 1;
        if (p1Type == p2Type)
        {
            p2Type -= 1;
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
        if (isP2Select)
        {
            return;
        }

        if (p2Type == RoleSelectType.uncle)
        {
            return;
        }
        p2Type += 1;
        if (p1Type == p2Type)
        {
            p2Type += 1;
        }
        if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
        {
            p2Type -= 2;
            return;
        }
        DisplayP2RoleAbout(p2Type);
    }

    /// <summary>
    /// Keyboard input, handled only for the PC input type. W/S move P2, the arrow keys move P1 and
    /// Space confirms P2, while P1 confirms through Ok. The stepping logic repeats the gamepad move
    /// handlers, so any change to stepping has to be made in both places.
    /// </summary>
    private void Update()
    {


        if (keyMgr.instance.gamepadType != GamepadType.PC)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {

            if (!isP2Select)
            {
                if (p2Type == RoleSelectType.lad)
                {
                    // These early returns leave Update entirely, so any other key pressed in the
                    // same frame is not handled.
                    return;
                }
                p2Type -= 1;
                if (p1Type == p2Type)
                {
                    p2Type -= 1;
                }
                if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
                {
                    p2Type += 2;
                    return;
                }
                DisplayP2RoleAbout(p2Type);
            }
            
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
           
            if (!isP2Select)
            {
                if (p2Type == RoleSelectType.uncle)
                {
                    return;
                }
                p2Type += 1;
                if (p1Type == p2Type)
                {
                    p2Type += 1;
                }
                if (!System.Enum.IsDefined(typeof(RoleSelectType), p2Type))
                {
                    p2Type -= 2;
                    return;
                }
                DisplayP2RoleAbout(p2Type);
            }
            
        }
        
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            
            if (!isP1Select)
            {
                if (p1Type == RoleSelectType.lad)
                {
                    return;
                }
                p1Type -= 1;
                if (p1Type == p2Type)
                {
                    p1Type -= 1;
                }
                if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
                {
                    p1Type += 2;
                    return;
                }
                DisplayP1RoleAbout(p1Type);
            }
            
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            
            if (!isP1Select)
            {
                if (p1Type == RoleSelectType.uncle)
                {
                    return;
                }
                p1Type += 1;
                if (p1Type == p2Type)
                {
                    p1Type += 1;
                }
                if (!System.Enum.IsDefined(typeof(RoleSelectType), p1Type))
                {
                    p1Type -= 2;
                    return;
                }
                DisplayP1RoleAbout(p1Type);
                return;
            }
            
        }
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
           
            if (!isP2Select)
            {
                RoleP2Select();
    }
        }
    }
    /// <summary>
    /// Resolves the about panel, select tile and model for type, keeping Lad's objects if type
    /// matches no case.
    /// </summary>
    void DisplayP1RoleAbout(RoleSelectType type)
    {
        Transform roleP1About = p1About.Find("Lad_About");
        Transform roleP1Select = roleSelect.Find("Lad");

        Transform tempRole = Roles.Find("Lad");


        switch (type)
        {
            case RoleSelectType.lad:
                roleP1About = p1About.Find("Lad_About");
                roleP1Select = roleSelect.Find("Lad");
                tempRole = Roles.Find("Lad");
                break;
            case RoleSelectType.girl:
                roleP1About = p1About.Find("Girl_About");
                roleP1Select = roleSelect.Find("Girl");
                tempRole = Roles.Find("Girl");
                break;
            case RoleSelectType.sister:
                roleP1About = p1About.Find("Sister_About");
                roleP1Select = roleSelect.Find("Sister");
                tempRole = Roles.Find("Sister");
                break;
            case RoleSelectType.uncle:
                roleP1About = p1About.Find("Uncle_About");
                roleP1Select = roleSelect.Find("Uncle");
                tempRole = Roles.Find("Uncle");
                break;
            default:
                break;
        }


        // Both players share the select tiles, and the 1P/2P children mark whose cursor is on a
        // tile, so P1 shows 1P and hides 2P.
        roleP1About.gameObject.SetActive(true);
        roleP1Select.Find("ui_texiao").gameObject.SetActive(true);
        roleP1Select.Find("ui_texiao/2P").gameObject.SetActive(false);
        roleP1Select.Find("ui_texiao/1P").gameObject.SetActive(true);
        if (lastP1Role != null)
        {
            // Kills the running slide tween tagged "P1" so its OnComplete cannot start the show
            // animation on a model that is about to be hidden.
            DOTween.Kill("P1", false);
            lastP1Role.gameObject.SetActive(false);
        }
        // The clip name is the model's object name plus "_Sound", e.g. Girl_Sound.
        string clipName = tempRole.name + "_Sound";
        musicMgr.getMe().PlaySound(clipName, SceneType.commen, 1);
        // The model is placed 5 below and 2 in front of the panel. From() then runs the tween from
        // x - 50 back to that spot, so the model slides in over 0.5 s.
        tempRole.position = roleP1About.position + new Vector3(0, -5, -2);
        tempRole.gameObject.SetActive(true);
        tempRole.DOMove(tempRole.position + new Vector3(-50, 0, 0), 0.5f).From().OnComplete(() =>
        {
            // A fighter confirmed before it lands keeps its win pose.
            if (!isP1Select) Play1ShowAnimation(tempRole.GetComponent<Animator>());
        }).SetId("P1");
        // DOKill stops any tweens whose target is the previous model's transform, in addition to
        // the id-based kill above.
        if (lastP1Role != null)
        {
            lastP1Role.DOKill(false);
            lastP1Role.gameObject.SetActive(false);
        }
        // The old highlight and panel are switched off after the new ones are switched on. A move
        // redraws only when the role changes, so the old and new objects differ.
        if (lastP1RoleSelect != null)
        {
            lastP1RoleSelect.Find("ui_texiao").gameObject.SetActive(false);
        }

        if (lastP1RoleAbout!=null)
        {
            lastP1RoleAbout.gameObject.SetActive(false);
        }
        // RoleP1Select reads these three fields, so the confirmed role is whichever was displayed
        // last.
        lastP1RoleAbout = roleP1About;
        lastP1RoleSelect = roleP1Select;
        lastP1Role = tempRole;
        return;
    }
    /// <summary>
    /// P2 mirror of DisplayP1RoleAbout. It uses the 2P marker and the "P2" tween id, and the model
    /// slides in from x + 50.
    /// </summary>
    void DisplayP2RoleAbout(RoleSelectType type)
    {
        Transform roleP2About = p2About.Find("Lad_About");
        Transform roleP2Select = roleSelect.Find("Lad");

        Transform tempRole = Roles.Find("Lad");

        switch (type)
        {
            case RoleSelectType.lad:
                roleP2About = p2About.Find("Lad_About");
                roleP2Select = roleSelect.Find("Lad");
                tempRole = Roles.Find("Lad");
                break;
            case RoleSelectType.girl:
                roleP2About = p2About.Find("Girl_About");
                roleP2Select = roleSelect.Find("Girl");
                tempRole = Roles.Find("Girl");
                break;
            case RoleSelectType.sister:
                roleP2About = p2About.Find("Sister_About");
                roleP2Select = roleSelect.Find("Sister");
                tempRole = Roles.Find("Sister");
                break;
            case RoleSelectType.uncle:
                roleP2About = p2About.Find("Uncle_About");
                roleP2Select = roleSelect.Find("Uncle");
                tempRole = Roles.Find("Uncle");
                break;
            default:
                break;
        }



        roleP2About.gameObject.SetActive(true);
        roleP2Select.Find("ui_texiao").gameObject.SetActive(true);
        roleP2Select.Find("ui_texiao/1P").gameObject.SetActive(false);
        roleP2Select.Find("ui_texiao/2P").gameObject.SetActive(true);
        if (lastP2Role != null)
        {
            DOTween.Kill("P2", false);
            lastP2Role.gameObject.SetActive(false);
        }
        string clipName = tempRole.name + "_Sound";
        musicMgr.getMe().PlaySound(clipName, SceneType.commen, 1);
        tempRole.position = roleP2About.position + new Vector3(0, -5, -2);
        tempRole.gameObject.SetActive(true);
        tempRole.DOMove(tempRole.position + new Vector3(50, 0, 0), 0.5f).From().OnComplete(() =>
        {
            if (!isP2Select) Play2ShowAnimation(tempRole.GetComponent<Animator>());
        }).SetId("P2");
        if (lastP2RoleSelect != null)
        {
            lastP2RoleSelect.Find("ui_texiao").gameObject.SetActive(false);
        }
        if (lastP2RoleAbout != null)
        {
            lastP2RoleAbout.gameObject.SetActive(false);
        }
        lastP2RoleAbout = roleP2About;
        lastP2RoleSelect = roleP2Select;
        lastP2Role = tempRole;
        return;
    }
    /// <summary>
    /// Takes the confirmed name from the highlighted tile's object name and removes it from
    /// roleNameList so the computer cannot draw it. Killing "Role1" cancels any pending
    /// show-animation triggers so they do not override the isWin pose.
    /// </summary>
    void RoleP1Select()
    {
        isP1Select = true;
        GameMgr.p1Name = lastP1RoleSelect.name;
        roleNameList.Remove(GameMgr.p1Name);
        DOTween.Kill("Role1", false);
        // Integer Random.Range excludes the max, so index is 0, 1 or 2, giving clip names like
        // Lad_select_2.
        int index = Random.Range(0, 3);
        string clipName = GameMgr.p1Name + "_select_" + index;
        musicMgr.getMe().PlaySound(clipName, SceneType.commen, 1);
        lastP1Role.GetComponent<Animator>().SetBool("isWin", true);
        lastP1RoleSelect.transform.Find("Select").gameObject.SetActive(true);

        IsStartGame();
    }

    /// <summary>
    /// P2 mirror of RoleP1Select; the flag is set after the name is stored, which changes nothing
    /// because no step in between reads it.
    /// </summary>
    void RoleP2Select()
    {
        GameMgr.p2Name = lastP2RoleSelect.name;
        roleNameList.Remove(GameMgr.p2Name);
        isP2Select = true;
        DOTween.Kill("Role2", false);
        int index = Random.Range(0, 3);
        string clipName = GameMgr.p2Name + "_select_" + index;
        musicMgr.getMe().PlaySound(clipName, SceneType.commen, 1);
        lastP2Role.GetComponent<Animator>().SetBool("isWin", true);
        lastP2RoleSelect.transform.Find("Select").gameObject.SetActive(true);
  
        IsStartGame();
    }
    /// <summary>
    /// Runs after each confirm but acts only on the second one, whichever player made it.
    /// </summary>
    void IsStartGame()
    {
        if (isP1Select && isP2Select)
        {
            RoleRivalSelect();
            StartCoroutine(Wait(2.5f));
        }
    }

    /// <summary>
    /// The 2.5 s delay lets the select voice and win pose play. After it, the mode switches to
    /// P1orP2vsPC, the handlers are removed, this screen hides and the loading screen opens with
    /// argument 2.
    /// </summary>
    IEnumerator Wait(float t)
    {
        yield return new WaitForSeconds(t);
        keyMgr.instance.ChangeGameMode(GameModel.P1orP2vsPC);
        DeleteDelegate();
        ShowOrHide(false);
        UI_Loading.ShowOrHide(true, 2);

    }
    /// <summary>
    /// By now both players' names have been removed, leaving two of the four. A random index picks
    /// the first computer role and the remaining one becomes the second; e.g. players on Lad and
    /// Girl leave [Uncle, Sister], and index 1 gives pc1 Sister and pc2 Uncle.
    /// </summary>
    void RoleRivalSelect()
    {
        int index = Random.Range(0, roleNameList.Count);
        GameMgr.pc1Name = roleNameList[index];
        roleNameList.Remove(GameMgr.pc1Name);
        GameMgr.pc2Name = roleNameList.First();
        

    }
    /// <summary>
    /// Show sequence for a model that has finished sliding in: jumpKill at once, rightLift after 1
    /// s, leftLift after 1.5 s. The delayed calls carry id "Role1" so RoleP1Select can cancel them.
    /// </summary>
    void Play1ShowAnimation(Animator ani)
    {
        ani.SetTrigger("jumpKill");
        DOVirtual.DelayedCall(1f, () =>
        {
            ani.SetTrigger("rightLift");
        }).SetId("Role1");
        DOVirtual.DelayedCall(1.5f, () =>
        {
            ani.SetTrigger("leftLift");
        }).SetId("Role1");
    }
    /// <summary>
    /// The same sequence for P2 under id "Role2", which RoleP2Select cancels.
    /// </summary>
    void Play2ShowAnimation(Animator ani)
    {
        ani.SetTrigger("jumpKill");
        DOVirtual.DelayedCall(1f, () =>
        {
            ani.SetTrigger("rightLift");
        }).SetId("Role2");
        DOVirtual.DelayedCall(1.5f, () =>
        {
            ani.SetTrigger("leftLift");
        }).SetId("Role2");
    }
}
