/*
 * Singleton P2 serve state. Enter shows the Good display, hides the serve tip and sets the
 * animator's faQiu integer to 1. Exit sets it to 2 and enables isChangeMoveState, so faQiu steps
 * from 1 to 2 over one serve.
 */
using UnityEngine;

public class P2FaQiuState : State<P2Controller>
{

    private static P2FaQiuState _instance;

    public static P2FaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2FaQiuState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        PlayFaQiu();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {
        owner.isChangeMoveState = true;
        owner.Anim.SetInteger("faQiu", 2);
    }

    private void PlayFaQiu()
    {
        UI_Fight.GetMe().DisplayGood(true, false, owner.transform);
        UI_Fight.GetMe().ShowFaqiuTip(false, false);
        owner.Anim.SetInteger("faQiu", 1);
    }

}
