/*
 * Singleton P1 state for a low return: on Enter it plays a side-specific lift trigger and, if the
 * ball qualifies, sends it back. The gate matches P1KillState's except for the height band, which
 * runs from Ball.distance up to 1. Together the two states split the reachable heights at y = 1.
 * Roles with isYou false launch with PlayerRightJiQiu and the others with PlayerLeftJiQiu. Before
 * either launch, PlayNormalBall does the sound, flags, UI, effect and trail.
 */
using UnityEngine;

public class P1LiftState : State<P1Controller>
{

    private string liftName;

    private readonly string effPath = "Ball/NormalBall";


    private static P1LiftState _instance;

    public static P1LiftState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1LiftState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
		owner.JumpKillEffIdle.gameObject.SetActive (false);
		owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        PlayLift();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private void PlayLift()
    {
		float z = owner.Ball.transform.position.z - owner.transform.position.z;
		float x = owner.Ball.transform.position.x - owner.transform.position.x;

        // The lift trigger is set before the checks, so the animation plays even when the ball is
        // out of reach.
        if (!owner.isYou)//右侧玩家
        {
            liftName = "rightLift";
            owner.Anim.SetTrigger(liftName);
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                // In P1orP2vsPC the role only hits a ball whose Placement is on the same x side as
                // its idlePosition. Idle 1.5 with Placement -0.5 returns early.
                if (owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0)//在同侧球桌
                {
                    //什么都不做
                }
                else if (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)//在同侧球桌
                {
                    //什么都不做
                }
                else
                {
                    return;//结束判断
                }
            }
			if(Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance){
				if(Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance){
					if (this.owner.Ball.CurServer == CurServerType.rival)//发球权没有在自己手里
					{
						// Example: with Ball.distance at 0.3, a ball at y 0.5 is returned and one
						// at 0.2 is not. If distance is above 1, no height passes.
						if(owner.Ball.transform.position.y <= 1){
							if(owner.Ball.transform.position.y >= owner.Ball.distance){
								if (owner.Ball.IsMove) {
									RightLift ();
								}
							}
						}
					}
				}
			}
        }
        else
        {
            liftName = "leftLift";
            owner.Anim.SetTrigger(liftName);
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                if (owner.idlePosition.x > 0 && owner.Ball.Placement.x > 0)//在同侧球桌
                {
                    //什么都不做
                }
                else if (owner.idlePosition.x <= 0 && owner.Ball.Placement.x <= 0)//在同侧球桌
                {
                    //什么都不做
                }
                else
                {
                    return;//结束判断
                }
            }
			if(Mathf.Abs(z) <= DataMgr.GetMe().GetBallConf().jiQiuDistance){

				if(Mathf.Abs(x) <= DataMgr.GetMe().GetBallConf().jiQiuDistance){
					if (this.owner.Ball.CurServer == CurServerType.rival)//发球权没有在自己手里
					{
						if(owner.Ball.transform.position.y <= 1){

							if(owner.Ball.transform.position.y >= owner.Ball.distance){
								if (owner.Ball.IsMove) {
									LeftLift ();
								}
							}
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// The effect and trail are shown here, before LeftLift or RightLift stops the tween and
    /// launches the ball.
    /// </summary>
    private void PlayNormalBall()
    {
        owner.PlayHitSound(owner.name);
        owner.isChangeMoveToJieQiuState = false;

        owner.isDisplayHint = false;
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);

        UI_Fight.GetMe().DisplayGood(false, true, owner.transform);
		owner.UpdateP1EnergyBar();
        Singleton<GameMgr>.instance.InstantiateObject(effPath).transform.position = owner.Ball.transform.position;
        owner.Ball.DisplayNormalTrailer();
    }

    /// <summary>
    /// The order is bookkeeping and visuals first, then StopTween, then the new launch from the
    /// role's position with swingEnergy.
    /// </summary>
    private void LeftLift()
    {
        PlayNormalBall();
		owner.Ball.StopTween ();
		owner.Ball.PlayerLeftJiQiu (owner.transform.position, owner.swingEnergy);
    }

    private void RightLift()
    {
        PlayNormalBall();
		owner.Ball.StopTween ();
		owner.Ball.PlayerRightJiQiu (owner.transform.position, owner.swingEnergy);
    }

}
