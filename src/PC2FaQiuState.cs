/*
 * Drives PC2's serve animation through the integer animator parameter faQiu. Entry sets it to 1,
 * and Exit sets it to 2 and also sets isChangeMoveState so the role walks back next.
 */
using DG.Tweening;
using UnityEngine;

public class PC2FaQiuState : State<PC2Controller>
{
    /// <summary>
    /// 返回控制器
    /// </summary>
    private static PC2FaQiuState _instance;
    public static PC2FaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2FaQiuState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        PlayFaQiu();
    }

    /// <summary>
    /// 执行
    /// </summary>
    public override void Execute()
    {
       
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit()
    {
        owner.isChangeMoveState = true;
        owner.Anim.SetInteger("faQiu", 2);
    }
    /// <summary>
    /// 播放发球
    /// </summary>
    void PlayFaQiu()
    {
        owner.Anim.SetInteger("faQiu", 1);
    }
    
}
