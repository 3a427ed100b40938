/*
 * Plays P2's low save and hits the ball when it is in reach at 1 unit high or lower. Enter faces
 * P2 for the mode and calls PlayLift. PlayLift picks rightLift or leftLift from isYou, fires that
 * trigger, and skips the hit when CurServer matches P2's own side in the mode. A hit goes through
 * PlayNormalBall for sound, UI, energy and effects. RightLift or LeftLift then stops the ball
 * tween and sends the ball with that side's JiQiu call. Exit arms isChangeMoveState for the walk
 * back.
 */
using UnityEngine;

/// <summary>
/// P2救球
/// </summary>
public class P2LiftState : State<P2Controller> {

    public P2LiftState() { }

    private static P2LiftState _instance;
    public static P2LiftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2LiftState();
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
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        PlayLift();
    }


    public override void Execute() {
    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private readonly string effPath = "Ball/NormalBall";

    private string liftName;
    private void PlayLift() {
        float z = owner.Ball.transform.position.z - owner.transform.position.z;
        float x = owner.Ball.transform.position.x - owner.transform.position.x;

        if (!owner.isYou) {

            liftName = "rightLift";
            owner.Anim.SetTrigger(liftName);

            // Skips the hit, not the animation, when CurServer is rival in P1vsP2 or player
            // against the PC.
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

            // There is no lower height limit here: any ball up to y 1 within jiQiuDistance in x
            // and z is hit. With a jiQiuDistance of at least 0.5, a ball 0.2 high and 0.5 away
            // qualifies.
            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.transform.position.y <= 1)
            {
                RightLift();
                return;
            }
        } else {
            liftName = "leftLift";
            owner.Anim.SetTrigger(liftName);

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

            if (Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.transform.position.y <= 1)
            {
                LeftLift();
            }
        }
    }

    /// <summary>
    /// Runs before the ball call in both lift methods, so the NormalBall effect is placed where the
    /// ball is struck. It also clears the chase flag and the hint, as P2KillState's PlayBall does.
    /// </summary>
    private void PlayNormalBall() {

        owner.PlayHitSound(owner.name);
        owner.isChangeMoveToJieQiuState = false;
        owner.isDisplayHint = false;
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);
        UI_Fight.GetMe().DisplayGood(false, false, owner.transform);
        owner.UpdateP2EnergyBar();

        GameObject go = Singleton<GameMgr>.instance.InstantiateObject(effPath);
        go.transform.position = owner.Ball.transform.position;

        owner.Ball.DisplayNormalTrailer();
    }

    //处理左击球
    private void LeftLift() {
        PlayNormalBall();
        owner.Ball.StopTween();
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.RivalLeftJiQiu(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.PlayerLeftJiQiu(owner.transform.position, owner.swingEnergy);
        }
    }

    //处理右击球
    private void RightLift() {
        PlayNormalBall();
        // StopTween sits inside each mode branch here, so in a mode other than the two checked the
        // ball is neither stopped nor hit.
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.StopTween();
            owner.Ball.RivalRightJiQiu(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.StopTween();
            owner.Ball.PlayerRightJiQiu(owner.transform.position, owner.swingEnergy);
        }  
    }

}
