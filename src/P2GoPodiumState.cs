/*
 * Singleton P2 state that places the role at (0, 100, 0) on Enter. Execute and Exit do nothing, so
 * the role stays there until another state moves it.
 */
using UnityEngine;

public class P2GoPodiumState : State<P2Controller>
{

    private GameObject podiumRole;
    private static P2GoPodiumState _instance;

    public static P2GoPodiumState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2GoPodiumState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.transform.position = Vector3.up * 100;
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {

    }
}
