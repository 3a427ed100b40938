/*
 * Game-over state for the player's character: on entry it tells the ball the game is over and
 * moves the character to (0, 100, 0), out of play.
 */
using UnityEngine;

public class P1GoPodiumState : State<P1Controller>
{
    private GameObject podiumRole;

    private static P1GoPodiumState _instance;

    public static P1GoPodiumState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1GoPodiumState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.Ball.GameOver();
        owner.transform.position = Vector3.up * 100f;
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }
}
