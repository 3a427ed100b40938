/*
 * Moves PC2 to 100 units above the world origin on entry and does nothing per frame or on exit.
 */
using UnityEngine;

public class PC2GoPodiumState : State<PC2Controller>
{
    private GameObject podiumRole;

    private static PC2GoPodiumState _instance;
    public static PC2GoPodiumState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC2GoPodiumState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        // The assignment puts the role at (0, 100, 0) in world space, resetting x and z as well as
        // height.
        owner.transform.position = Vector3.up * 100;
    }


    public override void Execute()
    {

    }
    public override void Exit()
    {
    }
}
