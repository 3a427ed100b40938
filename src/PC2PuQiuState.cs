/*
 * Plays PC2's PuQiu. On entry it returns the ball at once, left or right depending on which side
 * of the character the ball is, and fires the matching trigger. Each frame after that it slides
 * toward the ball's placement at rolePuQiuSpeed. Unlike lift and kill, no random roll or reach
 * check guards the hit; reach was tested by MoveToJieQiu before it set the request. Exit clears
 * the request and asks for a move back.
 */
using UnityEngine;

public class PC2PuQiuState : State<PC2Controller>
{
    private Vector3 target;
    //接球的最大区域
    private readonly float jieQiuXRange;
    private float roleSpeed;
    private string puQiuName;
    private readonly string effPath = "Ball/NormalBall";
    private static PC2PuQiuState _instance;

    public static PC2PuQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2PuQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.isJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        roleSpeed = DataMgr.GetMe().GetBallConf().rolePuQiuSpeed;
        // Placement is captured before PlayPuQiu strikes the ball.
        target = owner.Ball.Placement;

        PlayPuQiu();
    }

    public override void Execute()
    {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
    }

    public override void Exit()
    {
        owner.isChangePuQiuState = false;
        owner.isChangeMoveState = true;
    }

    private void PlayPuQiu()
    {
        // A ball exactly level on x counts as the left side.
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

    private void LeftPuQiu()
    {
        PlayNormalBall();
        owner.Ball.RivalLeftJiQiu(owner.transform.position, RandomMgr.Instance.GetJiQiuEnergy());
    }

    private void RightPuQiu()
    {
        PlayNormalBall();
        owner.Ball.RivalRightJiQiu(owner.transform.position, RandomMgr.Instance.GetJiQiuEnergy());
    }

    private void PlayNormalBall()
    {
        owner.UpdatePC2EnergyBar();
        Singleton<GameMgr>.instance.InstantiateObject(effPath).transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();

        owner.isChangeMoveToJieQiuState = false;
        // The tween stops after the effect and trail are set, and before the caller sets the new
        // path.
        owner.Ball.StopTween();
    }
}
