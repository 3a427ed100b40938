/*
 * Chases the ball's Placement and decides on the way which stroke to request. Each frame it steps
 * toward the target, then tests the ball much as Idle does. It sets isChangeKillState,
 * isChangeJumpKillState, isChangePuQiuState or isChangeLiftState and switches back to Idle, which
 * then enters the matching state. On entry it shows the JumpKillEffIdle object.
 */
using DG.Tweening;
using UnityEngine;

public class PC1MoveToJieQiuState : State<PC1Controller>
{
    /// <summary>
    /// 提示图
    /// </summary>
    private Transform Hint;
    private bool isRandom;
    private Vector3 target;
    /// <summary>
    /// 角色速度
    /// </summary>
    private float roleSpeed;
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1MoveToJieQiuState _instance;
    public static PC1MoveToJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1MoveToJieQiuState();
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
        int stepIndex = UnityEngine.Random.Range(0, 4);
        string name = "Step" + stepIndex;
        #endregion
        isRandom = false;
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;
        target = owner.Ball.Placement;
        Hint = owner.JumpKillEffIdle.transform;
        Hint.gameObject.SetActive(true);
        target = new Vector3(target.x, target.y, target.z);

        // Same far/near split as PC1MoveState: at ballFarRang or more the role runs facing the
        // target at roleToFarSpeed.
        if (Vector3.Distance(owner.transform.position, target) >= DataMgr.GetMe().GetBallConf().ballFarRang)
                {
                    roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
                    owner.transform.LookAt(target);
                    PlayRun();
                    return;
                }
        owner.transform.LookAt(owner.transform.position - Vector3.forward);
        owner.PlayMove(owner.transform.position, target);

    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
        // A Placement whose x is outside -4.1..4.1 is not chased to the end. The role returns to
        // Idle once its own x passes ±3.5, and no stroke is chosen for such a ball.
        if (owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1)
        {
            if (owner.transform.position.x > 3.5 || owner.transform.position.x < -3.5)
            {
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
            return;
        }

        // Reaching the Placement within 0.01 ends the chase even when no stroke was chosen; Idle
        // then runs its own hit check.
        if (Vector3.Distance(owner.transform.position, target) <= 0.01f)
        {
            owner.StateMachine.ChangeState(PC1IdleState.Instance);
            return;
        }

        if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {

            if (!((owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0) || (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)))
            {
                return;
            }
        }

        if (owner.Ball.IsMove == false || 
            owner.Ball.Placement.x > 4.1|| owner.Ball.Placement.x < -4.1||
            owner.Ball.transform.position.y > 2 || owner.isJiQiu ||
            owner.Ball.CurServer == CurServerType.rival)
        {
            return;
        }
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;
        // Only z is tested here. x is tested inside each height band, because the low band accepts
        // a wider x range.
        if (Mathf.Abs(z) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            return;
        }
        // High band, from 1 to 2 (above 2 was rejected earlier): a stroke is requested only within
        // jiQiuDistance on x; otherwise the chase continues.
        if (owner.Ball.transform.position.y >= 1)
        {
            if (Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance)
            {
                // The jump-kill roll is made once per visit. A failed roll falls straight through
                // to the plain kill request below on the same frame.
                if (Singleton<GameMgr>.instance.IsPC1EnergyBarFull && isRandom == false && owner.Ball.isJumpKillBall == false)
                {
                    isRandom = true;
                    if (RandomMgr.Instance.IsCanJumpKillJiQiu())
                    {
                        owner.isChangeJumpKillState = true;
                        owner.StateMachine.ChangeState(PC1IdleState.Instance);
                        return;
                    }
                }
                owner.isChangeKillState = true;
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }
        else if (owner.Ball.transform.position.y < 1 && owner.Ball.transform.position.y >= owner.Ball.distance)
        {
            // Low band: |x| beyond jiQiuDistance but within jiQiuDistance + puQiuDistance requests
            // PuQiu, and |x| within jiQiuDistance requests a lift. For example, with 1 and 0.5:
            // |x| 1.3 gives PuQiu, 0.8 gives a lift, and 1.6 keeps chasing.
            if (Mathf.Abs(x) > DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance)
            {
                owner.isChangePuQiuState = true;
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
            else if (Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance)
            {
                owner.isChangeLiftState = true;
                owner.StateMachine.ChangeState(PC1IdleState.Instance);
            }
        }
    }

    /// <summary>
    /// 退出
    /// </summary>

    public override void Exit()
    {
        owner.isChangeMoveToJieQiuState = false;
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
