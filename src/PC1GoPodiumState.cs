/*
 * Moves the PC straight to world position (0, 100, 0), which is Vector3.up times 100, whatever its
 * old position was. Execute and Exit do nothing.
 */
using UnityEngine;

/// <summary>
/// PC1上领奖台
/// </summary>
public class PC1GoPodiumState : State<PC1Controller>{

    public PC1GoPodiumState() { }

    private static PC1GoPodiumState _instance;
    public static PC1GoPodiumState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1GoPodiumState();
            }
            return _instance;
        }
    }

    private GameObject podiumRole;
    public override void Enter() {
        owner.transform.position = Vector3.up * 100;
    }

    public override void Execute() {
    }
    public override void Exit()
    {
    }
}
