/*
 * Plays the computer's lift stroke for low balls. A random side picks the left or right trigger.
 * Then the same hit roll, jump-kill roll and box distance test as the kill state decide whether
 * the ball is sent off through RivalLeftJiQiu or RivalRightJiQiu. Exit clears isChangeLiftState
 * and sets isChangeMoveState.
 */
using DG.Tweening;
using UnityEngine;

public class PC1LiftState : State<PC1Controller>
{
    private string liftName;
    /// <summary>
    /// Effect地址
    /// </summary>
    private readonly string effPath = "Ball/NormalBall";
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1LiftState _instance;
    public static PC1LiftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1LiftState();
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
        PlayLift();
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
        owner.isChangeLiftState = false;
       
        owner.isChangeMoveState = true;
    }
    /// <summary>
    /// 播放拉起
    /// </summary>
    void PlayLift()
    {
        float z = owner.transform.position.z - owner.Ball.transform.position.z;
        float x = owner.transform.position.x - owner.Ball.transform.position.x;
        // The roll is stored once so both branches test the same result. Since it is a bool, the
        // else-if on false covers every remaining case.
        bool isLeftRandom = RandomMgr.Instance.GetJiQiuOrientation(owner.transform);
        if (isLeftRandom == true)
        {
            liftName = "leftLift";
            owner.Anim.SetTrigger(liftName);
            // Returning here leaves the trigger fired and isJiQiu still true while the ball goes
            // on unplayed.
            if (RandomMgr.Instance.IsCanJiQiu() == false)
            {
                return;
            }
            if (owner.Ball.isJumpKillBall && RandomMgr.Instance.IsCanJieJumpKill()==false)
            {
                return;
            }
            // Only the upper height bound of 1 is checked here. The lower bound, Ball.distance,
            // was applied by the caller that requested the lift.
            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance &&
                owner.Ball.CurServer == CurServerType.player && owner.Ball.transform.position.y <= 1)
            {
                LeftLift(RandomMgr.Instance.GetJiQiuEnergy());
                return;
            }
        }
        else if (isLeftRandom == false)
        {
            liftName = "rightLift";
            owner.Anim.SetTrigger(liftName);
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
                owner.Ball.CurServer == CurServerType.player && owner.Ball.transform.position.y <= 1)
            {
                RightLift(RandomMgr.Instance.GetJiQiuEnergy());
                return;
            }
        }

    }

    /// <summary>
    /// Shared by both sides: hit sound, energy-bar update, effect and trailer. Clearing
    /// isChangeMoveToJieQiuState stops Idle from sending the role after the ball it has just
    /// played.
    /// </summary>
    void PlayNormalBall()
    {
        owner.PlayHitSound(owner.gameObject.name);
        owner.isJiQiu = false;
        owner.UpdatePC1EnergyBar();
        owner.isChangeMoveToJieQiuState = false;
        GameObject eff = Singleton<GameMgr>.instance.InstantiateObject(effPath);
        eff.transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();
    }
    /// <summary>
    /// 机器人向左拉起
    /// </summary>
    void LeftLift(float energy)
    {
        PlayNormalBall();
        // The tween is stopped after the effect spawns and before RivalLeftJiQiu starts the new
        // trajectory.
        owner.Ball.StopTween();
        owner.Ball.RivalLeftJiQiu(owner.transform.position, energy);
            
    }
    /// <summary>
    /// 机器人向右拉起
    /// </summary>
    void RightLift(float energy)
    {
        PlayNormalBall();
        owner.Ball.StopTween();
        owner.Ball.RivalRightJiQiu(owner.transform.position, energy);
    }
}
