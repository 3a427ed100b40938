/*
 * Holds the computer role at the serve position before its serve. Entry places the ball at the
 * FaQiuPoint child through CurrBoutStart and shows the JumpKillEffIdle hint after 0.5 seconds.
 * Execute counts time from entry. At 1 second it plays the serve sound once and, if a match point
 * is pending and not yet shown, shows its animation. At 2.5 seconds it switches to PC1FaQiuState.
 */
using DG.Tweening;
using UnityEngine;

public class PC1ReadyFaQiuState : State<PC1Controller>
{
    /// <summary>
    /// 显示角色回合
    /// </summary>
    private Transform hint;
    /// <summary>
    /// 自己发球等待时间
    /// </summary>
    private float autoFaQiuTime;
    /// <summary>
    /// 是否已经播放过了声音
    /// </summary>
    private bool isPlayMusic;
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC1ReadyFaQiuState _instance;
    public static PC1ReadyFaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1ReadyFaQiuState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        isPlayMusic = false;
        autoFaQiuTime = 0;
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        owner.Ball.CurrBoutStart(owner.transform.Find("FaQiuPoint").position);
        PlayReadyFaQiu();
        // The trailing true makes DOTween's delay ignore Time.timeScale.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            DisplayHint();
        }, true);
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
        autoFaQiuTime += Time.deltaTime;
        // The timer keeps running past 1, so isPlayMusic limits the sound to one play per entry.
        if (isPlayMusic == false)
        {
            if (autoFaQiuTime >= 1)
            {
                isPlayMusic = true;
                Singleton<musicMgr>.getMe().PlaySound("faQiu", SceneType.fight, 1);
                if (GameMgr.isshowMatchPoint && !GameMgr.isshowedMatchPoint)
                {
                    // Setting the shared GameMgr flag makes the match-point animation show once
                    // across serves, not on each serve.
                    GameMgr.isshowedMatchPoint = true;
                    UI_Fight.GetMe().ShowMatchAni();
                }
            }
        }
        if (autoFaQiuTime < 2.5f)
        {
            return;
        }
        owner.StateMachine.ChangeState(PC1FaQiuState.Instance);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        // hint is set only by the delayed callback at 0.5 seconds, which comes before the switch
        // at 2.5 seconds.
        hint.gameObject.SetActive(false);
    }
    /// <summary>
    /// 播放准备发球
    /// </summary>
    void PlayReadyFaQiu()
    {
        owner.Anim.SetInteger("faQiu", 0);
    }
    /// <summary>
    /// 显示提示图
    /// </summary>
    void DisplayHint()
    {
        hint = owner.JumpKillEffIdle.transform;
        hint.gameObject.SetActive(true);
    }
}
