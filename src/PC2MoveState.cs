/*
 * Returns PC2 to idlePosition. Enter uses a run at roleToFarSpeed when the target is at least
 * ballFarRang away, and otherwise a backward-facing move at roleSpeed. Execute steps toward the
 * target each frame. It hands back to Idle as soon as the player's ball heads to this character's
 * side, or, if the rival hit last, on arrival within 0.01.
 */
using UnityEngine;

public class PC2MoveState : State<PC2Controller>
{
    private Vector3 target;
    private float roleSpeed;
    private static PC2MoveState _instance;

    public static PC2MoveState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2MoveState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;
        target = owner.idlePosition;
        // For example, with ballFarRang 3, a target 5 away uses the faster run, while one 2 away
        // keeps roleSpeed.
        if (Vector3.Distance(owner.transform.position, target) >= DataMgr.GetMe().GetBallConf().ballFarRang)
        {
            roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
            owner.transform.LookAt(target);
            PlayRun();
        }
        else
        {
            owner.transform.LookAt(owner.transform.position - Vector3.forward);
            owner.PlayMove(owner.transform.position, target);
        }
    }

    public override void Execute()
    {
        if (owner.Ball.CurServer == CurServerType.player
            && ((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)))
        {
            owner.StateMachine.ChangeState(PC2IdleState.Instance);
        }
        else if (owner.Ball.CurServer == CurServerType.rival && Vector3.Distance(owner.transform.position, target) <= 0.01f)
        {
            owner.StateMachine.ChangeState(PC2IdleState.Instance);
        }
        else
        {
            owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
        }
    }

    public override void Exit()
    {
        owner.isChangeMoveState = false;
        // Arms the move-to-JieQiu request, which Idle honours only once the ball heads to this
        // side.
        owner.isChangeMoveToJieQiuState = true;
    }

    private void PlayRun()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 1);
    }
}
