/*
 * Runs P2 toward the ball's Placement to receive it. Enter reads Placement once, shows the
 * JumpKillEffIdle marker, and uses the same far or near speed and facing rules as P2MoveState.
 * Execute steps toward that fixed target and returns to P2IdleState on arrival, or early for a
 * wide ball. Exit clears isChangeMoveToJieQiuState, so P2IdleState starts no further chase until
 * P2MoveState arms the flag again.
 */
using UnityEngine;

/// <summary>
/// P2移动去接球
/// </summary>
public class P2MoveToJieQiuState : State<P2Controller> {

    public P2MoveToJieQiuState() { }

    private static P2MoveToJieQiuState _instance;
    public static P2MoveToJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2MoveToJieQiuState();
            }
            return _instance;
        }
    }

    private Vector3 target;
    private float roleSpeed;

    private Transform Hint;
    public override void Enter() {
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;

        // The target is fixed here; later changes to Placement are not followed.
        target = owner.Ball.Placement;
        Hint = owner.JumpKillEffIdle.transform;
        Hint.gameObject.SetActive(true);

        target = new Vector3(target.x, target.y, target.z); 

        if (Vector3.Distance(owner.transform.position, target) >= DataMgr.GetMe().GetBallConf().ballFarRang)
        {
            roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
            owner.transform.LookAt(target);
            PlayRun();
        }
        else
        {
            if (GameMgr.gameModel == GameModel.P1vsP2)
            {
                owner.transform.LookAt(owner.transform.position - Vector3.forward);
            }
            else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                owner.transform.LookAt(owner.transform.position + Vector3.forward);
            }
            
            owner.PlayMove(owner.transform.position, target);
        }
    }



    public override void Execute() {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

        // Cut-off for a wide ball: when Placement lies beyond 4.1 in x either way, P2 stops once
        // it passes 3.5 in x. For a Placement x of 5, P2 halts just past x 3.5 instead of running
        // on to 5.
        if (owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1)
        {
            if(owner.transform.position.x > 3.5 || owner.transform.position.x < -3.5)
            {
                owner.StateMachine.ChangeState(P2IdleState.Instance);
                return;
            }
        }

        if (Vector3.Distance(owner.transform.position, target) <= 0.01f) {
            owner.StateMachine.ChangeState(P2IdleState.Instance);
        }
    }
    public override void Exit()
    {
        owner.isChangeMoveToJieQiuState = false;
    }

    private void PlayRun() {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 1);
    }


}
