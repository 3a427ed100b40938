/*
 * Singleton P1 state that walks or runs the role back to its idle spot. Enter plays a random step
 * sound and picks the target: the shared PlayerIdlePoint in P1vsPC and P1vsP2, or the role's own
 * idlePosition in P1orP2vsPC. It runs at roleToFarSpeed when the spot is at least ballFarRang
 * away. Execute steps toward the target each frame and goes to P1IdleState on arrival or when the
 * rival takes serve. Exit enables the move-to-JieQiu flag for the next transition.
 */
using UnityEngine;

public class P1MoveState : State<P1Controller>
{

    private Vector3 target;
    private float roleSpeed;

    private static P1MoveState _instance;

    public static P1MoveState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1MoveState();
            }
            return _instance;
        }
    }

    public override void Enter(){
		// Random.Range with ints excludes the max, so stepIndex is 0 to 3 and plays Step0 through Step3.
		int stepIndex = Random.Range (0, 4);
		string clipName = "Step" + stepIndex.ToString ();
		musicMgr.getMe ()
			.PlaySound (clipName, SceneType.fight, 1.0f);

		roleSpeed = DataMgr.GetMe().GetBallConf().roleSpeed;

        // In any other mode, target keeps its value from the previous visit because the instance
        // is shared.
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            target = GameMgr.PlayerIdlePoint;
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            target = owner.idlePosition;
        }

		// In the far case the role turns to face the target and uses the running blend values. In
		// the near case it faces +z and passes the start and end points to owner.PlayMove.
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
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (owner.Ball.CurServer == CurServerType.rival)//先发到自己手里
            {
                owner.StateMachine.ChangeState(P1IdleState.Instance);
                return;
            }
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            // Idle is entered here only when the rival serves and Placement is on the same x side
            // as idlePosition; otherwise the role keeps moving.
            if (owner.Ball.CurServer == CurServerType.rival)//先发到自己手里
            {
                if (owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0)//在同侧球桌
                {
                    owner.StateMachine.ChangeState(P1IdleState.Instance);
                    return;
                }
                else if (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)//在同侧球桌
                {
                    owner.StateMachine.ChangeState(P1IdleState.Instance);
                    return;
                }
            }
        }

        // MoveTowards never overshoots, so the 0.01 arrival check is always reached. For example,
        // speed 4 at 60 fps moves about 0.067 per frame.
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);

        if (Vector3.Distance(owner.transform.position, target) <= 0.01f)
        {
            owner.StateMachine.ChangeState(P1IdleState.Instance);
        }
    }

    public override void Exit()
    {
        owner.isChangeMoveState = false;
		owner.isChangeMoveToJieQiuState = true;
    }

	private void PlayRun(){
		owner.Anim.SetFloat("x", 0);
		owner.Anim.SetFloat("y", 1);

	}
}
