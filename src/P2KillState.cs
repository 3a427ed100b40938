/*
 * Plays P2's overhead kill and hits the ball when it is in reach. Enter hides the idle effect,
 * faces P2 for the mode and calls PlayKill. PlayKill picks a side from isYou and fires that
 * trigger, then checks CurServer and the ball's reach before sending the ball on. A reachable ball
 * gets a kill or a normal upward hit. Execute does nothing. Exit arms isChangeMoveState so that
 * P2IdleState walks P2 back to its rest spot.
 */
using UnityEngine;

/// <summary>
/// P2杀球状态
/// </summary>
public class P2KillState : State<P2Controller> {

    public P2KillState() { }

    private static P2KillState _instance;

    public static P2KillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2KillState();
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
        PlayKill();
    }



    public override void Execute() {
    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private readonly string effKillPath = "Ball/KillBall";
    private readonly string effNormalPath = "Ball/NormalBall";
    private string killName;
    private void PlayKill() {
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;

        // With isYou false, P2 plays the rightKill animation and makes a real kill. With isYou
        // true, it plays leftKill but sends the ball with a normal upward hit and the normal
        // trail.
        if (!owner.isYou) {

            killName = "rightKill";
            owner.Anim.SetTrigger(killName);

            // There is no hit when CurServer equals the side P2 plays in this mode. That is rival
            // in P1vsP2, where P2 hits through the Rival ball calls, and player against the PC,
            // where it uses the Player calls. The swing animation has already been triggered
            // either way.
            if(GameMgr.gameModel == GameModel.P1vsP2)
            {
                if (owner.Ball.CurServer == CurServerType.rival)
                {
                    return;
                }
            }
            else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                if (owner.Ball.CurServer == CurServerType.player)
                {
                    return;
                }
            }



            // The reach test needs the ball within jiQiuDistance of P2 in both x and z, and
            // between 1 and 2 high inclusive. With a jiQiuDistance of 1.5, a ball 1.2 away in z
            // and 0.4 in x at height 1.8 is hit. The same ball at 2.1 high only gets the swing.
            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.transform.position.y <= 2 && owner.Ball.transform.position.y >= 1) {
                RivalKillBall();
                return;
            }
        } else {

            killName = "leftKill"; 
            owner.Anim.SetTrigger(killName);

            if (GameMgr.gameModel == GameModel.P1vsP2)
            {
                if (owner.Ball.CurServer == CurServerType.rival)
                {
                    return;
                }
            }
            else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                if (owner.Ball.CurServer == CurServerType.player)
                {
                    return;
                }
            }

            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.transform.position.y <= 2 && owner.Ball.transform.position.y >= 1)
            {
                RivalNormalBall();
            }
        }
    }


    /// <summary>
    /// Normal hit, in this order: PlayBall clears the hints and updates the energy bar, then the
    /// current ball tween is stopped. A NormalBall effect is then spawned at the ball, and the ball
    /// gets an upward JiQiu from P2's position with its swingEnergy.
    /// </summary>
    private void RivalNormalBall() {
        PlayBall();
        owner.Ball.StopTween();
        GameObject go = Singleton<GameMgr>.instance.InstantiateObject(effNormalPath);
        go.transform.position = owner.Ball.transform.position;

        // The shot is the same in both modes; only the side of the ball API changes, Rival in
        // P1vsP2 and Player against the PC.
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.RivalLeftUpJiQiu(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.PlayerLeftUpJiQiu(owner.transform.position, owner.swingEnergy);
        }
        owner.Ball.DisplayNormalTrailer();
    }

    /// <summary>
    /// Kill hit, in the same order as RivalNormalBall, but with the KillBall effect, the Kill call
    /// and the kill trail.
    /// </summary>
    private void RivalKillBall() {
        PlayBall();
        owner.Ball.StopTween();
        GameObject go = Singleton<GameMgr>.instance.InstantiateObject(effKillPath);
        go.transform.position = owner.Ball.transform.position;
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.RivalKill(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.PlayerKill(owner.transform.position, owner.swingEnergy);
        }

        owner.Ball.DisplayKillTrailer();
    }

    /// <summary>
    /// Bookkeeping shared by both hits. It plays the owner's hit sound and cancels a pending chase,
    /// so that P2IdleState will not send P2 after the old Placement. It also hides the JiQiu hint
    /// and the Good display, and refreshes P2's energy bar.
    /// </summary>
    private void PlayBall() {

        owner.PlayHitSound(owner.name);
        owner.isChangeMoveToJieQiuState = false;
        owner.isDisplayHint = false;
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);
        UI_Fight.GetMe().DisplayGood(false, false, owner.transform);
        owner.UpdateP2EnergyBar();
        
    }
}
