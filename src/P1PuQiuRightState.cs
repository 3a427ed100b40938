/*
 * Singleton P1 state mirroring the left PuQiu for the right side. Enter clears the hint, targets
 * the ball's Placement at rolePuQiuSpeed and returns the ball at once through PlayerRightJiQiu
 * before the rightPuQiu trigger. Execute only moves the role and never leaves the state on its
 * own. Exit sets isChangeMoveState.
 */
using UnityEngine;

public class P1PuQiuRightState : State<P1Controller>
{
    private Vector3 target;
    private float roleSpeed;
    private string puQiuName;
    private readonly string effPath = "Ball/NormalBall";

    private static P1PuQiuRightState _instance;

    public static P1PuQiuRightState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1PuQiuRightState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.isDisplayHint = false;
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);

        owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        roleSpeed = DataMgr.GetMe().GetBallConf().rolePuQiuSpeed;
        // The target is captured once on Enter; Execute keeps moving toward it even if Placement
        // later changes.
        target = owner.Ball.Placement;

        PlayPuQiu();
    }

    public override void Execute()
    {

        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;

    }

    private void PlayPuQiu()
    {
        puQiuName = "rightPuQiu";

        RightPuQiu();
        owner.Anim.SetTrigger(puQiuName);

    }
    private void PlayNormalBall()
    {

        Singleton<GameMgr>.instance.InstantiateObject(effPath).transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();
        owner.Ball.StopTween();

    }

    private void RightPuQiu()
    {
        owner.UpdateP1EnergyBar();

        PlayNormalBall();
		owner.Ball.PlayerRightJiQiu (owner.transform.position,owner.swingEnergy );
		// Unlike the left state, the JieQiu flag is cleared after the launch here rather than
		// inside PlayNormalBall.
		owner.isChangeMoveToJieQiuState = false;


    }
}
