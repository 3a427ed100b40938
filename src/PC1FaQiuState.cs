/*
 * Drives the PC's serve animation through the faQiu integer, setting it to 1 on Enter and 2 on
 * Exit. Execute never leaves the state on its own. Exit also arms isChangeMoveState on the PC
 * controller.
 */
using UnityEngine;

/// <summary>
/// 电脑发球状态
/// </summary>
public class PC1FaQiuState : State<PC1Controller> {

    public PC1FaQiuState() { }

    private static PC1FaQiuState _instance;
    public static PC1FaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1FaQiuState();
            }
            return _instance;
        }
    }

    public override void Enter() {
        PlayFaQiu();
    }

    public override void Execute() {
    }
    public override void Exit()
    {
        owner.isChangeMoveState = true;
        owner.Anim.SetInteger("faQiu", 2);
    }

    private void PlayFaQiu() {
        owner.Anim.SetInteger("faQiu", 1);
    }
}
