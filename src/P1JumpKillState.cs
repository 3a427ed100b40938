/*
 * Singleton state for the P1 controller that plays a jump kill in one pass on Enter. It hides the
 * idle jump-kill effect and the hints, moves the ball to the role's JumpKillBallPoint child and
 * stops it moving, switches to the jump-kill camera, and fires the jumpKill trigger and effect.
 * Execute is empty, so the state holds until something else changes it; Exit re-enables
 * isChangeMoveState.
 */
using UnityEngine;

public class P1JumpKillState : State<P1Controller> {
    private readonly string jumpKillName = "jumpKill";
    private static P1JumpKillState _instance;

    /// <summary>
    /// Lazily creates one shared instance that every transition reuses, so fields keep their values
    /// from one visit to the next.
    /// </summary>
    public static P1JumpKillState Instance {
        get
        {
            if (_instance == null)
            {
                _instance = new P1JumpKillState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
		owner.JumpKillEffIdle.gameObject.SetActive (false);
		UI_Fight.GetMe ().DisPlayShowTip (false, null);
		UI_Fight.GetMe ().DisplayJiQiuHint (RoleType.normal);
		owner.isDisplayHint = false;
		owner.transform.localRotation = Quaternion.Euler(0, 0, 0);

		// The animator speed set here is not reset by Exit.
		owner.Anim.speed = 0.3f;

		owner.Ball.StopTween ();
		owner.Ball.transform.position = owner.transform.Find ("JumpKillBallPoint").position;
		UI_Fight.GetMe ().IsDisplayEnergyBar (false);
		UI_Fight.GetMe ().DisplayJiQiuHint (RoleType.normal);
		UI_Fight.GetMe ().JieQiuHintIsFollow (false);
		musicMgr.getMe ().PlaySound ("jumpKill", SceneType.fight, 1.0f);
		CameraMgr.Instance.DisplayRoleJumpKillCamera (owner.transform);

		owner.Ball.ChangeIsMove (false);

        PlayJumpKill();

    }

    public override void Execute()
    {

    }

    public override void Exit()
    {

		owner.isChangeMoveState = true;
		owner.isChangeMoveToJieQiuState = false;
    }

    private void PlayJumpKill(){

		owner.Anim.SetTrigger (jumpKillName);
		owner.StartJumpEffect();

		owner.JumpKillEffIdle.gameObject.SetActive (false);
		owner.JumpKillEff.Play ();


    }


}
