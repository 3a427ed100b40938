/// <summary>
/// Serve state for the player's character: on entry it shows the serve UI hints and sets the faQiu
/// animator parameter to 1; on exit it sets the parameter to 2 and flags a pending move, which
/// P1IdleState picks up.
/// </summary>
public class P1FaQiuState : State<P1Controller>
{
    private static P1FaQiuState _instance;

    public static P1FaQiuState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1FaQiuState();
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
        UI_Fight.GetMe().DisplayGood(true, true, owner.transform);
        UI_Fight.GetMe().ShowFaqiuTip(true, false);
        owner.Anim.SetInteger("faQiu", 1);
    }
}
