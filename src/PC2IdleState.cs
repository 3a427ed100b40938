/*
 * Acts as the hub state for the PC2 controller. Each frame it reads the request flags that other
 * states set on the owner and switches to the matching state. When no flag is set, it decides on
 * its own whether the ball is close enough to hit. Most action states are therefore reached by
 * setting a flag and passing through here, and Enter turns the character to 180 degrees of Y and
 * zeroes the blend parameters.
 */
using UnityEngine;
using DG.Tweening;

public class PC2IdleState : State<PC2Controller>
{
    private static PC2IdleState _instance;

    public static PC2IdleState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2IdleState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        PlayIdle();
    }

    public override void Execute()
    {
        // Only a pending move is decided while the ball is not in flight; the other flags wait
        // here until it moves again.
        if (!owner.Ball.IsMove)
        {
            if (owner.isChangeMoveState) owner.StateMachine.ChangeState(PC2MoveState.Instance);
            return;
        }

        // Flags are tested in a fixed priority: lift, kill, PuQiu, move, move-to-JieQiu, then jump
        // kill. Only the first true one is acted on, and the others are not cleared here.
        if (owner.isChangeLiftState)
        {
            owner.StateMachine.ChangeState(PC2LiftState.Instance);
        }
        else if (owner.isChangeKillState)
        {
            owner.StateMachine.ChangeState(PC2KillState.Instance);
        }
        else if (owner.isChangePuQiuState)
        {
            owner.StateMachine.ChangeState(PC2PuQiuState.Instance);
        }
        else if (owner.isChangeMoveState)
        {
            owner.StateMachine.ChangeState(PC2MoveState.Instance);
        }
        else if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.player
            && ((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)))
        {
            Debug.Log("owner.idlePosition" + owner.idlePosition.ToString() + "owner.Ball.Placement" + owner.Ball.Placement.ToString());
            owner.StateMachine.ChangeState(PC2MoveToJieQiuState.Instance);
        }
        else if (owner.isChangeJumpKillState)
        {
            owner.StateMachine.ChangeState(PC2JumpKillState.Instance);
        }
        else
        {
            JiQiu();
        }
    }

    public override void Exit()
    {

    }

    public void PlayIdle()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }

    //机球
    private void JiQiu()
    {
        // Returns unless the ball is in flight, lands within ±4.1 on x, is no higher than 2, no
        // hit is already under way, and the rival did not hit it last.
        if (!owner.Ball.IsMove || owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1 || owner.Ball.transform.position.y > 2 || owner.isJiQiu || owner.Ball.CurServer == CurServerType.rival)
        {
            return;
        }

        float distanceZ = owner.Ball.transform.position.z - owner.transform.position.z;
        float distanceX = owner.Ball.transform.position.x - owner.transform.position.x;
        // Each axis is tested separately, so reach is a square: with jiQiuDistance 1, a ball 0.9
        // away on both x and z still counts.
        if (Mathf.Abs(distanceZ) > DataMgr.GetMe().GetBallConf().jiQiuDistance || Mathf.Abs(distanceX) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            return;
        }

        // Height picks the shot. At y ≥ 1 it is a kill, or a jump kill if the energy bar is full,
        // the roll allows it and the ball is not a jump-kill ball. Between Ball.distance and 1 it
        // is a lift; lower, nothing happens.
        if (owner.Ball.transform.position.y >= 1)
        {
            if (Singleton<GameMgr>.instance.IsPC2EnergyBarFull && RandomMgr.Instance.IsCanJumpKillJiQiu() && !owner.Ball.isJumpKillBall)
            {
                owner.StateMachine.ChangeState(PC2JumpKillState.Instance);
            }
            else
            {
                owner.StateMachine.ChangeState(PC2KillState.Instance);
            }
        }
        else if (owner.Ball.transform.position.y < 1 && owner.Ball.transform.position.y >= owner.Ball.distance)
        {
            owner.StateMachine.ChangeState(PC2LiftState.Instance);
        }
    }
}
