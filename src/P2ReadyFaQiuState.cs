/*
 * Holds P2 ready to serve until owner.isCanFaQiu turns true, then moves to P2FaQiuState. Enter
 * sets isReadyFaQiuState, clears isCanFaQiu and resets both timers. It then starts the bout with
 * the ball at P2's FaQiuPoint child and schedules the flag marker for 0.5 seconds later. Execute
 * works from elapsed time. The serve sound and a one-time match point animation come at 1 second,
 * no serve can happen before 1.5 seconds, and a serve tip shows every 5 seconds.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// P2准备发球
/// </summary>
public class P2ReadyFaQiuState : State<P2Controller> {

    public P2ReadyFaQiuState(){ }

    private static P2ReadyFaQiuState _instance;
    public static P2ReadyFaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2ReadyFaQiuState();
            }
            return _instance;
        }
    }

    private Transform hint;
    private float autoFaQiuTime;
    public override void Enter() {
        owner.isReadyFaQiuState = true;
        // Cleared so that a request left over from an earlier rally cannot serve before this
        // serve's 1.5 second wait.
        owner.isCanFaQiu = false;
        isPlayMusic = false;

        autoFaQiuTime = 0;
        ShowTipTime = 0;

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        //移动并初始化球
        owner.Ball.CurrBoutStart(owner.transform.Find("FaQiuPoint").position);
        PlayReadyFaQiu();

        DOVirtual.DelayedCall(0.5f, () =>
          {
              DisplayRoleFlagHint();
          });
    }
    private Transform p2FaQiuHint;
    private bool isPlayMusic;
    /// <summary>
    /// Reset in Enter, so each serve counts its own five seconds toward the tip.
    /// </summary>
    float ShowTipTime = 0;

    public override void Execute() {

        autoFaQiuTime += Time.deltaTime;
        ShowTipTime += Time.deltaTime;

        // isPlayMusic makes this block run once per serve. GameMgr.isshowedMatchPoint limits the
        // match point animation to one showing across serves for as long as it stays true.
        if (!isPlayMusic && autoFaQiuTime >= 1) {

            isPlayMusic = true;

            Singleton<musicMgr>.getMe().PlaySound("faQiu", SceneType.fight, 1);

            if(GameMgr.isshowMatchPoint && !GameMgr.isshowedMatchPoint)
            {
                GameMgr.isshowedMatchPoint = true;
                UI_Fight.GetMe().ShowMatchAni();

            }
        }

        if (autoFaQiuTime < 1.5f) {
            return;
        }
        // ShowTipTime also counts during the first 1.5 seconds. The first tip therefore shows just
        // after 5 seconds from Enter, and again after each further 5 seconds.
        if (ShowTipTime > 5)
        {
            ShowTipTime = 0;

            UI_Fight.GetMe().ShowFaqiuTip(false, true);
        }

        if (owner.isCanFaQiu) {
            // hint is assigned only by DisplayRoleFlagHint, which runs 0.5 seconds after Enter.
            // The 1.5 second gate above gives it time to run before hint is used here.
            hint.gameObject.SetActive(false);
            UI_Fight.GetMe().ShowFaqiuTip(false, false);
            owner.StateMachine.ChangeState(P2FaQiuState.Instance);
        }
    }
    public override void Exit()
    {
        owner.isReadyFaQiuState = false;
        
    }

    private void PlayReadyFaQiu() {
        owner.Anim.SetInteger("faQiu", 0);
    }

    void DisplayRoleFlagHint()
    {
        hint = owner.JumpKillEffIdle.transform;
        hint.gameObject.SetActive(true); 

    }
}
