/*
 * Singleton P1 state for a left-side PuQiu. Enter clears the hint, reads rolePuQiuSpeed and
 * targets the ball's Placement. It sends the ball back at once through PlayerLeftJiQiu and only
 * then sets the leftPuQiu trigger. Execute only slides the role toward that fixed target and never
 * changes state itself, so the exit must come from elsewhere. Exit sets isChangeMoveState.
 */
using UnityEngine;

public class P1PuQiuLeftState : State<P1Controller>
{

    private Vector3 target;
    private float roleSpeed;
    private string puQiuName;
    private readonly string effPath = "Ball/NormalBall";

    private static P1PuQiuLeftState _instance;

    public static P1PuQiuLeftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1PuQiuLeftState();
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

        // Placement is read once here, so later changes to it do not move the target.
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
        puQiuName = "leftPuQiu";

        LeftPuQiu();
        owner.Anim.SetTrigger(puQiuName);
    }

    private void LeftPuQiu()
    {

        owner.UpdateP1EnergyBar();
        PlayNormalBall();
		owner.Ball.PlayerLeftJiQiu (owner.transform.position,owner.swingEnergy );
    }

    /// <summary>
    /// The tween is stopped before LeftPuQiu makes the new launch, so the launch follows the stop.
    /// </summary>
    private void PlayNormalBall()
    {
        Singleton<GameMgr>.instance.InstantiateObject(effPath).transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();

		owner.isChangeMoveToJieQiuState = false;
        owner.Ball.StopTween();
    }

}
