/*
 * Plays PC2's reaction at the end of a bout. A player win sets the animator bool isLose and a
 * rival win sets isWin. Exit clears that same bool and sets isChangeMoveToJieQiuState.
 */
using DG.Tweening;
using UnityEngine;

public class PC2BoutEndState : State<PC2Controller>
{
   
    private string playAnim;

    private static PC2BoutEndState _instance;
    public static PC2BoutEndState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2BoutEndState();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Enter()
    {
        owner.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        if (GameMgr.currBoutWin == CurrBoutWin.player)
        {
            playAnim = "isLose";
        }
        else if (GameMgr.currBoutWin == CurrBoutWin.rival)
        {
            playAnim = "isWin";
        }
      // The chosen name is kept in playAnim so Exit resets the same bool it set here.
      owner.Anim.SetBool(playAnim, true);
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
        owner.isChangeMoveToJieQiuState = true;
        owner.Anim.SetBool(playAnim, false);
    }

    
    
}
