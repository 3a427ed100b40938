/*
 * Bout-end state for the player's character: faces it forward, plays a win or lose animation and
 * voice clip, and adds a point when the player wins. Exit clears the animation flag and sets the
 * move-to-receive flag that P1IdleState checks.
 */
using UnityEngine;

public class P1BoutEndState : State<P1Controller>
{
    private string playAnim;

    private static P1BoutEndState _instance;

    public static P1BoutEndState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P1BoutEndState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
        owner.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        string clipName = "";
        // If neither side is recorded as the winner, playAnim keeps its earlier value and the clip
        // name stays empty.
        if (GameMgr.currBoutWin == CurrBoutWin.player)
        {
            playAnim = "isWin";
            Singleton<GameMgr>.instance.AddPlayerScore();
            clipName = owner.name + "shengli";
        }
        else if (GameMgr.currBoutWin == CurrBoutWin.rival)
        {
            playAnim = "isLose";
            // In P1vsP2 a loss sets no voice clip, and the empty name is still passed to
            // PlaySound.
            if (GameMgr.gameModel != GameModel.P1vsP2)
            {
                clipName = owner.name + "shibai";
            }
        }
        Singleton<musicMgr>.getMe().PlaySound(clipName, SceneType.fight);
        owner.Anim.SetBool(playAnim, true);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        owner.isChangeMoveToJieQiuState = true;
        owner.Anim.SetBool(playAnim, false);
    }
}
