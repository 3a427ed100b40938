/*
 * Holds the match state and drives the cycle of bouts in a two- or four-role game. Most
 * configuration lives in static fields (role names, game mode, orientations, energies, anchor
 * points and the referee delegates), so other scripts can read it and subscribe to it without an
 * instance. Scores and bout flags live on the singleton. Init must run first to locate the
 * terrain, ball and anchor points; CloneRole then spawns the roles for the mode, and GameStart
 * opens the first bout. Each bout ends in CurrBoutEnd, which after two seconds either starts the
 * next bout or ends the game, unless GoPodium has taken over.
 */
using DG.Tweening;
using UnityEngine;

public class GameMgr : Singleton<GameMgr>
{
    /// <summary>
    /// Set by UpdateCurrBoutWin when the player side wins two bouts in a row; P1orP2vsPCSelectFaQiu
    /// reads it to swap that team's sides.
    /// </summary>
    private bool isPlayerStreaking;
    //Rival 对手
    private bool isRivalStreaking;
    /// <summary>
    /// Raised by GoPodium; the delayed callback in CurrBoutEnd checks it and stops, so neither
    /// GameOver nor a new bout follows.
    /// </summary>
    private bool isGoPodium;
    [HideInInspector]
    public static string p1Name;
    [HideInInspector]
    public static string p2Name;
    //playercontroller
    [HideInInspector]
    public static string pc1Name;
    [HideInInspector]
    public static string pc2Name;
    
    #region 角色
    /// <summary>
    /// Filled by CloneRole with only the roles the current mode uses; the others stay unset.
    /// </summary>
    private Transform p1;
    private Transform p2;
    private Transform pc1;
    private Transform pc2;


    public Transform P1 { get => p1; }
    public Transform P2 { get => p2; }
    public Transform PC1 { get => pc1; }
    public Transform PC2 { get => pc2; }
    /// <summary>
    /// Energy values shared through static access; UserEnergy and DataInit set them back to zero.
    /// </summary>
    public static float p1Energy;
    public static float pc1Energy;
    public static float p2Energy;
    public static float pc2Energy;
    public static BallController Ball;
    [HideInInspector]
    public static Orientation p1Orientation=Orientation.right;
    [HideInInspector]
    public static Orientation p2Orientation = Orientation.left;
    [HideInInspector]
    public static Orientation pc1Orientation = Orientation.right;
    [HideInInspector]
    public static Orientation pc2Orientation = Orientation.left;
    
    [HideInInspector]
    public static CurrBoutWin currBoutWin = CurrBoutWin.player;
    [HideInInspector]
    public static CurrBoutWin gameOverWin = CurrBoutWin.normal;
    
   
    //能量条是否满了
    private bool isP1EnergyBarFull;
    private bool isP2EnergyBarFull;
    private bool isPC1EnergyBarFull;
    private bool isPC2EnergyBarFull;
    public bool IsP1EnergyBarFull { get => isP1EnergyBarFull;}
    public bool IsP2EnergyBarFull { get => isP2EnergyBarFull; }
    public bool IsPC1EnergyBarFull { get => isPC1EnergyBarFull; }
    public bool IsPC2EnergyBarFull { get => isPC2EnergyBarFull; }
    #endregion
    private Transform terrain;
    public Transform Terrain { get => terrain; }
    /// <summary>
    /// Referee callbacks raised at fixed points of the match flow. They are invoked without a null
    /// check, so each one needs a subscriber before the flow reaches it.
    /// </summary>
    public static RefreeMessage idle;
    public static RefreeMessage playerLeftReadyFaQiu;
    public static RefreeMessage playerRightReadyFaQiu;
    public static RefreeMessage rivalLeftReadyFaQiu;
    public static RefreeMessage rivalRightReadyFaQiu;
    public static RefreeMessage curBoutEnd;
    public static RefreeMessage podium;
    /// <summary>
    /// World positions copied from the terrain's children in Init; they are snapshots and do not
    /// follow later movement of those children.
    /// </summary>
    public static Vector3 PlayerLeftFaQiuPoint;
    public static Vector3 PlayerRightFaQiuPoint;
    public static Vector3 RivalLeftFaQiuPoint;
    public static Vector3 RivalRightFaQiuPoint;
    public static Vector3 SkillPoint;
    public static Vector3 SkillPoint1;
    public static Vector3 SkillPoint2;
    public static Vector3 PlayerIdlePoint;
    public static Vector3 RivalIdlePoint;
    public static Vector3 P1IdlePoint;
    public static Vector3 P2IdlePoint;
    public static Vector3 PC1IdlePoint;
    public static Vector3 PC2IdlePoint;
    /// <summary>
    /// Init seeds it from the terrain; after that, Update rewrites only its x each frame to follow
    /// the roles.
    /// </summary>
    public static Vector3 CameraLookAtPoint;
    public static Vector3 CameraLookAtPointLerp;
    /// <summary>
    /// Read once when the singleton is constructed, so a later change to the ball config does not
    /// change this match's target score.
    /// </summary>
    private readonly int ballWinMaxCount= DataMgr.GetMe().GetBallConf().ballWinMaxCount;
    public int playerScore;
    public int rivalScore;
    public int PlayerScore { get => playerScore;}
    public int RivalScore { get => rivalScore; }
    private bool isBoutEnd;
    public bool IsBoutEnd { get => isBoutEnd;  }
    [HideInInspector]
    public static GameModel gameModel = GameModel.P1vsPC;
    #region 参数
    [HideInInspector]
    public static bool isstartGame = false;
    [HideInInspector]
    public static bool isshowMatchPoint = false;
    [HideInInspector]
    public static bool isshowedMatchPoint = false;
    [HideInInspector]
    public static bool IsshowTip = false;//用于显示文字提醒动画播放
    public static float StartFresnelValue=0;
    public static float EndFresnelValue=2;
    #endregion
    /// <summary>
    /// 更新当前赢球的人
    /// </summary>
    /// <param name="type"></param>
    public void UpdateCurrBoutWin(CurrBoutWin type)
    {
        // A streak needs the same side to win twice in a row. If the rival wins after the player,
        // both flags are cleared and rival is recorded; a second rival win then sets
        // isRivalStreaking. Because DataInit starts currBoutWin at player, the player's first win
        // already counts as a streak. A repeated normal leaves the flags as they were.
        if (type==currBoutWin)
        {
            switch (type)
            {
                case CurrBoutWin.player:
                    isPlayerStreaking = true;
                    isRivalStreaking = false;
                    break;
                case CurrBoutWin.rival:
                    isRivalStreaking = true;
                    isPlayerStreaking = false;
                    break;
                case CurrBoutWin.normal:
                    break;
            }
        }
        else
        {
            //上一次的胜利方状态清除
            isPlayerStreaking = false;
            isRivalStreaking = false;

        }
        currBoutWin = type;
    }
    /// <summary>
    /// 更新能量条
    /// </summary>
    /// <param name="isFull"></param>
    /// <param name="type"></param>
    public void UpdateIsEnergyBarFull(bool isFull, RoleType type)
    {
        // Role types not listed fall to default and change nothing.
        switch (type)
        {
            case RoleType.p1:
                this.isP1EnergyBarFull = isFull;
                break;
            case RoleType.p2:
                this.isP2EnergyBarFull = isFull;
                break;
            case RoleType.pc1:
                this.isPC1EnergyBarFull = isFull;
                break;
            case RoleType.pc2:
                this.isPC2EnergyBarFull = isFull;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Spends a role's energy: it zeroes the value, calls DisplayEnergyFull for the role, then
    /// clears the full flag. In P1orP2vsPC the display call is skipped for the two computer-side
    /// roles.
    /// </summary>
    public void UserEnergy(RoleType type)
    {
       
        switch (type)
        {
            case RoleType.p1:
                p1Energy = 0;
                UI_Fight.GetMe().DisplayEnergyFull(type);
                break;
            case RoleType.p2:
                p2Energy = 0;
                UI_Fight.GetMe().DisplayEnergyFull(type);
                break;
            case RoleType.pc1:
                pc1Energy = 0;
                if (gameModel != GameModel.P1orP2vsPC)
                {
                    UI_Fight.GetMe().DisplayEnergyFull(type);
                }
                break;
            case RoleType.pc2:
                pc2Energy = 0;
                if (gameModel != GameModel.P1orP2vsPC)
                {
                    UI_Fight.GetMe().DisplayEnergyFull(type);
                }
                break;
            default:
                break;
        }
        UpdateIsEnergyBarFull(false, type);
    }
    /// <summary>
    /// Finds objects by exact name. GameObject.Find and Transform.Find return null when nothing
    /// matches, so a missing Terrain, Ball or anchor makes the following member access throw.
    /// </summary>
    public void Init()
    {
        //初始化范围变量
        terrain = GameObject.Find("Terrain").transform;
        //获取球
        Ball = GameObject.Find("Ball").GetComponent<BallController>();

        //初始化各个位置点
        SkillPoint = terrain.Find("SkillPoint").transform.position;
        SkillPoint1 = terrain.Find("SkillPoint1").transform.position;
        SkillPoint2 = terrain.Find("SkillPoint2").transform.position;
        PlayerIdlePoint = terrain.Find("PlayerIdlePoint").transform.position;
        PlayerLeftFaQiuPoint = terrain.Find("PlayerLeftFaQiuPoint").transform.position;
        PlayerRightFaQiuPoint = terrain.Find("PlayerRightFaQiuPoint").transform.position;
        RivalIdlePoint = terrain.Find("RivalIdlePoint").transform.position;
        RivalLeftFaQiuPoint = terrain.Find("RivalLeftFaQiuPoint").transform.position;
        RivalRightFaQiuPoint = terrain.Find("RivalRightFaQiuPoint").transform.position;
        P1IdlePoint = terrain.Find("P1IdlePoint").transform.position;
        P2IdlePoint = terrain.Find("P2IdlePoint").transform.position;
        PC1IdlePoint = terrain.Find("PC1IdlePoint").transform.position;
        PC2IdlePoint = terrain.Find("PC2IdlePoint").transform.position;
        CameraLookAtPoint = terrain.Find("CameraLookAtPoint").transform.position;
        // Starts equal to the anchor, before Update begins moving the look-at point.
        CameraLookAtPointLerp = CameraLookAtPoint;
        // Scores and flags are reset last, after the anchors have been read.
        DataInit();
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    private void DataInit()
    {
        // Resets scores, streaks, energies, full flags, orientations and the serving side. Role
        // transforms, game mode and names are kept, so the same roles can play again after
        // ResetGameStart.
        playerScore = 0;
        rivalScore = 0;
        isGoPodium = false;
        currBoutWin = CurrBoutWin.player;
        isBoutEnd = false;
        isP1EnergyBarFull = false;
        isP2EnergyBarFull = false;
        isPC1EnergyBarFull = false;
        isPC2EnergyBarFull = false;
        p1Energy = 0;
        p2Energy = 0;
        pc1Energy = 0;
        pc2Energy = 0;
        isPlayerStreaking = false;
        isRivalStreaking = false;
        p1Orientation = Orientation.right;
        p2Orientation = Orientation.left;
        pc1Orientation = Orientation.right;
        pc2Orientation = Orientation.left;
    }
    public void GameStart()
    {
        logMgr.log("GameStart");
        //只有连接的pad 才创建 
        if (keyMgr.instance.gamepadType == GamepadType.Kinect)
        {
            MonoSingleton<GamePadMgr>.Get();
        }
        
        CameraMgr.Instance.P1vsPCModelBeginPlay(GameMgr.gameModel);
        // The tip and match-point flags are cleared before BoutStart, so the opening bout starts
        // with none of them showing.
        GameMgr.IsshowTip = false;
        GameMgr.isstartGame = false;
        GameMgr.isshowedMatchPoint = false;
        GameMgr.isshowMatchPoint = false;
        UI_Fight.ShowOrHide(true);
        // BoutStart runs last, after the camera and UI are set up, and triggers the first serve.
        BoutStart();
    }
    #region 出场人物
    /// <summary>
    /// 克隆角色
    /// </summary>
    public void CloneRole()
    {
        // Each mode loads its roles from Resources under Role/ plus the chosen name and attaches
        // one controller per role; P1orP2vsPC spawns all four.
        switch (GameMgr.gameModel)
        {
            case GameModel.P1vsPC:
                p1 = InstantiateObject("Role/" + p1Name).transform;
                pc1 = InstantiateObject("Role/" + pc1Name).transform;
                p1.gameObject.AddComponent<P1Controller>();
                pc1.gameObject.AddComponent<PC1Controller>();
                break;
            case GameModel.P1vsP2:
                p1 = InstantiateObject("Role/" + p1Name).transform;
                p2 = InstantiateObject("Role/" + p2Name).transform;
                p1.gameObject.AddComponent<P1Controller>();
                p2.gameObject.AddComponent<P2Controller>();
                break;
            case GameModel.P1orP2vsPC:
                p1 = InstantiateObject("Role/" + GameMgr.p1Name).transform;
                p2 = InstantiateObject("Role/" + GameMgr.p2Name).transform;
                pc1 = InstantiateObject("Role/" + GameMgr.pc1Name).transform;
                pc2 = InstantiateObject("Role/" + GameMgr.pc2Name).transform;
                p1.gameObject.AddComponent<P1Controller>();
                p2.gameObject.AddComponent<P2Controller>();
                pc1.gameObject.AddComponent<PC1Controller>();
                pc2.gameObject.AddComponent<PC2Controller>();
                break;
            default:
                break;

        }
        
    }
    #endregion
    private void Update()
    {
        // Centres the camera look-at x on the roles of the current mode and keeps y and z. With p1
        // at x -4 and pc1 at x 2, the look-at x becomes -1. The roles for the mode must already
        // exist, so CloneRole has to run before the first frame in that mode.
        switch (GameMgr.gameModel)
        {
            case GameModel.P1vsPC:
                var x = (p1.position.x + pc1.position.x) / 2;
                CameraLookAtPoint = new Vector3(x, CameraLookAtPoint.y, CameraLookAtPoint.z);
                break;
            case GameModel.P1vsP2:
                var x2 = (p1.position.x + p2.position.x) / 2;
                CameraLookAtPoint = new Vector3(x2, CameraLookAtPoint.y, CameraLookAtPoint.z);
                break;
            case GameModel.P1orP2vsPC:
                // Four-role mode averages all four positions, so both teams weigh equally.
                var x3 = (p1.position.x + p2.position.x+pc1.position.x+pc2.position.x) / 4;
                CameraLookAtPoint = new Vector3(x3, CameraLookAtPoint.y, CameraLookAtPoint.z);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 克隆身体
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject InstantiateObject(string path)
    {
        // Loads the prefab from a Resources folder by path, then clones it.
        var prefab = Resources.Load<GameObject>(path);
        var go = GameObject.Instantiate(prefab);
        // Unity appends (Clone) to instantiated names; restoring the prefab name keeps the object
        // findable by its plain name.
        go.name = prefab.name;
        return go;
    }
    /// <summary>
    /// 销毁物体
    /// </summary>
    /// <param name="go"></param>
    public void DestroyRole(GameObject go)
    {
        GameObject.Destroy(go);
    }
    /// <summary>
    /// 准备游戏
    /// </summary>
    public void ResetGameStart()
    {
        // Shows the waiting screen for the mode (two-team or one-on-one), raises idle, resets
        // match data and reinitialises the camera. Unlike GameStart, it does not start a bout.
        if (GameMgr.gameModel==GameModel.P1orP2vsPC)
        {
            UI_wait2.ShowOrHide(true);
        }
        else if (GameMgr.gameModel==GameModel.P1vsP2|| GameMgr.gameModel == GameModel.P1vsPC)
        {
            UI_wait1.ShowOrHide(true);
        }
        GameMgr.idle.Invoke();
        DataInit();
        CameraMgr.Instance.Init();
    }
    /// <summary>
    /// 加玩家分数
    /// </summary>
    public void AddPlayerScore()
    {
        // Every point also re-checks the match-point threshold.
        playerScore++;
        isMatchPoint();
    }
    /// <summary>
    /// 加对手分数
    /// </summary>
    public void AddRivalScore()
    {
        rivalScore++;
        isMatchPoint();
    }
    /// <summary>
    /// 是否显示赛点动画
    /// </summary>
    public void isMatchPoint()
    {
        // Once set, the flag stays set, so this works as a latch. The threshold is the fixed 10,
        // separate from the ballWinMaxCount that IsGameOver uses.
        if (isshowMatchPoint)
        {
            return;
        }
        if (playerScore >= 10 || rivalScore >= 10 )
        {
            
                isshowMatchPoint = true;
            
            
        }

    }
    /// <summary>
    /// 出球轮流
    /// </summary>
    private void SelectFaQiu()
    {
        // The last bout's winner serves, and the parity of that side's score picks the court half:
        // an even score serves from the right, an odd one from the left. A player on 3 points
        // serves left; on 4, right. A normal winner raises no serve delegate.
        switch (GameMgr.currBoutWin)
        {
            case CurrBoutWin.player:
                if (playerScore%2==0)
                {
                    playerRightReadyFaQiu.Invoke();
                }
                else 
                {
                    playerLeftReadyFaQiu.Invoke();
                }
                break;
            case CurrBoutWin.rival:
                if (rivalScore % 2 == 0)
                {
                    rivalRightReadyFaQiu.Invoke();
                }
                else 
                {
                    rivalLeftReadyFaQiu.Invoke();
                }
                break;
            default:
                break;
        }
       
    }
    /// <summary>
    /// 出球轮流
    /// </summary>
    private void P1orP2vsPCSelectFaQiu()
    {
        //判断出球焦点是否改变
        if (isPlayerStreaking)
        {
            // When the player team has won twice in a row, its two members swap sides: p1 flips,
            // and p2 takes the opposite of p1. For example, p1 left and p2 right becomes p1 right
            // and p2 left.
            if (GameMgr.p1Orientation==Orientation.left)
            {
                GameMgr.p1Orientation = Orientation.right;
                GameMgr.p2Orientation = Orientation.left;
            }
            else if (GameMgr.p1Orientation== Orientation.right)
            {
                GameMgr.p1Orientation = Orientation.left;
                GameMgr.p2Orientation = Orientation.right;
            }
           
        }
        // The computer team swaps the same way on its own streak. At most one team is streaking at
        // a time, since UpdateCurrBoutWin never sets both flags.
        if (isRivalStreaking)
        {
            if (GameMgr.pc1Orientation == Orientation.left)
            {
                GameMgr.pc1Orientation = Orientation.right;
                GameMgr.pc2Orientation = Orientation.left;
            }
            else if (GameMgr.pc1Orientation == Orientation.right)
            {
                GameMgr.pc1Orientation = Orientation.left;
                GameMgr.pc2Orientation = Orientation.right;
            }
        }


        // The serving half then follows the same score-parity rule as SelectFaQiu.
        switch (GameMgr.currBoutWin)
        {
            case CurrBoutWin.player:
                if( playerScore%2==0)
                {
                    playerRightReadyFaQiu.Invoke();
                }
                else
                {
                    playerLeftReadyFaQiu.Invoke();
                }
                break;
            case CurrBoutWin.rival:
                if (rivalScore % 2 == 0)
                {
                    rivalRightReadyFaQiu.Invoke();
                }
                else
                {
                    rivalLeftReadyFaQiu.Invoke();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 回合开始
    /// </summary>
    private void BoutStart()
    {
        // Clears isBoutEnd, picks the serve routine for the mode, then tells the camera that a
        // bout has begun.
        isBoutEnd = false;
        if (GameMgr.gameModel == GameModel.P1vsPC|| GameMgr.gameModel == GameModel.P1vsP2)
        {
            SelectFaQiu();
        }
        else if(GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            P1orP2vsPCSelectFaQiu();
        }
        CameraMgr.Instance.P1vsPCModelCameraBoutStart();
        
    }
    /// <summary>
    /// 回合结束执行的操作
    /// </summary>
    public void CurrBoutEnd()
    {
        // Order matters here. The bout is flagged as ended before curBoutEnd fires, so subscribers
        // see IsBoutEnd as true. The camera state is recorded before the two-second pause.
        UI_Fight.GetMe().DisPlayShowTip(false, null);
        isBoutEnd = true;
        //当前这一轮结束通知回调
        GameMgr.curBoutEnd.Invoke();
        //显示当局赢了几分
        UI_Fight.GetMe().DisplayScore();
        //记录相机状态
        CameraMgr.Instance.RecordCamera();

        // After the pause, the scores are read as they stand at that moment. A GoPodium call
        // during the pause stops this callback from ending the game or starting a new bout.
        DOVirtual.DelayedCall(2f, () =>
        {
            if (isGoPodium)
            {
                return;
            }
            if (IsGameOver())
            {
                GameOver();
            }
            else
            {
                BoutStart();
                // The scoreboard is hidden only when play continues; on game over it stays up
                // until GameOver's camera callback swaps the UI.
                UI_Fight.GetMe().ShowOrHideScoreboard(false);
            }
        });
    }
    /// <summary>
    /// 游戏是否结束
    /// </summary>
    /// <returns></returns>
    private bool IsGameOver()
    {
        // A side wins on reaching ballWinMaxCount with a lead of at least two. With a target of
        // 11, a score of 11 to 9 ends the game, 11 to 10 does not, and 12 to 10 does. Besides
        // returning the result, it records the winner in gameOverWin for GameOver.
        if (playerScore>= ballWinMaxCount&&playerScore-rivalScore>=2)
        {
            GameMgr.gameOverWin = CurrBoutWin.player;
            return true;
        }
        if (rivalScore >= ballWinMaxCount && rivalScore - playerScore >=2)
        {
            GameMgr.gameOverWin = CurrBoutWin.rival;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    private void GameOver()
    {
        logMgr.log("GameOver");
        // Branches on winner and mode, and only P1vsPC plays a sound. Each case runs a camera
        // close-up on a role; its completion callback hides the fight UI and shows the result UI,
        // so the result screen waits for the camera.
        if (GameMgr.gameOverWin == CurrBoutWin.player)
        {
            switch (GameMgr.gameModel)
            {
                case GameModel.P1vsPC:
                    musicMgr.getMe().PlaySound("Vector", SceneType.fight, 1f);
                    CameraMgr.Instance.closeup(p1.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                       UI_Resultdan.ShowOrHide(true);



                        });
                    break;
                case GameModel.P1vsP2:
                    CameraMgr.Instance.closeupP12P2(p1.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                        UI_Resultdan.ShowOrHide(true);

                        

                    });
                    break;
                case GameModel.P1orP2vsPC:
                    CameraMgr.Instance.closeupP12P2(p1.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                       UI_Resultdan.ShowOrHide(true);

                       
                    });
                    break;
                default:
                    break;

            }
        }
        else if (GameMgr.gameOverWin == CurrBoutWin.rival)
        {
            switch (GameMgr.gameModel)
            {
                case GameModel.P1vsPC:
                    musicMgr.getMe().PlaySound("Lose", SceneType.fight, 1f);
                    CameraMgr.Instance.closeup(p1.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                        UI_Resultdan.ShowOrHide(true);
                        
                        

                    });
                    break;
                case GameModel.P1vsP2:
                    // In two-player mode the close-up targets the winning side's role, p2 here.
                    CameraMgr.Instance.closeupP12P2(p2.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                       UI_Resultdan.ShowOrHide(true);

                    

                    });
                    break;
                case GameModel.P1orP2vsPC:
                    CameraMgr.Instance.closeupP12P2(p1.transform, () =>
                    {
                        UI_Fight.ShowOrHide(false);
                        UI_Resultdan.ShowOrHide(true);
                    });
                    break;
                default:
                    break;

            }
        }
    }
    /// <summary>
    /// 去领奖
    /// </summary>
    public void GoPodium()
    {
        // The flag is set before podium fires, so any CurrBoutEnd callback still pending returns
        // instead of starting another bout.
        isGoPodium = true;
        logMgr.log("GoPodium");
        GameMgr.podium.Invoke();

    }
    /// <summary>
    /// 角色名称转换
    /// </summary>
    public string RoleNameTranslator(string RoleName)
    {
        // Maps three role keys to display names; any other key, null included, gets the default
        // string set here.
        string cn = "池    助";
        switch (RoleName)
        {
            case "Girl" :
                cn = "绘梨衣";
                break;
            case "Sister":
                cn = "姬玉露";
                break;
            case "Uncle":
                cn = "风墨离";
                break;
            default:
                break;
        }
        return cn;
    }
    /// <summary>
    /// 角色接球时提示操作
    /// </summary>
    /// <param name="type"></param>
    public void RoleJieQiuCurserHint(RoleType type)
    {
    }
    public void Video()
    {
    }
}
