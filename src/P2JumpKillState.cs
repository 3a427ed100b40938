/*
 * Runs P2's jump kill. Enter parks the ball at P2's JumpKillBallPoint child and halts its
 * movement, clears the hit hints and the energy bar, and starts the slowed jumpKill animation,
 * camera, sound and effects. Execute does nothing per frame. Exit arms the walk back to the rest
 * spot and cancels any pending chase, and P2IdleState reads both flags next.
 */
using UnityEngine;

/// <summary>
/// P2跳杀状态
/// </summary>
public class P2JumpKillState : State<P2Controller>{

    public P2JumpKillState() { }

    private static P2JumpKillState _instance;

    public static P2JumpKillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2JumpKillState();
            }
            return _instance;
        }
    }
    public override void Enter() {

        owner.JumpKillEffIdle.gameObject.SetActive(false);

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);
        owner.isDisplayHint = false;

        // Slows the owner's whole Animator to 0.3 of normal speed for the jump.
        owner.Anim.speed = 0.3f;
        owner.Ball.StopTween();
        // Transform.Find with a plain name looks only among the owner's direct children. A child
        // named JumpKillBallPoint must exist there, or reading position throws.
        owner.Ball.transform.position = owner.transform.Find("JumpKillBallPoint").position;

        //隐藏P2的能量计
        UI_Fight.GetMe().IsDisplayEnergyBar(false);

        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);
        UI_Fight.GetMe().JieQiuHintIsFollow(false);

         Singleton<musicMgr>.getMe().PlaySound("jumpKill", SceneType.fight, 1);
        //主摄像机跳杀
        CameraMgr.Instance.DisplayRoleJumpKillCamera(owner.transform);

        //停止运球
        owner.Ball.ChangeIsMove(false);

        RivalJumpKill();
    }

    public override void Execute() {
    }
    public override void Exit()
    {
        // P2IdleState acts on a stationary ball only when isChangeMoveState is set, so this flag
        // is what sends P2 back to its rest spot after the jump kill.
        owner.isChangeMoveState = true;
        owner.isChangeMoveToJieQiuState = false;
    }


    private readonly string jumpKillName = "jumpKill";

    private void RivalJumpKill() {
        owner.Anim.SetTrigger(jumpKillName);
        owner.StartJumpEffect();
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.JumpKillEff.Play();
    }
}
