/*
 * Runs PC2's jump kill. On entry it consumes the jump-kill request, stops the ball at the
 * JumpKillBallPoint child, marks it not moving, hides the energy bar, plays sound, camera and
 * effects, and fires the jumpKill trigger. Execute does nothing, so leaving depends on another
 * caller of ChangeState; Exit then requests a move back.
 */
using UnityEngine;

public class PC2JumpKillState : State<PC2Controller>
{
    private readonly string jumpKillName = "jumpKill";
    private static PC2JumpKillState _instance;

    public static PC2JumpKillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2JumpKillState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.isChangeJumpKillState = false;
        owner.isJiQiu = false;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        // The animator runs at 0.3 speed while the jump plays.
        owner.Anim.speed = 0.3f;
        owner.Ball.StopTween();
        owner.Ball.transform.position = owner.transform.Find("JumpKillBallPoint").position;
        UI_Fight.GetMe().IsDisplayEnergyBar(false);
        

        Singleton<musicMgr>.getMe().PlaySound("jumpKill", SceneType.fight);
        CameraMgr.Instance.DisplayRoleJumpKillCamera(owner.transform);
        owner.Ball.ChangeIsMove(false);

        RivalJumpKill();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;
        owner.isChangeMoveToJieQiuState = false;
    }

    private void RivalJumpKill()
    {
        owner.Anim.SetTrigger(jumpKillName);
        owner.StartJumpEffect();
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.JumpKillEff.Play();
    }
}
