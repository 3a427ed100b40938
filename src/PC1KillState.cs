/*
 * Plays a left or right kill animation, with the side chosen by RandomMgr, then rolls whether the
 * stroke connects. The ball is sent off only when the roll passes, the ball is within
 * jiQiuDistance on both axes, served by player, and at a height from 1 to 2. The left side uses
 * RivalNormalBall and the right side uses RivalKillBall. Entry sets isJiQiu and a successful
 * launch clears it. Exit clears isChangeKillState and sets isChangeMoveState, so Idle walks the
 * role back next.
 */
using DG.Tweening;
using UnityEngine;

public class PC1KillState : State<PC1Controller>
{
    private string killName;
    private Orientation orie;
    /// <summary>
    /// Effect地址
    /// </summary>
    private string effKillPath = "Ball/KillBall";
    private string effNormalPath = "Ball/NormalBall";
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1KillState _instance;
    public static PC1KillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1KillState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.isJiQiu = true;
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        PlayKill();
    }
    
    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        owner.isChangeKillState = false;
       
        owner.isChangeMoveState = true;
    }
    /// <summary>
    /// 播放击球
    /// </summary>
    void PlayKill()
    {
        // Offsets are role minus ball, the reverse of Idle's order. Only their absolute values are
        // used, so the sign does not matter.
        float z = owner.transform.position.z - owner.Ball.transform.position.z;
        float x = owner.transform.position.x - owner.Ball.transform.position.x;
        // The clip always plays; the random miss roll and the jump-smash return roll after it can
        // leave the ball unreturned and isJiQiu still true.
        if(RandomMgr.Instance.GetJiQiuOrientation(owner.transform))
        {
            // The left side sends an ordinary ball through RivalLeftUpJiQiu with the normal effect
            // and trailer, not a kill.
            killName = "leftKill";
            owner.Anim.SetTrigger(killName);
            // A failed roll returns after the trigger, so the animation still plays while the ball
            // keeps its current path.
            if (RandomMgr.Instance.IsCanJiQiu() == false)
            {
                return;
            }
            // A ball flagged isJumpKillBall needs a second roll, IsCanJieJumpKill, before it can
            // be played.
            if (owner.Ball.isJumpKillBall && RandomMgr.Instance.IsCanJieJumpKill()==false)
            {
                return;
            }
            // The height window of 1 to 2 inclusive is the same band in which Idle and
            // PC1MoveToJieQiuState request this state.
            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                owner.Ball.CurServer == CurServerType.player && owner.Ball.transform.position.y <= 2 &&
                owner.Ball.transform.position.y >= 1)
            {
                RivalNormalBall(RandomMgr.Instance.GetJiQiuEnergy());
                return;
            }
        }
        else
        {
            killName = "rightKill";
            owner.Anim.SetTrigger(killName);
            if (RandomMgr.Instance.IsCanJiQiu() == false)
            {
                return;
            }
            if (owner.Ball.isJumpKillBall && RandomMgr.Instance.IsCanJieJumpKill()==false)
            {
                return;
            }
            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                owner.Ball.CurServer == CurServerType.player && owner.Ball.transform.position.y <= 2 &&
                owner.Ball.transform.position.y >= 1)
            {
                RivalKillBall(RandomMgr.Instance.GetJiQiuEnergy());
                return;
            }
        }

    }
    /// <summary>
    /// 机器人打出普通球
    /// </summary>
    void RivalNormalBall(float energy)
    {
        // Clearing isJiQiu lets Idle's own hit check run again for the next ball.
        owner.PlayHitSound(owner.gameObject.name);
        owner.isJiQiu = false;
        owner.UpdatePC1EnergyBar();
        owner.isChangeMoveToJieQiuState = false;
        GameObject eff = Singleton<GameMgr>.instance.InstantiateObject(effNormalPath);
        eff.transform.position = owner.Ball.transform.position;
        // The running tween is stopped before RivalLeftUpJiQiu starts the new path from the role's
        // position with the rolled energy.
        owner.Ball.StopTween();
        owner.Ball.RivalLeftUpJiQiu(owner.transform.position, energy);
        owner.Ball.DisplayNormalTrailer();
    }
    /// <summary>
    /// 机器人扣球
    /// </summary>
    void RivalKillBall(float energy)
    {
        owner.PlayHitSound(owner.gameObject.name);
        owner.isJiQiu = false;
        owner.UpdatePC1EnergyBar();
        owner.isChangeMoveToJieQiuState = false;
        // The effect spawns where the ball is at the moment of contact, before the ball's path
        // changes.
        GameObject eff = Singleton<GameMgr>.instance.InstantiateObject(effKillPath);
        eff.transform.position = owner.Ball.transform.position;
        owner.Ball.StopTween();
        owner.Ball.RivalKill(owner.transform.position, energy);
        owner.Ball.DisplayKillTrailer();
    }
}
