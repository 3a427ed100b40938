/*
 * Holds PC2 still while waiting for a serve, and hands over to Idle once the player's side becomes
 * the current server. Exit then requests a move back to idlePosition.
 */
using UnityEngine;
using DG.Tweening;

public class PC2ReadyJieQiuState : State<PC2Controller>
{
    private Transform hint;
    private static PC2ReadyJieQiuState _instance;

    public static PC2ReadyJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2ReadyJieQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        // Clears hit flags left from the last rally so that Idle can start a new hit.
        owner.isJiQiu = false;
        owner.isDownKeyJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        PlayIdle();

        // The hint is hidden after a 0.5 s delay that ignores timeScale, because the final
        // argument is true.
        DOVirtual.DelayedCall(0.5f, () => { DisplayRoleHint(); }, true);
    }

    public override void Execute()
    {
        if (owner.Ball.CurServer == CurServerType.player)
        {
            owner.StateMachine.ChangeState(PC2IdleState.Instance);
        }
    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private void PlayIdle()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }

    //隐藏角色的接球范围
    private void DisplayRoleHint()
    {
        hint = owner.JumpKillEffIdle.transform;
        hint.gameObject.SetActive(false);
    }
}
