/*
 * Performs P2's right dive hit with the rightPuQiu trigger and the RightJiQiu ball calls. Enter
 * clears the JiQiu hint, sets the facing for the mode, and stores rolePuQiuSpeed and the current
 * Placement. It hits immediately, without the distance or height checks that the kill and lift
 * states use. Execute only slides P2 toward the stored Placement and never changes state. Exit
 * arms isChangeMoveState for the walk back.
 */
using UnityEngine;

public class P2PuQiuRightState : State<P2Controller> {
    public P2PuQiuRightState() { }

    private static P2PuQiuRightState _instance;
    public static P2PuQiuRightState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2PuQiuRightState();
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

        // Captured before RightPuQiu runs, so whatever Placement holds after the hit, the slide
        // keeps this value.
        target = owner.Ball.Placement;
        PlayPuQiu();
    }


    public override void Execute() {
        // MoveTowards does not overshoot, so P2 comes to rest on the stored Placement and stays
        // there until the state changes.
        owner.transform.position = Vector3.MoveTowards(owner.transform.position, target, roleSpeed * Time.deltaTime);
    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private string puQiuName;
    private void PlayPuQiu() {
        puQiuName = "rightPuQiu";
        RightPuQiu();
        owner.Anim.SetTrigger(puQiuName);
    }


    private readonly string effPath = "Ball/NormalBall";


    private void PlayNormalBall() {
        GameObject go = Singleton<GameMgr>.instance.InstantiateObject(effPath);
        go.transform.position = owner.Ball.transform.position;


        owner.Ball.DisplayNormalTrailer();
        // Cancels any armed chase. Exit later sets isChangeMoveState, so the next idle frame means
        // a walk home rather than a chase.
        owner.isChangeMoveToJieQiuState = false;
        owner.Ball.StopTween();
    }

    //处理右击球
    private void RightPuQiu() {
        owner.UpdateP2EnergyBar();
        PlayNormalBall();
        if(GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.Ball.RivalRightJiQiu(owner.transform.position, owner.swingEnergy);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.Ball.PlayerRightJiQiu(owner.transform.position, owner.swingEnergy);
        }
        
    }
}
