/*
 * Plays PC2's overhead hit on a high ball. Enter marks a hit in progress and calls PlayKill.
 * PlayKill rolls a side, always fires that side's trigger, and strikes the ball only if the random
 * checks pass and the ball is still in reach and height range. Otherwise the animation plays
 * without touching the ball. Exit clears the kill request and asks Idle to route to the move
 * state.
 */
using UnityEngine;

public class PC2KillState : State<PC2Controller>
{
    private string killName;
    private static PC2KillState _instance;
    private string effKillPath = "Ball/KillBall";
    private string effNormalPath = "Ball/NormalBall";

    public static PC2KillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2KillState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.JumpKillEffIdle.gameObject.SetActive(false);
        // While true, Idle and MoveToJieQiu start no new hit; it is reset only when the ball is
        // actually struck.
        owner.isJiQiu = true;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        PlayKill();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeKillState = false;
        owner.isChangeMoveState = true;
    }

    private void PlayKill()
    {
        // Offsets are measured once on entry, before any trigger fires.
        float distanceZ = owner.transform.position.z - owner.Ball.transform.position.z;
        float distanceX = owner.transform.position.x - owner.Ball.transform.position.x;

        //随机判断
        if (RandomMgr.Instance.GetJiQiuOrientation(owner.transform))
        {
            killName = "leftKill";
            owner.Anim.SetTrigger(killName);
            // A failed IsCanJiQiu roll leaves the swing as a miss: the trigger has fired, but the
            // ball keeps its course and isJiQiu stays true.
            if (!RandomMgr.Instance.IsCanJiQiu())
            {
                return;
            }
            // A ball struck by a jump kill needs a second roll, IsCanJieJumpKill, before it can be
            // returned.
            if (owner.Ball.isJumpKillBall && !RandomMgr.Instance.IsCanJieJumpKill())
            {
                return;
            }
            // The ball must be within jiQiuDistance on each axis, must have been hit last by the
            // player, and must be between heights 1 and 2 inclusive.
            if (Mathf.Abs(distanceZ) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.CurServer == CurServerType.player
                && owner.Ball.transform.position.y <= 2 && owner.Ball.transform.position.y >= 1)
            {
                RivalNormalBall(RandomMgr.Instance.GetJiQiuEnergy());
            }
        }
        else
        {
            killName = "rightKill";
            owner.Anim.SetTrigger(killName);
            if (!RandomMgr.Instance.IsCanJiQiu())
            {
                return;
            }
            if (owner.Ball.isJumpKillBall && !RandomMgr.Instance.IsCanJieJumpKill())
            {
                return;
            }
            if (Mathf.Abs(distanceZ) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Mathf.Abs(distanceX) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && owner.Ball.CurServer == CurServerType.player
                && owner.Ball.transform.position.y <= 2 && owner.Ball.transform.position.y >= 1)
            {
                // This side sends the ball with RivalKill and the kill effect, while the left side
                // uses RivalLeftUpJiQiu with the normal effect.
                RivalKillBall(RandomMgr.Instance.GetJiQiuEnergy());
            }
        }
    }

    private void RivalNormalBall(float energy)
    {
        owner.PlayHitSound(owner.name);
        owner.isJiQiu = false;
        owner.UpdatePC2EnergyBar();
        owner.isChangeMoveToJieQiuState = false;

        Singleton<GameMgr>.instance.InstantiateObject(effNormalPath).transform.position = owner.Ball.transform.position;
        // The running tween is stopped before the new path is set from the owner's position with
        // the rolled energy.
        owner.Ball.StopTween();
        owner.Ball.RivalLeftUpJiQiu(owner.transform.position, energy);
        owner.Ball.DisplayNormalTrailer();
    }

    private void RivalKillBall(float energy)
    {
        owner.PlayHitSound(owner.name);
        owner.isJiQiu = false;
        owner.UpdatePC2EnergyBar();
        owner.isChangeMoveToJieQiuState = false;

        Singleton<GameMgr>.instance.InstantiateObject(effKillPath).transform.position = owner.Ball.transform.position;
        owner.Ball.StopTween();
        owner.Ball.RivalKill(owner.transform.position, energy);
        owner.Ball.DisplayKillTrailer();
    }
}
