/*
 * Singleton P2 state that plays the end-of-bout win or lose animation and voice clip. In P1vsP2
 * the role faces 180 degrees, and a rival bout win counts as its own win and adds a rival score.
 * In P1orP2vsPC it faces 0 degrees and a player bout win is its win. Exit clears the same bool and
 * sets isChangeMoveToJieQiuState.
 */
using UnityEngine;

public class P2BoutEndState : State<P2Controller>
{

    private string playAnim;


    private static P2BoutEndState _instance;

    public static P2BoutEndState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new P2BoutEndState();
            }
            return _instance;
        }
    }

    public override void Enter()
    {
		string clipName="";
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 180, 0);
            if (GameMgr.currBoutWin == CurrBoutWin.player)
            {
                playAnim = "isLose";
            }
            else if (GameMgr.currBoutWin == CurrBoutWin.rival)
            {
                playAnim = "isWin";
				// The clip name is the role's GameObject name with shengli appended; the lose
				// branch below appends shibai.
				clipName = owner.name+"shengli";
                Singleton<GameMgr>.instance.AddRivalScore();
            }
			musicMgr.getMe().PlaySound(clipName, SceneType.fight, 1.0f);
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            owner.transform.localRotation = Quaternion.Euler(0, 0, 0);
            if (GameMgr.currBoutWin == CurrBoutWin.player)
            {
                playAnim = "isWin";
				clipName= owner.name+"shengli";
            }
            else if (GameMgr.currBoutWin == CurrBoutWin.rival)
            {
                playAnim = "isLose";
				clipName=owner.name+"shibai";
            }
			musicMgr.getMe().PlaySound(clipName, SceneType.fight, 1.0f);
        }
        // playAnim is a field, so if no branch sets it this visit, the name from the previous bout
        // is used. Exit relies on the same value to clear the bool.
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
