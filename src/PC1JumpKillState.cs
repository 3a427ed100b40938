/*
 * Runs the computer's jump kill on entry. It clears the jump-kill request and isJiQiu, pins the
 * ball to the JumpKillBallPoint child, stops the ball, slows the animator to 0.3, and starts the
 * jump camera, sound and effects. Execute is empty, so leaving this state depends on some other
 * caller changing state.
 */
using DG.Tweening;
using UnityEngine;

public class PC1JumpKillState : State<PC1Controller>
{
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1JumpKillState _instance;
    private readonly string jumpKillName = "jumpKill";

    public static PC1JumpKillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1JumpKillState();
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
        owner.isChangeJumpKillState = false;
        owner.isJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        owner.Anim.speed = 0.3f;
        owner.Ball.StopTween();
        owner.Ball.transform.position = owner.transform.Find("JumpKillBallPoint").position;
        UI_Fight.GetMe().IsDisplayEnergyBar(false);

        Singleton<musicMgr>.getMe().PlaySound("jumpKill", SceneType.fight, 1);
        CameraMgr.Instance.DisplayRoleJumpKillCamera(owner.transform);
        // With IsMove false, Idle honours only isChangeMoveState and the JieQiu hit checks return
        // early, so no stroke starts during the jump.
        owner.Ball.ChangeIsMove(false);
        RivalJumpKill();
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
        // Idle honours isChangeMoveState even while the ball is stopped, so the role can walk back
        // once this state ends.
        owner.isChangeMoveState = true;
        owner.isChangeMoveToJieQiuState = false;
    }

    /// <summary>
    /// 播放跳杀
    /// </summary>
    void RivalJumpKill()
    {
        owner.Anim.SetTrigger(jumpKillName);
        owner.StartJumpEffect();
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.JumpKillEff.Play();
    }
}
