/*
 * Performs P2's left dive hit. Enter clears the hint, faces P2 for the mode, and reads
 * rolePuQiuSpeed and the ball's Placement. It then hits at once, with no reach or height check,
 * and fires the leftPuQiu trigger. Execute keeps sliding P2 toward the stored Placement and never
 * leaves the state itself. Exit arms isChangeMoveState so that P2IdleState walks P2 back
 * afterwards.
 */
using UnityEngine;

public class P2PuQiuLeftState : State<P2Controller> {

    public P2PuQiuLeftState() { }

    private static P2PuQiuLeftState _instance;
    public static P2PuQiuLeftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2PuQiuLeftState();
            }
            return _instance;
        }
    }

    private Vector3 target;
    private float roleSpeed;
    public override void Enter() {
        owner.isDisplayHint = false;
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        roleSpeed = DataMgr.GetMe().GetBallConf().rolePuQiuSpeed;

        // Read before PlayPuQiu sends the ball on, so the slide aims at the Placement from before
        // the hit.
        target = owner.Ball.Placement;
        PlayPuQiu();
    }


    public override void Execute() {
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private string puQiuName;
    private void PlayPuQiu() {
        puQiuName = "leftPuQiu";
        // The ball is hit first; the animation trigger fires after the ball already has its new
        // path.
        LeftPuQiu();
        owner.Anim.SetTrigger(puQiuName);
    }

    private readonly string effPath = "Ball/NormalBall";



    //处理左击球
    private void LeftPuQiu() {
        // The steps run in order: energy bar update, then effect and trail, then StopTween, and
        // only then the JiQiu call that gives the ball its new path.
        owner.UpdateP2EnergyBar();
        PlayNormalBall();
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.RivalLeftJiQiu(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.PlayerLeftJiQiu(owner.transform.position, owner.swingEnergy);
        }
    }

    private void PlayNormalBall()
    {

        GameObject go = Singleton<GameMgr>.instance.InstantiateObject(effPath);
        go.transform.position = owner.Ball.transform.position;

        owner.Ball.DisplayNormalTrailer();
        // Clears a pending chase so that P2IdleState does not send P2 after the Placement from
        // before the hit.
        owner.isChangeMoveToJieQiuState = false;
        owner.Ball.StopTween();
    }
}
