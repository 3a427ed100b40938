/*
 * Plays PC2's low return. Like the kill state, it sets isJiQiu on entry, rolls a side and fires
 * that side's trigger. It hits only after the IsCanJiQiu and jump-kill rolls pass, and only if the
 * ball is within jiQiuDistance on both axes, was last hit by the player and is at y ≤ 1. Both
 * sides share PlayNormalBall for sound, energy, effect and trail, then differ only in the Ball
 * method that sets the new path.
 */
using UnityEngine;

public class PC2LiftState : State<PC2Controller>
{
    private readonly string effPath = "Ball/NormalBall";
    private string liftName;
    private static PC2LiftState _instance;

    public static PC2LiftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2LiftState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        owner.isJiQiu = true;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        PlayLift();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeLiftState = false;
        owner.isChangeMoveState = true;
    }

    private void PlayLift()
    {
        float distanceZ = owner.transform.position.z - owner.Ball.transform.position.z;
        float distanceX = owner.transform.position.x - owner.Ball.transform.position.x;
        // The side is rolled once and kept so that the trigger and the shot agree.
        bool isLeftRandom = RandomMgr.Instance.GetJiQiuOrientation(owner.transform);

        //随机数判断
        if (isLeftRandom)
        {
            liftName = "leftLift";
            owner.Anim.SetTrigger(liftName);
            if (!RandomMgr.Instance.IsCanJiQiu())
            {
                return;
            }
            if (owner.Ball.isJumpKillBall && !RandomMgr.Instance.IsCanJieJumpKill())
            {
                return;
            }
            // There is no lower height bound here; Idle's entry check already required y ≥
            // Ball.distance.
            if (Mathf.Abs(distanceZ) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.CurServer == CurServerType.player 
                && owner.Ball.transform.position.y <= 1)
            {
                LeftLift(RandomMgr.Instance.GetJiQiuEnergy());
            }
        }
        else if (!isLeftRandom)
        {
            liftName = "rightLift";
            owner.Anim.SetTrigger(liftName);
            if (!RandomMgr.Instance.IsCanJiQiu())
            {
                return;
            }
            if (owner.Ball.isJumpKillBall && !RandomMgr.Instance.IsCanJieJumpKill())
            {
                return;
            }
            if (Mathf.Abs(distanceZ) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.CurServer == CurServerType.player
                && owner.Ball.transform.position.y <= 1)
            {
                RightLift(RandomMgr.Instance.GetJiQiuEnergy());
            }
        }
    }

    private void PlayNormalBall()
    {
        owner.PlayHitSound(owner.name);
        // Cleared only on a real hit; after a failed roll, isJiQiu stays true, which blocks Idle
        // and MoveToJieQiu from starting another hit.
        owner.isJiQiu = false;
        owner.UpdatePC2EnergyBar();
        owner.isChangeMoveToJieQiuState = false;

        Singleton<GameMgr>.instance.InstantiateObject(effPath).transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();
    }

    private void LeftLift(float energy)
    {
        PlayNormalBall();
        owner.Ball.StopTween();
        owner.Ball.RivalLeftJiQiu(owner.transform.position, energy);
    }

    private void RightLift(float energy)
    {
        PlayNormalBall();
        owner.Ball.StopTween();
        owner.Ball.RivalRightJiQiu(owner.transform.position, energy);
    }
}
