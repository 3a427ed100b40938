/*
 * Singleton P1 state that idles the role while it waits to receive. Enter zeroes the x and y blend
 * values and, after 0.5 s, hides the JumpKillEffIdle hint. Execute leaves for P1IdleState when the
 * rival holds serve, or in P1orP2vsPC when either side holds it. Exit sets isChangeMoveState.
 */
using UnityEngine;

public class P1ReadyJieQiuState : State<P1Controller>
{
	private Transform hint;
	private Transform doubleHint;

    private static P1ReadyJieQiuState _instance;

    public static P1ReadyJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1ReadyJieQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.isDisplayHint = false;

        owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        PlayIdle();

		DG.Tweening.DOVirtual.DelayedCall (0.5f, () =>
		{
			DisplayRoleFlagHint();
		});
    }

    public override void Execute()
    {
        // In any other game mode, Execute never leaves this state.
        if(GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (owner.Ball.CurServer == CurServerType.rival)//先发到自己手里
            {
                owner.StateMachine.ChangeState(P1IdleState.Instance);
            }
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (owner.Ball.CurServer == CurServerType.rival || owner.Ball.CurServer == CurServerType.player)//先发到自己手里
            {
                owner.StateMachine.ChangeState(P1IdleState.Instance);
            }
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

	private void DisplayRoleFlagHint(){

		hint = owner.JumpKillEffIdle.transform;
		hint.gameObject.SetActive (false);

	}
}
