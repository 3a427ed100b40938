/*
 * Walks the computer role back to its resting point after a stroke. P1vsPC uses
 * GameMgr.RivalIdlePoint and P1orP2vsPC uses the controller's idlePosition. A target at least
 * ballFarRang away gets roleToFarSpeed and a run facing the target; a nearer one keeps roleSpeed
 * and uses owner.PlayMove. Execute steps the role each frame and returns to Idle when needed. Exit
 * sets isChangeMoveToJieQiuState so Idle may then chase the ball.
 */
using DG.Tweening;
using UnityEngine;

public class PC1MoveState : State<PC1Controller>
{
    /// <summary>
    /// 移动目标值
    /// </summary>
    private Vector3 target;
    /// <summary>
    /// 角色速度
    /// </summary>
    private float roleSpeed;
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1MoveState _instance;
    public static PC1MoveState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1MoveState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        #region 添加音效
        // Random.Range with int arguments excludes the upper bound, so the sound name is one of
        // Step0 to Step3.
        int stepIndex = Random.Range(0, 4);
        string name = "Step" + stepIndex;
        Singleton<musicMgr>.getMe().PlaySound(name, SceneType.fight, 1);
        #endregion
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            target = GameMgr.RivalIdlePoint;
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            target = owner.idlePosition;
        }
        if (Vector3.Distance(owner.transform.position, target) >= DataMgr.GetMe().GetBallConf().ballFarRang)
        {
            roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
            owner.transform.LookAt(target);
            PlayRun();
            return;
        }
        // Looking at position minus forward turns the role to face -z for the short walk.
        owner.transform.LookAt(owner.transform.position - Vector3.forward);
        owner.PlayMove(owner.transform.position, target);
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            if (owner.Ball.CurServer == CurServerType.player)
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
            else if (owner.Ball.CurServer == CurServerType.rival && Vector3.Distance(owner.transform.position, target) <= 0.01f)
            {
                // While CurServer is player the walk stops at once, ready to receive. While it is
                // rival, the role must come within 0.01 of the target first.
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            // In two-controller mode only a player ball landing on this controller's half
            // interrupts the walk.
            if (owner.Ball.CurServer == CurServerType.player && ((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)))
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
            else if (owner.Ball.CurServer == CurServerType.rival && Vector3.Distance(owner.transform.position, target) <= 0.01f)
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }



        // This still runs after a ChangeState call earlier in the same Execute, so the role takes
        // one more step on that frame.
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        owner.isChangeMoveState = false;
        owner.isChangeMoveToJieQiuState = true;
    }
    /// <summary>
    /// 播放跑步
    /// </summary>
    void PlayRun()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 1);
    }
     
}
