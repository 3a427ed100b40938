/*
 * Keeps the computer role standing while it waits to receive. Entry clears isJiQiu and
 * isDownKeyJiQiu and hides the JumpKillEffIdle object after 0.5 seconds. Execute returns to Idle
 * once CurServer shows the rally has started. Exit sets isChangeMoveState so Idle first walks the
 * role to its resting point.
 */
using DG.Tweening;
using UnityEngine;

public class PC1ReadyJieQiuState : State<PC1Controller>
{
    /// <summary>
    /// 显示角色回合
    /// </summary>
    private Transform hint;
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1ReadyJieQiuState _instance;
    public static PC1ReadyJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1ReadyJieQiuState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        owner.isJiQiu = false;
        owner.isDownKeyJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        PlayIdle();
        DOVirtual.DelayedCall(0.5f, () =>
        {
            DisplayRoleHint();
        }, true);
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            if (owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            // In two-controller mode either player or rival ends the wait, so only other CurServer
            // values keep the role here.
            if (owner.Ball.CurServer == CurServerType.player || owner.Ball.CurServer == CurServerType.rival)
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }
    /// <summary>
    /// 播放待机
    /// </summary>
    void PlayIdle()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }
    void DisplayRoleHint()
    {
        hint = owner.JumpKillEffIdle.transform;
        // Hides the hint object, the reverse of PC1ReadyFaQiuState's DisplayHint.
        hint.gameObject.SetActive(false);
    }
}
