/*
 * Singleton P1 state that swings on Enter and hits the ball only if it is within reach. PlayKill
 * picks the trigger by side. In P1orP2vsPC mode it stops unless the role's idle point and the
 * ball's Placement share the sign of x. It then requires the ball within jiQiuDistance on both x
 * and z, the rival holding serve, a height from 1 to 2, and the ball moving. Roles with isYou
 * false send a kill, and the others send a normal ball. Both hits share PlayBall for the sound,
 * flags, UI and energy.
 */
using UnityEngine;

public class P1KillState : State<P1Controller>
{

    private string killName;
    private string effKillPath = "Ball/KillBall";
    private string effNormalPath = "Ball/NormalBall";

    private static P1KillState _instance;

    public static P1KillState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1KillState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
		owner.JumpKillEffIdle.gameObject.SetActive (false);
		owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        PlayKill();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;
    }

    private void PlayKill()
    {
		// These are the ground-plane offsets from the role to the ball. Only their absolute values
		// are compared with jiQiuDistance, so the ball may be on either side.
		float z = owner.Ball.transform.position.z - owner.transform.position.z;
		float x = owner.Ball.transform.position.x - owner.transform.position.x;

        // The trigger fires before any check, so the swing animation plays even when no hit
        // follows.
        if (!owner.isYou)//右侧玩家
        {
            killName = "rightKill";
            owner.Anim.SetTrigger(killName);
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                // Worked case: idlePosition.x = 2 and Placement.x = -1 differ in sign, so the
                // method returns after only the animation. An x of exactly 0 counts with the
                // negative side because of the <= 0 branch.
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
						// The kill band is y from 1 to 2 inclusive. Balls below 1 are left to
						// P1LiftState.
						if(owner.Ball.transform.position.y <= 2){
							if(owner.Ball.transform.position.y >= 1){

								if (owner.Ball.IsMove){//是否跳球

									PlayKillBall();//杀球
								}
							}
						}
					}
				}
			}
        }
        else
        {
            killName = "leftKill";
            owner.Anim.SetTrigger(killName);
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
						if(owner.Ball.transform.position.y <= 2){

							if(owner.Ball.transform.position.y >= 1){

								// These are the same gates as the other branch, but this side
								// returns a normal ball rather than a kill.
								if (owner.Ball.IsMove){//是否跳球

									PlayNormalBall();

								}
							}
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// Stops the ball's tween, runs the shared bookkeeping, spawns the NormalBall effect at the
    /// ball, then launches it with PlayerLeftUpJiQiu from the role's position with the current
    /// swingEnergy.
    /// </summary>
    private void PlayNormalBall(){

		owner.Ball.StopTween ();
        PlayBall();
        Singleton<GameMgr>.instance.InstantiateObject(effNormalPath).transform.position = owner.Ball.transform.position;
		owner.Ball.PlayerLeftUpJiQiu (owner.transform.position,owner.swingEnergy);
        owner.Ball.DisplayNormalTrailer();

    }

    /// <summary>
    /// Follows the same order as PlayNormalBall, but with the KillBall effect, PlayerKill and the
    /// kill trail.
    /// </summary>
    private void PlayKillBall(){

		owner.Ball.StopTween ();
        PlayBall();
        Singleton<GameMgr>.instance.InstantiateObject(effKillPath).transform.position = owner.Ball.transform.position;
		owner.Ball.PlayerKill (owner.transform.position, owner.swingEnergy);
        owner.Ball.DisplayKillTrailer();

    }

    /// <summary>
    /// Clears isChangeMoveToJieQiuState and the hint flag, resets the hint to normal, shows the
    /// Good display and refreshes the energy bar.
    /// </summary>
    private void PlayBall()
    {

		owner.PlayHitSound(owner.name);

		owner.isChangeMoveToJieQiuState = false;

		owner.isDisplayHint = false;
		UI_Fight.GetMe ().DisplayJiQiuHint (RoleType.normal);

        UI_Fight.GetMe().DisplayGood(false, true, owner.transform);

		owner.UpdateP1EnergyBar();
    }

}
