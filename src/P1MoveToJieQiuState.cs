/*
 * Singleton P1 state that moves the role toward the ball's Placement to receive it. Enter shows
 * the JumpKillEffIdle hint, and for Kinect in P1vsPC a tip. It shifts the target along x by
 * jieQiuXRange and picks walk or run the same way P1MoveState does. Execute steps toward the
 * target and goes idle on arrival, or when the ball lands beyond 4.1 on x while the role stands
 * beyond 3.5. JiQiu holds the reach rules that route to P1KillState for y of 1 or more, or to
 * P1LiftState from Ball.distance up to 1.
 */
using UnityEngine;

public class P1MoveToJieQiuState : State<P1Controller>
{

	private Transform hint;
    private Vector3 target;
    private readonly float jieQiuXRange;
    private float roleSpeed;

    private static P1MoveToJieQiuState _instance;

    public static P1MoveToJieQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1MoveToJieQiuState();
            }
            return _instance;
        }
    }

    public override void Enter(){
		int stepIndex = Random.Range (0, 4);
		string clipName = "Step" + stepIndex.ToString ();
        target = owner.Ball.Placement;
        roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;

		hint = owner.JumpKillEffIdle.transform;
		hint.gameObject.SetActive (true);
		
		if (keyMgr.instance.gamepadType == GamepadType.Kinect) {
			if(GameMgr.gameModel == GameModel.P1vsPC){
				UI_Fight.GetMe().DisPlayShowTip(true,owner.transform);
			}
		}

        float x;

		// When the role is left of Placement (difference >= 0), the offset is subtracted so it
		// stops short on its own side. Placement.x 2 with the role at 0 gives a target x of 2
		// minus jieQiuXRange.
		if(target.x - owner.transform.position.x >= 0){
			//在跳球点左侧
			x = -jieQiuXRange;
		}else{
			x = jieQiuXRange;
		}

        target = new Vector3(target.x + x, target.y, target.z);

		if (Vector3.Distance (owner.transform.position, target) >= DataMgr.GetMe ().GetBallConf ().ballFarRang) {
			roleSpeed = DataMgr.GetMe().GetBallConf().roleToFarSpeed;
			owner.transform.LookAt (target);
			PlayRun ();
		} else {
			owner.transform.LookAt (owner.transform.position + Vector3.forward);
			owner.PlayMove (owner.transform.position, target);
		}
    }

    public override void Execute()
    {

        // The move happens before the abort check, so the role still takes one step on the frame
        // it aborts.
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

        // Both must hold to abort: Placement beyond ±4.1 and the role beyond ±3.5 on x.
        if (owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1)
        {
			if (owner.transform.position.x > 3.5 || owner.transform.position.x < -3.5)
            {
                //如果跳球点在球网上，
                //而自己人物不在球面上，
                //那么不行
                //回到IDLE状态也就是说，跳球点必须在自己的球面上
                owner.StateMachine.ChangeState(P1IdleState.Instance);

                return;
            }
        }

        if (Vector3.Distance(owner.transform.position, target) <= 0.01f)
        {
            owner.StateMachine.ChangeState(P1IdleState.Instance);
        }
    }

	public override void Exit(){
		owner.isChangeMoveToJieQiuState = false;
	}

	private void PlayRun(){
		owner.Anim.SetFloat("x", 0);
		owner.Anim.SetFloat("y", 1);

	}

    private void JiQiu()
    {

        // The gates are checked in this order: the ball is moving, Placement is within ±4.1,
        // height is at most 2, and serve is not with the player. Reach on x and z is checked after
        // that.
        if(!owner.Ball.IsMove || owner.Ball.Placement.x > 4.1 || owner.Ball.Placement.x < -4.1 || owner.Ball.transform.position.y > 2 || owner.Ball.CurServer == CurServerType.player)
        {
            return;
            //没有跳球
            //距离超出自己的范围
            //跳球过高
            //发球权在自己
        }
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;
        if(Mathf.Abs(z)> DataMgr.GetMe().GetBallConf().jiQiuDistance || Mathf.Abs(x) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            return;
            //Z轴或X轴超出两者的距离阈值
        }

        if (owner.Ball.transform.position.y >= 1)
        {
            owner.StateMachine.ChangeState(P1KillState.Instance);
            return;
        }

        // Heights below Ball.distance match neither branch, so the state is left unchanged.
        if(owner.Ball.transform.position.y < 1&&owner.Ball.transform.position.y >= owner.Ball.distance)
        {
            owner.StateMachine.ChangeState(P1LiftState.Instance);

        }

    }

}
