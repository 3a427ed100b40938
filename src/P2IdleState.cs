/*
 * Holds P2 at rest with the idle blend, where x and y are both 0, and decides where P2 goes next.
 * Each frame Execute reads two flags on the owner. isChangeMoveState is set by the hitting and
 * ready states when they exit, and it sends P2 back to its rest spot through P2MoveState.
 * isChangeMoveToJieQiuState is set when P2MoveState exits, and it lets P2 chase the ball's
 * Placement through P2MoveToJieQiuState once CurServer matches the mode. P2 faces 180 degrees in
 * P1vsP2 and 0 degrees against the PC.
 */
using UnityEngine;

public class P2IdleState : State<P2Controller> {

    public P2IdleState() { }
    private static P2IdleState _instance;
    public static P2IdleState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2IdleState();
            }
            return _instance;
        }
    }
    public override void Enter() {
        PlayIdle();

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public override void Execute() {
        // Nothing but a pending return to the rest spot is decided while the ball is at rest, so
        // a served or dead ball never pulls P2 off its spot.
        if (!owner.Ball.IsMove && !owner.isChangeMoveState)
        {
            return;
        }
        // Returning to the rest spot comes before chasing the ball: while isChangeMoveState is
        // set, the JieQiu checks below are never reached.
        if (owner.isChangeMoveState) {
            owner.StateMachine.ChangeState(P2MoveState.Instance);
            return;
        }

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            // In P1vsP2 the chase starts when CurServer is player; against the PC it starts on
            // rival, and only after the side check below.
            if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(P2MoveToJieQiuState.Instance);
                return;
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.rival)
            {
                // P2 only chases a ball whose Placement is on the same side of x = 0 as its idle
                // spot. With idle x 2, a Placement x of 1.5 starts the chase and a Placement x of
                // -1 does not. An x of exactly 0 counts with the negative side.
                if((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0))
                {
                    Debug.Log("owner.idlePosition" + owner.idlePosition.ToString()+ "owner.Ball.Placement" + owner.Ball.Placement.ToString());
                    owner.StateMachine.ChangeState(P2MoveToJieQiuState.Instance);
                    return;
                }
            }
        }
    }
    public override void Exit()
    {
    }

    public void PlayIdle() {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }

    /// <summary>
    /// Picks a hit by height. The ball must be moving, within 4.1 of centre in x, at most 2 high,
    /// and CurServer must not be player. P2 must also be within jiQiuDistance of the ball in both x
    /// and z. A ball at y 1 or higher goes to P2KillState, a ball from Ball.distance up to 1 goes
    /// to P2LiftState, and a lower ball is left alone.
    /// </summary>
    private void JiQiu() {

        if (owner.Ball.IsMove && owner.Ball.Placement.x <= 4.1 && owner.Ball.Placement.x >= -4.1 && owner.Ball.transform.position.y <= 2 && owner.Ball.CurServer != CurServerType.player) {


            float z = owner.Ball.transform.position.z - owner.transform.position.z;
            float x = owner.Ball.transform.position.x - owner.transform.position.x;

            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance) {

                if (owner.Ball.transform.position.y >= 1)
                {
                    owner.StateMachine.ChangeState(P2KillState.Instance);
                }
                else if (owner.Ball.transform.position.y < 1 && owner.Ball.transform.position.y >= owner.Ball.distance)
                {
                    owner.StateMachine.ChangeState(P2LiftState.Instance);
                }
            }
        }
    }
}
