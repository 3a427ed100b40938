/*
 * Plays the PC's end-of-bout reaction while facing 180 degrees. It plays isLose when the player
 * won, and isWin plus a rival point when the rival won.
 */
using UnityEngine;

/// <summary>
/// 场次结束状态
/// </summary>
public class PC1BoutEndState : State<PC1Controller> {

    public PC1BoutEndState() { }

    private static PC1BoutEndState _instance;
    public static PC1BoutEndState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PC1BoutEndState();
            }
            return _instance;
        }
    }
    public override void Enter() {

        owner.transform.localRotation = Quaternion.Euler(0, 180, 0);

        // If currBoutWin is neither value, playAnim keeps its previous value and that bool is set
        // again.
        if (GameMgr.currBoutWin == CurrBoutWin.player) {
            playAnim = "isLose";
        } else if (GameMgr.currBoutWin == CurrBoutWin.rival) {
            playAnim = "isWin";
            Singleton<GameMgr>.instance.AddRivalScore();
        }

        owner.Anim.SetBool(playAnim, true);
    }

    private string playAnim;
    public override void Execute() {
    }
    public override void Exit()
    {
        owner.isChangeMoveToJieQiuState = true;
        // Clears the same bool that Enter set, which is why playAnim is kept as a field.
        owner.Anim.SetBool(playAnim, false);
    }
}
