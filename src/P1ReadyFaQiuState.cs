/*
 * Singleton P1 state that holds the ball at the FaQiuPoint child while waiting to serve. At 1 s
 * Execute plays the serve sound once, and through GameMgr flags plays the start and match-point
 * animations once per game. From 1.5 s it marks isReadyFaQiuState, repeats the serve tip every 5
 * s, and moves to P1FaQiuState once owner.isCanFaQiu becomes true. A 0.5 s delayed call shows the
 * role hint and, for Kinect in P1vsPC, places the Shoushi gesture on screen.
 */
using UnityEngine;

public class P1ReadyFaQiuState : State<P1Controller>
{

	private Transform hint;
	private Transform Shoushi;
	private Transform doubleHint;

	private float ShowTipTime;
    private float autoFaQiuTime;
    private bool isPlayMusic;
    private static P1ReadyFaQiuState _instance;

    public static P1ReadyFaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1ReadyFaQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.isCanFaQiu = false;
        isPlayMusic = false;
        // Both timers restart on each Enter, since the shared instance keeps its field values
        // between visits.
        autoFaQiuTime = 0;

		ShowTipTime = 0.0f;

        owner.transform.localRotation = Quaternion.Euler(0, 0, 0);

        owner.Ball. CurrBoutStart(owner.transform.Find("FaQiuPoint").position);//球固定在FaQiuPoint点

        PlayReadyFaQiu();

		DG.Tweening.DOVirtual.DelayedCall (0.5f, () =>
		{
			DisplayRoleFlagHint();
		});

    }

    public override void Execute()
    {
        autoFaQiuTime += Time.deltaTime;
		ShowTipTime += Time.deltaTime;

		// isPlayMusic limits this block to one run per visit while Execute keeps running past 1 s.
		if (!isPlayMusic && autoFaQiuTime >= 1.0f) {
			isPlayMusic = true;

			musicMgr.getMe ()
				.PlaySound ("faQiu", SceneType.fight, 1.0f);

			//开始游戏
			if (GameMgr.isstartGame == false) {
				GameMgr.isstartGame = true;
				UI_Fight.GetMe ().ShowstartAni ();
			}
			if (GameMgr.isshowMatchPoint == true && GameMgr.isshowedMatchPoint == false) {
				GameMgr.isshowedMatchPoint = true;
				UI_Fight.GetMe ().ShowMatchAni ();
			}
		}

        if(autoFaQiuTime >= 1.5f){
            owner.isReadyFaQiuState = true;
			// ShowTipTime counts from Enter, so the first tip shows just after 5 s and then every
			// 5 s after each reset.
			if (ShowTipTime > 5.0) {
				ShowTipTime = 0;
				UI_Fight.GetMe ().ShowFaqiuTip(true, true);
			}
            if (owner.isCanFaQiu  == true)
            {
				UI_Fight.GetMe ().ShowFaqiuTip(true, false);
				// hint is assigned by the 0.5 s delayed call, which must have run before this
				// line.
				hint.gameObject.SetActive (false);
                owner.StateMachine.ChangeState(P1FaQiuState.Instance);
            }
        }
    }

    public override void Exit()
    {
        owner.isReadyFaQiuState = false;
		if(keyMgr.instance.gamepadType == GamepadType.Kinect && GameMgr.gameModel == GameModel.P1vsPC)
		{
			Shoushi.gameObject.SetActive (false); 
			// KillAll stops every DOTween tween, including a pending 3 s DelayedCall from
			// DisplayRoleFlagHint.
			DG.Tweening.DOTween.KillAll();//清除闲游戏中所有动画
		}

    }

    private void PlayReadyFaQiu()
    {
        owner.Anim.SetInteger("faQiu", 0);
    }

	private void DisplayRoleFlagHint(){

		hint = owner.JumpKillEffIdle.transform;
		hint.gameObject.SetActive (true);

		if (keyMgr.instance.gamepadType == GamepadType.Kinect) {
			if(GameMgr.gameModel == GameModel.P1vsPC){
				if (GameMgr.IsshowTip == false) {
					GameMgr.IsshowTip = true;
					Shoushi = UI_Fight.GetMe ().GetShoushiSingle ().transform;
					Shoushi.gameObject.SetActive (true);
					// The screen position comes from the first entry of Camera.allCameras, at
					// TipPoint offset 0.4 along world x.
					Shoushi.transform.position = Camera.allCameras [0].WorldToScreenPoint (owner.transform.Find("TipPoint").position+new Vector3(0.4f,0,0));
				} else if (GameMgr.IsshowTip == true) {
					Shoushi.transform.position = Camera.allCameras [0].WorldToScreenPoint (owner.transform.Find("TipPoint").position + new Vector3(0.4f,0,0));
					DG.Tweening.DOVirtual.DelayedCall (3.0f, () => {
						Shoushi.gameObject.SetActive (true);
					});
				}
			}
		}
	}

}
