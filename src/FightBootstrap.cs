/*
 * On entering the fight scene, shows the wait screen for the game mode, then initialises GameMgr.
 */
using UnityEngine;

public class FightBootstrap : MonoBehaviour
{
    private void Start()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            UI_wait1.ShowOrHide(true);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            UI_wait2.ShowOrHide(true);
        }
        Singleton<GameMgr>.instance.Init();
    }
}
