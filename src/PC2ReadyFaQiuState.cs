/*
 * Holds PC2 in the serving pose before a serve. Enter places the ball at the FaQiuPoint child and
 * shows the hint after 0.5 s. Execute counts elapsed time, plays the serve sound at 1 s, and shows
 * the match-point animation there once per match. It switches to PC2FaQiuState at 2.5 s, and Exit
 * hides the hint.
 */
using UnityEngine;
using DG.Tweening;

//这个状态未在Execute中处理落点（因为Ready时长为2.5秒，按照2号位美术的动作表现，发球机不会有任何输错的情况）
public class PC2ReadyFaQiuState : State<PC2Controller>
{
    private Transform hint;
    private float autoFaQiuTime = 0;
    private Transform p2FaQiuHint;

    private static PC2ReadyFaQiuState _instance;
    //为了：防止TimeScale = 0，在又开始倒计时播放声音
    private bool isPlayMusic;

    public static PC2ReadyFaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2ReadyFaQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        isPlayMusic = false;
        autoFaQiuTime = 0;
        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
        owner.Ball.CurrBoutStart(owner.transform.Find("FaQiuPoint").position);
        PlayReadyFaQiu();

        // The final true makes this delay ignore Time.timeScale.
        DOVirtual.DelayedCall(0.5f, () => { DisplayHint(); }, true);
    }

    public override void Execute()
    {
        // Time.deltaTime is scaled, so this countdown stalls while timeScale is 0, unlike the hint
        // delay.
        autoFaQiuTime = autoFaQiuTime + Time.deltaTime;
        if (!isPlayMusic && autoFaQiuTime >= 1f)
        {
            isPlayMusic = true;
            Singleton<musicMgr>.getMe().PlaySound("faQiu", SceneType.fight);
            // isshowedMatchPoint is static, so the animation shows once, not once per serve.
            if (GameMgr.isshowMatchPoint && !GameMgr.isshowedMatchPoint)
            {
                GameMgr.isshowedMatchPoint = true;
                UI_Fight.GetMe().ShowMatchAni();
            }
        }

        if (autoFaQiuTime >= 2f + 0.5f)
        {
            owner.StateMachine.ChangeState(PC2FaQiuState.Instance);
        }
    }

    public override void Exit()
    {
        hint.gameObject.SetActive(false);
    }

    private void PlayReadyFaQiu()
    {
        owner.Anim.SetInteger("faQiu", 0);
    }

    private void DisplayHint()
    {
        hint = owner.JumpKillEffIdle.transform;
        hint.gameObject.SetActive(true);
    }
}
