/*
 * Chases the ball's predicted placement and picks PC2's hit from the ball's height and x offset.
 * It never hits the ball itself: each decision sets one request flag on the owner and switches to
 * Idle, which enters the lift, kill, jump-kill or PuQiu state. Enter shows the JumpKillEffIdle
 * hint, which the action states hide again. isRandom limits the jump-kill roll to one try per
 * entry.
 */
using DG.Tweening;
using UnityEngine;

public class PC2MoveToJieQiuState : State<PC2Controller>
{
    private Transform Hint;
    //只随机一次
    private bool isRandom;

    private Vector3 target;
    private float roleSpeed;
    private static PC2MoveToJieQiuState _instance;

    public static PC2MoveToJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2MoveToJieQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        isRandom = false;
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;
        // The target is fixed at entry; later changes to Placement are not followed.
        target = owner.Ball.Placement;
        Hint = owner.JumpKillEffIdle.transform;
        Hint.gameObject.SetActive(true);

        // Rebuilding the vector keeps every component unchanged.
        target = new Vector3(target.x, target.y, target.z);

        if (Vector3.Distance(owner.transform.position, target) >= DataMgr.GetMe().GetBallConf().ballFarRang)
        {
            roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
            owner.transform.LookAt(target);
            PlayRun();
        }
        else
        {
            owner.transform.LookAt(owner.transform.position - Vector3.forward);
            owner.PlayMove(owner.transform.position, target);
        }
    }

    public override void Execute()
    {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

        //如果要出界，到达边界就机球
        if (owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1)
        {
            if (owner.transform.position.x > 3.5f || owner.transform.position.x < -3.5f)
            {
                owner.StateMachine.ChangeState(PC2IdleState.Instance);
            }
        }
        //角色移动到预测落地点，机球
        else if (Vector3.Distance(owner.transform.position, target) <= 0.01f)
        {
            owner.StateMachine.ChangeState(PC2IdleState.Instance);
        }
        //P2和Ball的转换
        else if (owner.Ball.IsMove && owner.Ball.Placement.x <= 4.1 && owner.Ball.Placement.x >= -4.1 && owner.Ball.transform.position.y <= 2 && !owner.isJiQiu && owner.Ball.CurServer != CurServerType.rival)
        {
            if (Mathf.Abs(owner.Ball.transform.position.z - owner.transform.position.z) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
            {
                return;
            }

            float distanceX = owner.Ball.transform.position.x - owner.transform.position.x;

            //机球
            if (owner.Ball.transform.position.y >= 1)
            {
                if (Mathf.Abs(distanceX) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
                {
                    return;
                }
                // Only one jump-kill roll is made per entry; when the bar is not full or the ball
                // is a jump-kill ball, the choice is a plain kill.
                if (Singleton<GameMgr>.instance.IsPC2EnergyBarFull && !isRandom && !owner.Ball.isJumpKillBall)
                {
                    isRandom = true;
                    if (RandomMgr.Instance.IsCanJumpKillJiQiu())
                    {
                        owner.isChangeJumpKillState = true;

                        owner.StateMachine.ChangeState(PC2IdleState.Instance);
                    }
                    else
                    {
                        owner.isChangeKillState = true;
                        owner.StateMachine.ChangeState(PC2IdleState.Instance);
                    }
                }
                else
                {
                    owner.isChangeKillState = true;
                    owner.StateMachine.ChangeState(PC2IdleState.Instance);
                }
            }
            //当球下落到一半并超过一半时（可以接球）
            else if (owner.Ball.transform.position.y < 1 && owner.Ball.transform.position.y >= owner.Ball.distance)
            {
                //当与球的X距离大于机球距离并且在扑球范围内，扑球
                if (Mathf.Abs(distanceX) > DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance)
                {
                    owner.isChangePuQiuState = true;
                    owner.StateMachine.ChangeState(PC2IdleState.Instance);
                }
                //当与球的X距离小于等于机球距离时，抬球
                else if (Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance)
                {
                    owner.isChangeLiftState = true;
                    owner.StateMachine.ChangeState(PC2IdleState.Instance);
                }
            }
        }
    }

    public override void Exit()
    {
        owner.isChangeMoveToJieQiuState = false;
    }

    private void PlayRun()
    {
        owner.Anim.SetFloat("x", 0);
        owner.Anim.SetFloat("y", 1);
    }
}
