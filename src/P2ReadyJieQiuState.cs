/*
 * Keeps P2 standing in the idle blend while waiting to receive, facing for the mode. Execute hands
 * over to P2IdleState on CurServer: player in P1vsP2, rival or player against the PC. Exit arms
 * isChangeMoveState, so P2IdleState first walks P2 to its rest spot.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 准备接球状态
/// </summary>
public class P2ReadyJieQiuState : State<P2Controller> {

    public P2ReadyJieQiuState() { }

    private static P2ReadyJieQiuState _instance;
    public static P2ReadyJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2ReadyJieQiuState();
            }
            return _instance;
        }
    }
    public override void Enter() {

        owner.isDisplayHint = false;

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        PlayIdle();

        // Hides the JumpKillEffIdle marker 0.5 seconds after Enter. Nothing cancels this call, so
        // it still runs if the state has already changed by then.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            DisplayRoleHint();
        });
    }

    private Transform hint;
    private Transform doubleHint;
    public override void Execute() {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            // No return follows ChangeState here, but nothing else in Execute runs after it.
            if (owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(P2IdleState.Instance);
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (owner.Ball.CurServer == CurServerType.rival || owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(P2IdleState.Instance);
            }
        }

    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private void PlayIdle() {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }
    void DisplayRoleHint()
    {
        hint = owner.JumpKillEffIdle.transform;

        hint.gameObject.SetActive(false);


    }
}
