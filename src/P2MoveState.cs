/*
 * Walks P2 back to its rest spot, which is GameMgr.RivalIdlePoint in P1vsP2 and owner.idlePosition
 * against the PC. Enter chooses the speed and the facing. A distance of at least ballFarRang
 * switches to roleToFarSpeed, turns P2 toward the target and plays the run blend. A shorter trip
 * keeps P2 facing along z and lets PlayMove animate the step. Execute steps with MoveTowards and
 * returns to P2IdleState on arrival, or earlier when CurServer calls for a chase. Exit clears
 * isChangeMoveState and arms isChangeMoveToJieQiuState.
 */
using UnityEngine;

/// <summary>
/// P2移动状态
/// </summary>
public class P2MoveState : State<P2Controller> {
    public P2MoveState() { }

    private static P2MoveState _instance;
    public static P2MoveState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2MoveState();
            }
            return _instance;
        }
    }

    private Vector3 target;
    private float roleSpeed;
    public override void Enter() {
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;

        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            target = GameMgr.RivalIdlePoint;
        }else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            target = owner.idlePosition;
        }
        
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
                // P2 faces -z in P1vsP2 and +z against the PC. This matches the 180 and 0 degree
                // facing that the other states use.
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


        // Abandons the walk as soon as a chase is due. Because Exit arms
        // isChangeMoveToJieQiuState, P2IdleState can start P2MoveToJieQiuState on its next
        // Execute.
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(P2IdleState.Instance);
                return;
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (owner.Ball.CurServer == CurServerType.rival)
            {
                if((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0))
                {
                    owner.StateMachine.ChangeState(P2IdleState.Instance);
                    return;
                }
            }
        }

        // P2 moves at most roleSpeed times deltaTime per frame. If roleSpeed were 6 at 60 frames
        // per second, that is 0.1 units a frame, so a 3 unit trip takes about 30 frames.
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

        // MoveTowards never overshoots and lands exactly on target, so this test ends the walk on
        // the arrival frame.
        if (Vector3.Distance(owner.transform.position, target) <= 0.01f) {
            owner.StateMachine.ChangeState(P2IdleState.Instance);
        }
    }
    public override void Exit()
    {
        owner.isChangeMoveState = false;
        owner.isChangeMoveToJieQiuState = true;
    }

    private void PlayRun() {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 1);
    }
}
