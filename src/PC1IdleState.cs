/*
 * Acts as the central waiting state of the computer role. Each frame it reads request flags that
 * other states set on the controller and switches to the matching state. When no flag is set, it
 * checks for itself whether the ball is near and low enough for a kill, a jump kill or a lift.
 * PC1MoveToJieQiuState sets flags such as isChangeKillState and then returns here, so the order of
 * the checks in Execute decides which request is served.
 */
using DG.Tweening;
using UnityEngine;

public class PC1IdleState : State<PC1Controller>
{
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1IdleState _instance;

    public static PC1IdleState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1IdleState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        // Resets the yaw to 180 on each entry, because the move states turn the role toward a
        // target with LookAt.
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        PlayIdle();
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        // While the ball is stopped (between rallies or during a jump smash) only a pending move is
        // read; the other flags wait until the ball moves again.
        if (owner.Ball.IsMove == false)
        {
            if (owner.isChangeMoveState) owner.StateMachine.ChangeState(PC1MoveState.Instance);
            return;
        }
        //当拉起Ball
        if (owner.isChangeLiftState)
        {
            // Flags are tested in a fixed priority: lift, kill, PuQiu, move, move-to-JieQiu, then
            // jump kill. Each branch returns, so when two flags are set the earlier one wins. Idle
            // itself clears none of them, so the later flag stays set for a later frame.
            owner.StateMachine.ChangeState(PC1LiftState.Instance);
            return;
        }
        //当击球
        if (owner.isChangeKillState)
        {
            owner.StateMachine.ChangeState(PC1KillState.Instance);
            return;
        }
        //当头铲球
        if (owner.isChangePuQiuState)
        {
            owner.StateMachine.ChangeState(PC1PuQiuState.Instance);
            return;
        }
        //当准备移动
        if (owner.isChangeMoveState)
        {
            owner.StateMachine.ChangeState(PC1MoveState.Instance);
            return;
        }

        //当准备移动接球
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            // In single-player mode the role walks to the ball's Placement only while CurServer is
            // player.
            if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(PC1MoveToJieQiuState.Instance);
                return;
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (owner.isChangeMoveToJieQiuState && owner.Ball.CurServer == CurServerType.player)
            {
                // Half-court test: the role only reacts when idlePosition.x and Placement.x share
                // a sign, with zero counting as the negative side. For example, idlePosition.x 2
                // with Placement.x -1.5 fails, so this controller ignores that ball.
                if ((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0))
                {
                    Debug.Log("owner.idlePosition" + owner.idlePosition + "owner.Ball.Placement" + owner.Ball.Placement);
                    owner.StateMachine.ChangeState(PC1MoveToJieQiuState.Instance);
                    return;
                }
            }
        }
        //当准备跳起击球
        if (owner.isChangeJumpKillState)
        {
            owner.StateMachine.ChangeState(PC1JumpKillState.Instance);
            return;
        }
        JiQiu();

    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
       
    }
    /// <summary>
    /// 播放待机动画
    /// </summary>
    public void PlayIdle()
    {
       owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 0);
    }

  
    /// <summary>
    /// 机器人击球
    /// </summary>
    void JiQiu()
    {
        if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (!((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)))
            {
                return;
            }
        }
        // Returns without acting in any of these cases: the ball is stopped, its Placement x is
        // outside -4.1..4.1, its height is above 2, a stroke is already in progress (isJiQiu), or
        // CurServer is rival.
        if (owner.Ball.IsMove == false ||
            owner.Ball.Placement.x > 4.1|| owner.Ball.Placement.x < -4.1 ||
            owner.Ball.transform.position.y > 2 || owner.isJiQiu ||
            owner.Ball.CurServer == CurServerType.rival)
        {
            return;
        }
        // Reach is a box tested per axis, not a radius. With jiQiuDistance 1, an offset of (0.9,
        // 0.9) passes although its length is about 1.27.
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;
        if (Mathf.Abs(z) > DataMgr.GetMe().GetBallConf().jiQiuDistance || Mathf.Abs(x) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            return;
        }
        // Height picks the stroke. From 1 to 2 it is a kill, or a jump kill when PC1's energy bar
        // is full, the roll allows it and the ball is not itself a jump-kill ball. From
        // Ball.distance up to just under 1 it is a lift. Below Ball.distance nothing happens this
        // frame.
        if (owner.Ball.transform.position.y >= 1)
        {
            if (Singleton<GameMgr>.instance.IsPC1EnergyBarFull)
            {
                if (RandomMgr.Instance.IsCanJumpKillJiQiu() && owner.Ball.isJumpKillBall == false)
                {
                    owner.StateMachine.ChangeState(PC1JumpKillState.Instance);
                    return;
                }
            }
            owner.StateMachine.ChangeState(PC1KillState.Instance);
        }
        else if (owner.Ball.transform.position.y < 1 && owner.Ball.transform.position.y >= owner.Ball.distance)
        {
            owner.StateMachine.ChangeState(PC1LiftState.Instance);
        }
        
    }
}
