/*
 * Performs the computer's PuQiu stroke on entry. The side depends on whether the ball is at or
 * right of the role on x. The ball is sent off at once through RivalLeftJiQiu or RivalRightJiQiu
 * with a rolled energy, and the trigger is set afterwards. Unlike the kill and lift states there
 * is no hit roll and no distance test here. Execute then slides the role toward the Placement read
 * at entry, at rolePuQiuSpeed.
 */
using DG.Tweening;
using UnityEngine;

public class PC1PuQiuState : State<PC1Controller>
{
    /// <summary>
    /// 目标点
    /// </summary>
    private Vector3 target;
    private readonly float jieQiuXRange;
    /// <summary>
    /// 角色速度
    /// </summary>
    private float roleSpeed;
    /// <summary>
    /// 头铲方式
    /// </summary>
    private string puQiuName;
    /// <summary>
    /// Effect地址
    /// </summary>
    private readonly string effPath = "Ball/NormalBall";
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1PuQiuState _instance;
    public static PC1PuQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1PuQiuState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        owner.isJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        roleSpeed = DataMgr.GetMe().GetBallConf().rolePuQiuSpeed;
        // Placement is read only here, so later changes to it are not followed during the slide.
        target = owner.Ball.Placement;
        PlayPuQiu();
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        owner.isChangePuQiuState = false;
       
        // Exit sets isChangeMoveState so Idle walks the role back after the slide.
        owner.isChangeMoveState = true;
    }
    /// <summary>
    /// 播放头铲
    /// </summary>
    void PlayPuQiu()
    {
        // An equal x goes to the left stroke.
        if (owner.Ball.transform.position.x >= owner.transform.position.x)
        {
            puQiuName = "leftPuQiu";
            LeftPuQiu();
        }
        else
        {
            puQiuName = "rightPuQiu";
            RightPuQiu();
        }
        owner.Anim.SetTrigger(puQiuName);
    }
    /// <summary>
    /// 左侧头铲
    /// </summary>
    void LeftPuQiu()
    {
        PlayNormalBall();
        owner.Ball.RivalLeftJiQiu(owner.transform.position, RandomMgr.Instance.GetJiQiuEnergy());
    }
    /// <summary>
    /// 右侧头铲
    /// </summary>
    void RightPuQiu()
    {
        PlayNormalBall();
        owner.Ball.RivalRightJiQiu(owner.transform.position, RandomMgr.Instance.GetJiQiuEnergy());
    }
    void PlayNormalBall()
    {
       
        owner.UpdatePC1EnergyBar();
        GameObject eff = Singleton<GameMgr>.instance.InstantiateObject(effPath);
        eff.transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();
        owner.isChangeMoveToJieQiuState = false;
        // The old tween is stopped after the effect spawns, and the Rival call that follows sets
        // the new path.
        owner.Ball.StopTween();
    }
}
