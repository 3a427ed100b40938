/*
 * Owns the scene's cameras and switches which one is active during a match: the opening
 * fly-around, the play cameras for each mode, a jump-kill camera and close-ups. Awake publishes
 * the instance. Start finds the child cameras by name, picks the FightCamera for the single-view
 * modes, resets to the opening camera and then asks GameMgr to clone the roles. Serve and bout
 * camera calls are passed to that FightCamera, except in P1vsP2, where they return early.
 */
using DG.Tweening;
using UnityEngine;

public class CameraMgr : MonoBehaviour
{

    private GameObject openingCamera;

    private GameObject P1vsPCModelCamera;

    private GameObject P1vsP2ModelP1Camera;

    private GameObject P1vsP2ModelP2Camera;

    private GameObject P1orP2vsPCModelCamera;

    private FightCamera fc;

    private GameObject roleJumpKillCamera;

    /// <summary>
    /// Set in Awake, so it is valid only after this component has awoken, and a second instance
    /// replaces it.
    /// </summary>
    private static CameraMgr instance;

    public static CameraMgr Instance => instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        openingCamera = transform.Find("OpeningCamera").gameObject;
        P1vsPCModelCamera = transform.Find("P1vsPCModelCamera").gameObject;
        P1vsP2ModelP1Camera = transform.Find("P1vsP2ModelP1Camera").gameObject;
        P1vsP2ModelP2Camera = transform.Find("P1vsP2ModelP2Camera").gameObject;
        P1orP2vsPCModelCamera = transform.Find("P1orP2vsPCModelCamera").gameObject;
        roleJumpKillCamera = transform.Find("RoleJumpKillCamera").gameObject;
        // In P1vsP2 no FightCamera is chosen, so fc stays unassigned in that mode.
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            fc = P1vsPCModelCamera.GetComponent<FightCamera>();
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            fc = P1orP2vsPCModelCamera.GetComponent<FightCamera>();
        }
        // The cameras are reset before GameMgr clones the roles.
        Init();
        Singleton<GameMgr>.instance.CloneRole();
    }

    public void Init()
    {
        roleJumpKillCamera.SetActive(false);
        P1vsPCModelCamera.SetActive(false);
        P1vsP2ModelP1Camera.SetActive(false);
        P1vsP2ModelP2Camera.SetActive(false);
        P1orP2vsPCModelCamera.SetActive(false);
        openingCamera.SetActive(true);
    }

    /// <summary>
    /// Turns off the opening and jump-kill cameras, then turns on the play camera for the given
    /// mode. P1vsP2 turns on two cameras, one per player, and any other mode leaves none on.
    /// </summary>
    public void P1vsPCModelBeginPlay(GameModel model)
    {
        openingCamera.SetActive(false);
        roleJumpKillCamera.SetActive(false);
        switch (model)
        {
            case GameModel.P1vsPC:
                P1vsPCModelCamera.SetActive(true);
                break;
            case GameModel.P1vsP2:
                P1vsP2ModelP1Camera.SetActive(true);
                P1vsP2ModelP2Camera.SetActive(true);
                break;
            case GameModel.P1orP2vsPC:
                P1orP2vsPCModelCamera.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Turns off the jump-kill, P1vsPC and P1vsP2 cameras; the opening and P1orP2vsPC cameras keep
    /// their current state.
    /// </summary>
    public void DisplayPodiumCamera()
    {
        roleJumpKillCamera.SetActive(false);
        P1vsPCModelCamera.SetActive(false);
        P1vsP2ModelP1Camera.SetActive(false);
        P1vsP2ModelP2Camera.SetActive(false);
    }

    /// <summary>
    /// Hides the play cameras and points the jump-kill camera at the given role. That camera brings
    /// back the play view by itself once its target rises to y 1.7.
    /// </summary>
    public void DisplayRoleJumpKillCamera(Transform role)
    {
        P1vsPCModelCamera.SetActive(false);
        P1vsP2ModelP1Camera.SetActive(false);
        P1vsP2ModelP2Camera.SetActive(false);
        roleJumpKillCamera.SetActive(true);
        roleJumpKillCamera.GetComponent<RoleJumpKillCamera>().SetRole(role);
    }

    public void P1vsPCModelCameraFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            return;
        }
        fc.FaQiuChangeCameraPoint();
    }

    public void P1vsPCModelCameraBoutStart()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            return;
        }
        fc.CurrentBoutStart();
    }

    public void RecordCamera()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            return;
        }
        fc.ShoworHideCamera(true);
    }

    /// <summary>
    /// Uses fc, so it needs a mode in which Start assigned it.
    /// </summary>
    public void closeup(Transform playerpoint, System.Action CallBack)
    {
        fc.CloseUpToPlayer(playerpoint, CallBack);
    }

    /// <summary>
    /// For split-screen play: swaps the two player cameras for the P1vsPC camera and runs the
    /// close-up on its FightCamera.
    /// </summary>
    public void closeupP12P2(Transform playerPoint, System.Action CallBack)
    {
        P1vsP2ModelP1Camera.SetActive(false);
        P1vsP2ModelP2Camera.SetActive(false);
        P1vsPCModelCamera.SetActive(true);
        P1vsPCModelCamera.GetComponent<FightCamera>().CloseUpToPlayer(playerPoint, CallBack);
    }
}
