/*
 * Idle state for the player's character: on entry it zeroes the blend parameters and faces
 * forward, and each update decides whether to leave. A pending move flag sends it to P1MoveState.
 * Otherwise, while the ball is moving and the rival served, it switches to P1MoveToJieQiuState
 * once the receive flag is set; in P1orP2vsPC this also requires the ball to land on this player's
 * side of x = 0.
 */
using UnityEngine;

public class P1IdleState : State<P1Controller>
{
    private static P1IdleState _instance;

    public static P1IdleState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1IdleState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        PlayIdle();
        owner.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public override void Execute()
    {
        // Nothing but a pending move happens while the ball is not moving.
        if (!owner.Ball.IsMove && !owner.isChangeMoveState)
        {
            return;
        }
        // The move flag is checked first, so it takes priority over a pending receive.
        if (owner.isChangeMoveState)
        {
            owner.StateMachine.ChangeState(P1MoveState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.rival)
            {
                owner.StateMachine.ChangeState(P1MoveToJieQiuState.Instance);
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC && owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.rival && (owner.idlePosition.x > 0f && owner.Ball.Placement.x > 0f || owner.idlePosition.x <= 0f && owner.Ball.Placement.x <= 0f))
        {
            // Sides are compared by the sign of x: an idle x of 2 with a placement x of 3 matches,
            // but 2 with -1 does not; x = 0 counts as the negative side.
            Debug.Log("owner.idlePosition" + owner.idlePosition + "owner.Ball.Placement" + owner.Ball.Placement);
            owner.StateMachine.ChangeState(P1MoveToJieQiuState.Instance);
        }
    }

    public override void Exit()
    {
    }

    public void PlayIdle()
    {
        owner.Anim.SetFloat("x", 0f);
        owner.Anim.SetFloat("y", 0f);
    }

    /// <summary>
    /// Switches to kill or lift when the rival's moving ball is close: placement within ±4.1 in x,
    /// height at most 2, and within jiQiuDistance on both x and z.
    /// </summary>
    private void JiQiu()
    {
        if (!owner.Ball.IsMove || owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1 || owner.Ball.transform.position.y > 2f || owner.Ball.CurServer == CurServerType.player)
        {
            return;
        }
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;
        if (Mathf.Abs(z) > DataMgr.GetMe().GetBallConf().jiQiuDistance || Mathf.Abs(x) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            return;
        }
        // At a height of 1 or more the ball is killed; below 1 it is lifted only if it is at least
        // Ball.distance high, e.g. y 0.5 with a distance of 0.3 lifts, and otherwise nothing
        // changes.
        if (owner.Ball.transform.position.y >= 1f)
        {
            owner.StateMachine.ChangeState(P1KillState.Instance);
        }
        else if (owner.Ball.transform.position.y < 1f && owner.Ball.transform.position.y >= owner.Ball.distance)
        {
            owner.StateMachine.ChangeState(P1LiftState.Instance);
        }
    }
}
