/*
 * Drives the in-match screen: Start finds its child objects by path, shows the score panel that
 * fits GameMgr.gameModel, and loads the role icons. It also hides the energy bars until
 * DisplayRoleInfo turns them on. Other game code then calls the public methods to push scores,
 * energy levels, serve prompts, praise words and the start or match-point animations; these read
 * GameMgr's static and instance values and animate with DOTween. FixedUpdate projects the ball
 * into screen space each physics step to keep the interception hints over it. Under Kinect input
 * it also moves the return gesture over the last TipPoint given to DisPlayShowTip. The back action
 * pauses time behind a confirm notice.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Spine.Unity;

public class UI_Fight : BaseUI
{

    bool isOnBack = false;
    Transform currentJiQiuRole;
    Transform currentJiQiuRoleDouble;
    /// <summary>
    /// Set by DisPlayShowTip to the target's "TipPoint" child; FixedUpdate only moves the Kinect
    /// gesture while this is non-null.
    /// </summary>
    Transform TipJiqiu;
    Transform jiQiuTarget;
    bool isJiQiu = false;
    Transform ball;
    Transform singleScore, doubleScore;
    Transform playerScore, rivalScore;
    Transform playerDownEnergyBar, rivalDownEnergyBar;
    Transform scoreboard;
    /// <summary>
    /// Added in world space to TipPoint before projection, so the gesture sits 0.2 units along
    /// world x from that point.
    /// </summary>
    Vector3 offsetShowTip = new Vector3(0.2f, 0, 0);
    Transform shoushiBlueShuiping,shoushiBlueShangxia, shoushiRedShuiping, shoushiRedShangxia;
    Transform TipFaqiuBlue,TipFaqiuRed,TipFaqiuOk;
    Transform good, Great, Nice, Perfect, Quick;//补充提示语
    Transform transTip;
    /// <summary>
    /// ChangeColor indexes entries 0 to 3, so this list must hold at least four colours, assigned
    /// in the inspector.
    /// </summary>
    [SerializeField]
    List<Color> colors = new List<Color>();
    /// <summary>
    /// Scoreboard texts, kept apart from the panel "Score" texts; DisplayScore reads their current
    /// text as the score already on show.
    /// </summary>
    Text OneSelfText, CompetitorText;
    SkeletonGraphic StartSkeleton, MatchSkeleton;
    Transform MaskWofang, MaskDuifang;
    Transform p1JiQiuHint, p2JiQiuHint;
    RawImage ChangeLens;
    /// <summary>
    /// Exposes the fade image found under "Lensfadeinandfadeout" in Start, so other code can read
    /// or replace it.
    /// </summary>
    public RawImage ChangeLen { get { return ChangeLens; } set { ChangeLens = value; } }
    /// <summary>
    /// Static entry point that forwards the "UI_Fight" name, so callers need no instance.
    /// </summary>
    public static void ShowOrHide(bool flag)
    {
        ShowOrHide("UI_Fight", flag);
    }
    /// <summary>
    /// Casts whatever getMe returns for "UI_Fight"; the cast throws if that object is not a
    /// UI_Fight.
    /// </summary>
    public static UI_Fight GetMe()
    {
        return (UI_Fight)getMe("UI_Fight");
    }




    /// <summary>
    /// Order matters here: every Find runs before DisplayRoleInfo and the score methods use the
    /// results, and playerScore and rivalScore must be set before DisplayRoleInfo indexes into
    /// them.
    /// </summary>
    public override void Start()
    {
        Singleton<musicMgr>.getMe().PlayMusic("bgm_Fight", SceneType.bgm, true, 0.7f);
        Singleton<musicMgr>.getMe().PlaySound("huanhu", SceneType.fight, 1);
        currentJiQiuRole = transform.Find("CurrentJiQiuRole");
        currentJiQiuRoleDouble = transform.Find("CurrentJiQiuRoleDouble");
        // A missing "Lensfadeinandfadeout" child throws at GetComponent and stops the rest of
        // Start.
        ChangeLens = transform.Find("Lensfadeinandfadeout").GetComponent<RawImage>();
        shoushiBlueShuiping = transform.Find("ShoushiSinglesHuiji");
        shoushiRedShuiping = transform.Find("ShoushiDoubleHuiji");
        StartSkeleton = transform.Find("StartGame").GetComponent<SkeletonGraphic>();
        MatchSkeleton = transform.Find("Matchpoint").GetComponent<SkeletonGraphic>();

        good = transform.Find("Good");
        Great = transform.Find("Great");
        Nice = transform.Find("Nice");
        Perfect = transform.Find("Perfect");
        Quick = transform.Find("Quick");

        TipFaqiuBlue = transform.Find("TipFaqiuBlue");
        TipFaqiuRed = transform.Find("TipFaqiuRed");
        TipFaqiuOk = transform.Find("TipFaqiuOk");

        singleScore = transform.Find("FightContent/SingleScore");
        doubleScore = transform.Find("FightContent/DoubleScore");
        singleScore.gameObject.SetActive(false);
        doubleScore.gameObject.SetActive(false);

        p1JiQiuHint = transform.Find("P1JiQiuHint");
        p2JiQiuHint = transform.Find("P2JiQiuHint");

        scoreboard = transform.Find("Scoreboard");
        OneSelfText = scoreboard.Find("OneSelf").GetComponent<Text>();
        CompetitorText = scoreboard.Find("Competitor").GetComponent<Text>();
        MaskWofang = scoreboard.Find("Maskwofang");
        MaskDuifang = scoreboard.Find("Maskduifang");

        // The mode decides which score panel exists. playerScore and rivalScore stay null for any
        // other mode, and later score calls rely on them.
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            singleScore.gameObject.SetActive(true);
            playerScore = singleScore.Find("PlayerScore");
            rivalScore = singleScore.Find("RivalScore");
            // In this mode the player panel shows the combined "P1P2" badge; in P1vsPC it shows
            // "p1".
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
                playerScore.Find("P1P2").gameObject.SetActive(true);
            else
                playerScore.Find("p1").gameObject.SetActive(true);
        }
        else if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            doubleScore.gameObject.SetActive(true);
            playerScore = doubleScore.Find("PlayerScore");
            rivalScore = doubleScore.Find("RivalScore");
        }
        playerDownEnergyBar = transform.Find("FightContent/PlayerDownEnergyBar");
        rivalDownEnergyBar = transform.Find("FightContent/RivalDownEnergyBar");
        base.Start();

        playerDownEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>().fillAmount = 0;
        rivalDownEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>().fillAmount = 0;
        playerDownEnergyBar.gameObject.SetActive(false);
        rivalDownEnergyBar.gameObject.SetActive(false);

        DisplayRoleInfo();
        // Starts the ball-follow updates in FixedUpdate right away; ball must already be set,
        // which DisplayRoleInfo does.
        JieQiuHintIsFollow(true);
    }

    /// <summary>
    /// Returns false, so the confirm action is never treated as handled on this screen.
    /// </summary>
    public override bool Ok()
    {
        return false;
    }
    /// <summary>
    /// Opens the exit prompt and returns false; the notice's callbacks decide whether the match
    /// really ends.
    /// </summary>
    public override bool onBack()
    {
        ExitGame();
        return false;
    }

    /// <summary>
    /// Shows the notice first and then sets Time.timeScale to 0, which freezes the match while the
    /// player decides. Both callbacks restore 1, so the game never stays paused after either
    /// answer.
    /// </summary>
    void ExitGame()
    {
        isOnBack = true;
        MessageTip tip = new MessageTip();
        tip.Msg = "要返回主界面吗?";
        tip.Ok = () =>
        {
            Time.timeScale = 1;
            ShowOrHide(false);
            // Hides this screen, then opens the loading screen with argument 1; what that argument
            // selects is up to UI_Loading.
            UI_Loading.ShowOrHide(true, 1);
        };
        tip.No = () =>
        {
            UI_Notice.ShowOrHide(false, default(MessageTip));
            isOnBack = false;
            Time.timeScale = 1;
        };
        UI_Notice.ShowOrHide(true, tip);
        Time.timeScale = 0;
    }

    /// <summary>
    /// The "Ball" object must exist when this runs, or GameObject.Find returns null and the
    /// .transform access throws. For any mode other than the three handled, the bars stay hidden.
    /// </summary>
    void DisplayRoleInfo()
    {
        ball = GameObject.Find("Ball").transform;
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            playerDownEnergyBar.gameObject.SetActive(true);
            rivalDownEnergyBar.gameObject.SetActive(true);
            playerScore.Find("Single").gameObject.SetActive(true);
            playerScore.Find("Double").gameObject.SetActive(false);
            rivalScore.Find("Single").gameObject.SetActive(true);
            rivalScore.Find("Double").gameObject.SetActive(false);
            // Icons load from Resources by the role name, such as "Role/Icon/" + p1Name. A missing
            // sprite leaves the Image with a null sprite.
            playerScore.Find("Single/Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.p1Name);
            rivalScore.Find("Single/Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.pc1Name);
            playerDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.p1Name);
            rivalDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.pc1Name);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            playerDownEnergyBar.gameObject.SetActive(true);
            rivalDownEnergyBar.gameObject.SetActive(true);
            playerScore.Find("Single").gameObject.SetActive(false);
            playerScore.Find("Double").gameObject.SetActive(true);
            rivalScore.Find("Single").gameObject.SetActive(false);
            rivalScore.Find("Double").gameObject.SetActive(true);
            // The two-slot layout places p1 and p2 on the player side and pc1 and pc2 on the rival
            // side.
            playerScore.Find("Double/Icon1").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.p1Name);
            playerScore.Find("Double/Icon2").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.p2Name);
            rivalScore.Find("Double/Icon1").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.pc1Name);
            rivalScore.Find("Double/Icon2").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.pc2Name);
            playerDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.p1Name);
            // In this mode the rival energy bar takes p2's energy icon, not a computer role's.
            rivalDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.p2Name);
        }
        else if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            playerDownEnergyBar.gameObject.SetActive(true);
            rivalDownEnergyBar.gameObject.SetActive(true);
            playerScore.Find("Single").gameObject.SetActive(true);
            playerScore.Find("Double").gameObject.SetActive(false);
            rivalScore.Find("Single").gameObject.SetActive(true);
            rivalScore.Find("Double").gameObject.SetActive(false);
            playerScore.Find("Single/Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.p1Name);
            rivalScore.Find("Single/Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/" + GameMgr.p2Name);
            playerDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.p1Name);
            rivalDownEnergyBar.Find("EnergyBar/EnergyNoFull").GetComponent<Image>().sprite = Resources.Load<Sprite>("Role/Icon/Energy/NoFull/" + GameMgr.p2Name);

        }
    }

    /// <summary>
    /// 显示分数
    /// </summary>
    public void DisplayScore()
    {
        string myScore = GameMgr.instance.PlayerScore.ToString();
        string competitorScore = GameMgr.instance.RivalScore.ToString();
        playerScore.Find("Score").GetComponent<Text>().text = myScore;
        rivalScore.Find("Score").GetComponent<Text>().text = competitorScore;
        ShowOrHideScoreboard(true);
        int shownMyScore = OneSelfText.text.ToInt();
        int shownCompetitorScore = CompetitorText.text.ToInt();
        if (shownMyScore < GameMgr.instance.PlayerScore)
        {
            PlayAddScoreAni(true, OneSelfText, myScore);
        }
        if (shownCompetitorScore < GameMgr.instance.RivalScore)
        {
            PlayAddScoreAni(false, CompetitorText, competitorScore);
        }
    }

    /// <summary>
    /// 播放加分动画
    /// </summary>
    /// <param name="iswofang"></param>
    /// <param name="text"></param>
    /// <param name="score"></param>
    void PlayAddScoreAni(bool iswofang, Text text, string score)
    {
        // The text changes 0.2 s in, partway through the mask's NumBg animation, and the mask is
        // hidden again at 0.5 s.
        DOVirtual.DelayedCall(0.2f, () =>
        {
            text.text = score;
        });
        // iswofang picks the player-side mask (true) or the rival-side mask (false); the text to
        // update is passed in apart from that.
        if (iswofang)
        {
            MaskWofang.gameObject.SetActive(true);
            MaskWofang.GetComponent<Animator>().Play("NumBg");
            DOVirtual.DelayedCall(0.5f, () =>
            {
                MaskWofang.gameObject.SetActive(false);
            });
        }
        else
        {
            MaskDuifang.gameObject.SetActive(true);
            MaskDuifang.GetComponent<Animator>().Play("NumBg");
            DOVirtual.DelayedCall(0.5f, () =>
            {
                MaskDuifang.gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// 显示或隐藏比分
    /// </summary>
    /// <param name="flag"></param>
    public void ShowOrHideScoreboard(bool flag) { scoreboard.gameObject.SetActive(flag); }

    /// <summary>
    /// Looks up the vertical gesture by path on every call; returns null if that child is missing.
    /// </summary>
    public Transform GetShoushiSingle()
    {
        return transform.Find("ShoushiSingleshangxia");
    }
    public Transform GetShoushiDouble()
    {
        return transform.Find("ShoushiDoubleshangxia");
    }

    //拿暂屏手势
    public Transform GetShoushiSingleHuiji()
    {
        return shoushiBlueShuiping;
    }
    //拿暂屏手势
    public Transform GetShoushiDoubleHuiji()
    {
        return shoushiRedShuiping;
    }

    /// <summary>
    /// The hint getters run a fresh Find on each call and cache nothing.
    /// </summary>
    public Transform GetP1Hint()
    {

        return transform.Find("P1Hint");
    }
    public Transform GetDoubleP1Hint()
    {

        return transform.Find("DoubleP1Hint");
    }
    public Transform GetP2Hint()
    {
        return transform.Find("P2Hint");
    }
    public Transform GetDoubleP2Hint()
    {
        return transform.Find("DoubleP2Hint");
    }
    public Transform GetPC1Hint()
    {
        return transform.Find("PC1Hint");
    }
    public Transform GetPC2Hint()
    {
        return transform.Find("PC2Hint");
    }

    /// <summary>
    /// 显示劫球提示
    /// </summary>
    /// <param name="type"></param>
    public void DisplayJiQiuHint(RoleType type = RoleType.normal)
    {

        p1JiQiuHint.gameObject.SetActive(false);
        p2JiQiuHint.gameObject.SetActive(false);
        switch (type)
        {
            case RoleType.p1:
                p1JiQiuHint.gameObject.SetActive(true);
                break;
            case RoleType.p2:
                p2JiQiuHint.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 缩放圆圈的大小
    /// </summary>
    /// <param name="size"></param>
    public void updateCircleSize(float size) 
    {
        // Sizes below 1 are ignored, so 0.8 leaves the scale as it was, while 1.5 sets both hints
        // to scale (1.5, 1.5, 1.5).
        if (size < 1)
        {
            return;
        }
        p1JiQiuHint.transform.localScale = Vector3.one * size;
        p2JiQiuHint.transform.localScale = Vector3.one * size;
    }

    /// <summary>
    /// Read by FixedUpdate; only JieQiuHintIsFollow sets it.
    /// </summary>
    bool isFollowBall;
    /// <summary>
    /// 劫球提示是否跟随球
    /// </summary>
    /// <param name="flag"></param>
    public void JieQiuHintIsFollow(bool flag)
    {
        isFollowBall = flag;
    }

    /// <summary>
    /// Uses an interpolation factor of 300 * Time.deltaTime. Inside FixedUpdate deltaTime is the
    /// fixed step, so 0.02 gives 6, and Vector3.Lerp clamps that to 1: each hint jumps straight
    /// onto the projected ball point. The screen-space pixel result is written straight into the UI
    /// transform's position.
    /// </summary>
    void FixedUpdate()
    {
        if (isFollowBall)
        {
            switch (GameMgr.gameModel)
            {
                case GameModel.P1vsPC:
                    p1JiQiuHint.position = Vector3.Lerp(p1JiQiuHint.position, Camera.allCameras[0].WorldToScreenPoint(ball.position), 300 * Time.deltaTime);
                    break;
                case GameModel.P1orP2vsPC:
                    p1JiQiuHint.position = Vector3.Lerp(p1JiQiuHint.position, Camera.allCameras[0].WorldToScreenPoint(ball.position), 300 * Time.deltaTime);
                    p2JiQiuHint.position = Vector3.Lerp(p2JiQiuHint.position, Camera.allCameras[0].WorldToScreenPoint(ball.position), 300 * Time.deltaTime);
                    break;
                case GameModel.P1vsP2:
                    p1JiQiuHint.position = Vector3.Lerp(p1JiQiuHint.position, Camera.allCameras[0].WorldToScreenPoint(ball.position), 300 * Time.deltaTime);
                    // P2's hint is projected through a second camera and is only updated when at
                    // least two cameras are enabled.
                    if (Camera.allCameras.Length >= 2)
                        p2JiQiuHint.position = Vector3.Lerp(p2JiQiuHint.position, Camera.allCameras[1].WorldToScreenPoint(ball.position), 300 * Time.deltaTime);
                    break;
                default:
                    break;
            }
        }
       
        switch (GameMgr.gameModel)
        {
            case GameModel.P1vsPC:
            case GameModel.P1orP2vsPC:
                // The gesture only follows TipJiqiu under Kinect input; for P1vsP2 and every other
                // gamepad it stays where it was.
                if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
                {
                    if (TipJiqiu)
                    {
                        shoushiBlueShuiping.position = Vector3.Lerp(shoushiBlueShuiping.position, Camera.allCameras[0].WorldToScreenPoint(TipJiqiu.position + offsetShowTip), 300 * Time.deltaTime);
                    }
                }
                break;
            case GameModel.P1vsP2:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示P1方能量条
    /// </summary>
    public void DisplayP1EnergyBar()
    {
        // Fill tweens to p1Energy over 0.3 s while the controller turns to (1 - energy) * 360
        // degrees on z; energy 0.25 gives 270 degrees, and a full bar gives 0.
        Image bar = playerDownEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>();
        bar.DOFillAmount(GameMgr.p1Energy, 0.3f);
        // The colour switches at once from the target energy, not from the tweened fill value.
        ChangeColor(bar, GameMgr.p1Energy);
        playerDownEnergyBar.Find("EnergyBar/BarController").DORotate(new Vector3(0, 0, (1 - GameMgr.p1Energy) * 360), 0.3f);
    }

    /// <summary>
    /// 显示P2方能量条
    /// </summary>
    public void DisplayP2EnergyBar()
    {
        Image bar = rivalDownEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>();
        bar.DOFillAmount(GameMgr.p2Energy, 0.3f);
        ChangeColor(bar, GameMgr.p2Energy);
        Debug.Log("1 - GameMgr.p2Energy" + (1 - GameMgr.p2Energy).ToString());
        rivalDownEnergyBar.Find("EnergyBar/BarController").DORotate(new Vector3(0, 0, (1 - GameMgr.p2Energy) * 360), 0.3f);
    }

    /// <summary>
    /// Picks the colour by band: below 0.25 uses colors[0], below 0.5 uses colors[1], below 1 uses
    /// colors[2], and 1 or more uses colors[3]. For example, 0.3 gives colors[1] and exactly 1.0
    /// gives colors[3].
    /// </summary>
    public void ChangeColor(Image image, float energy)
    {
        if (energy < 0.25f)
            image.color = colors[0];
        else if (energy < 0.5f)
            image.color = colors[1];
        else if (energy < 1f)
            image.color = colors[2];
        else
            image.color = colors[3];
    }

    /// <summary>
    /// 显示PC1方能量条
    /// </summary>
    public void DisplayPC1EnergyBar()
    {
        // Only acts in P1vsPC, where the rival bar belongs to pc1; in the other modes the call
        // does nothing.
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            Image bar = rivalDownEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>();
            bar.DOFillAmount(GameMgr.pc1Energy, 0.3f);
            ChangeColor(bar, GameMgr.pc1Energy);
            Debug.Log("1 - GameMgr.p2Energy" + (1 - GameMgr.p2Energy).ToString());
            rivalDownEnergyBar.Find("EnergyBar/BarController").DORotate(new Vector3(0, 0, (1 - GameMgr.pc1Energy) * 360), 0.3f);
        }
    }

    /// <summary>
    /// 显示P1方满能量时的效果
    /// </summary>
    public void DisplayP1EnergyFull()
    {
    }

    /// <summary>
    /// 显示P2方满能量时的效果
    /// </summary>
    public void DisplayP2EnergyFull()
    {
    }

    /// <summary>
    /// 显示PC1方满能量时的效果
    /// </summary>
    public void DisplayPC1EnergyFull()
    {
    }

    /// <summary>
    /// type所代表的角色方显示能量满的效果
    /// </summary>
    /// <param name="type"> 角色类型 </param>
    public void DisplayEnergyFull(RoleType type)
    {
        Transform downEnergyBar = playerDownEnergyBar;
        switch (type)
        {
            case RoleType.p1:
                downEnergyBar = playerDownEnergyBar;
                break;
            case RoleType.p2:
            case RoleType.pc1:
            case RoleType.pc2:
                downEnergyBar = rivalDownEnergyBar;
                break;
        }
        Image bar = downEnergyBar.Find("EnergyBar/Bar").GetComponent<Image>();
        bar.DOFillAmount(0, 0.5f);

        downEnergyBar.Find("EnergyBar").gameObject.SetActive(true);
      
        downEnergyBar.Find("EnergyBarFull").gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置能量条是否显示
    /// </summary>
    /// <param name="flag"></param>
    public void IsDisplayEnergyBar(bool flag)
    {
        playerDownEnergyBar.gameObject.SetActive(flag);
        rivalDownEnergyBar.gameObject.SetActive(flag);
        playerScore.gameObject.SetActive(flag);
        rivalScore.gameObject.SetActive(flag);
    }

    /// <summary>
    /// 显示当前劫球角色
    /// </summary>
    /// <param name="flag"></param>
    public void DisplayCurrentJiQiuRole(bool flag, Transform target = null)
    {
        isJiQiu = flag;
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            currentJiQiuRoleDouble.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Latches true the first time the blue gesture is shown. After that, calls with true skip
    /// reactivating it, and only calls with false act on it.
    /// </summary>
    bool IsshowHuijiTip = false;
    public void DisPlayShowTip(bool flag, Transform target = null)
    {
        if (flag)
        {
            if (!IsshowHuijiTip)
            {
                IsshowHuijiTip = true;
                shoushiBlueShuiping.gameObject.SetActive(flag);
            }

        }
        else
        {
            if (IsshowHuijiTip)
                shoushiBlueShuiping.gameObject.SetActive(flag);
        }

        // The red gesture follows the flag directly, but only in P1vsP2.
        if (GameMgr.gameModel == GameModel.P1vsP2)
            shoushiRedShuiping.gameObject.SetActive(flag);
        if (!flag)
            return;
        // With flag true, target must be non-null and have a "TipPoint" child, because FixedUpdate
        // projects that point. A false call returns first and keeps the old TipJiqiu.
        TipJiqiu = target.Find("TipPoint");
    }

    /// <summary>
    /// 显示很棒的劫球提示词
    /// </summary>
    /// <param name="flag"></param>
    public void DisplayGood(bool IsFaqiu, bool P1orP2, Transform target = null)
    {
        int type = 0;
        {
            if (!IsFaqiu)
            {
                type = UnityEngine.Random.Range(3, 9);

                if (type<3 || type>5)
                {
                    return;
                }
            }
            else //1 --4
            {
               type=UnityEngine.Random.Range(1,5);
                if (type > 2)
                {
                    return;
                }
            }

        }

        // Hides the word from the last call before the new one is chosen, so two words never show
        // at once.
        if (transTip)
        {
            transTip.gameObject.SetActive(false);
        }
        switch (type)
        {
            case 1:
                transTip = Perfect;
                break;
            case 2:
                transTip = Quick;
                break;
            case 3:
                transTip = Nice;
                break;
            case 4:
                transTip = Great;
                break;
            case 5:
                transTip = good;
                break;
        }

    

        // Guards against a word object that Start could not find under its name.
        if (!transTip)
            return;

        // Kills the running rise and fade by their "Good" id before the new ones start. Otherwise
        // the old fade's OnComplete, which reads the transTip field, would hide the word that was
        // just shown.
        DOTween.Kill("Good");
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            // In P1vsP2, P1orP2 picks the camera: true projects through camera 0 and false through
            // camera 1. The other modes always use camera 0.
            if (P1orP2) {
                transTip.position = Camera.allCameras[0].WorldToScreenPoint(target.Find("JieQiuHint").position);
            }
            else {
                transTip.position = Camera.allCameras[1].WorldToScreenPoint(target.Find("JieQiuHint").position);
            }
        }
        else
        {
            transTip.position = Camera.allCameras[0].WorldToScreenPoint(target.Find("JieQiuHint").position);
        }
        transTip.gameObject.SetActive(true);
        // Resets the alpha to full, because the last fade left the image transparent.
        transTip.GetComponent<Image>().color = Color.white;
        // Over 1 s the word rises 15 units and fades to 0, and the fade's completion deactivates
        // it.
        transTip.DOMove(transTip.position + new Vector3(0, 15f, 0), 1).SetId("Good");
        transTip.GetComponent<Image>().DOFade(0f, 1f).SetId("Good").OnComplete(() =>
        {
            transTip.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 显示发球提示
    /// </summary>
    /// <param name="BlueOrRed">蓝方提示还是红方提示，true为蓝，false为红</param>
    /// <param name="isshow">是否显示，true为显示，false为隐藏</param>
    public void ShowFaqiuTip(bool BlueOrRed, bool isshow)
    {
        if (BlueOrRed)
        {
            
                if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
                {
                    if (isshow)
                    {
                        // The sound plays before the visibility check, so a repeated show call
                        // replays it even when the prompt is already up.
                        Singleton<musicMgr>.getMe().PlaySound("Blue", SceneType.fight, 1);
                        if (TipFaqiuBlue.gameObject.activeInHierarchy)
                            return;
                        TipFaqiuBlue.gameObject.SetActive(true);
                        // From() slides the prompt in from 500 units to the right to where it
                        // rests.
                        TipFaqiuBlue.DOMove(TipFaqiuBlue.position + new Vector3(500, 0, 0), 0.5f).From().OnComplete(() =>
                        {
                        });
                    }
                    else
                    {
                        // Sliding out moves it 500 units right. On completion it is hidden and
                        // moved back by 500, so the next From() slide-in ends at the same resting
                        // place.
                        TipFaqiuBlue.DOMove(TipFaqiuBlue.position + new Vector3(500, 0, 0), 0.5f).OnComplete(() =>
                        {
                            TipFaqiuBlue.gameObject.SetActive(false);
                            TipFaqiuBlue.transform.position = TipFaqiuBlue.position - new Vector3(500f, 0, 0);
                        });
                    }
                }
                else if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
                {
                    if (isshow)
                    {
                        Singleton<musicMgr>.getMe().PlaySound("Sure", SceneType.fight, 1);
                        if (TipFaqiuOk.gameObject.activeInHierarchy)
                            return;
                        TipFaqiuOk.gameObject.SetActive(true);
                        TipFaqiuOk.DOMove(TipFaqiuOk.position + new Vector3(500, 0, 0), 0.5f).From().OnComplete(() =>
                        {

                        });
                    }
                    else
                    {
                        TipFaqiuOk.DOMove(TipFaqiuOk.position + new Vector3(500, 0, 0), 0.5f).OnComplete(() =>
                        {
                            TipFaqiuOk.gameObject.SetActive(false);
                            TipFaqiuOk.transform.position = TipFaqiuOk.position - new Vector3(500f, 0, 0);
                        });
                    }
                }
            }
            else
            {
                // The red prompt uses the same slide-in and slide-out as the blue one.
                if (isshow)
                {
                    Singleton<musicMgr>.getMe().PlaySound("Red", SceneType.fight, 1);
                    if (TipFaqiuRed.gameObject.activeInHierarchy)
                        return;
                    TipFaqiuRed.gameObject.SetActive(true);
                    TipFaqiuRed.DOMove(TipFaqiuRed.position + new Vector3(500, 0, 0), 0.5f).From().OnComplete(() =>
                    {

                    });
                }
                else
                {
                    TipFaqiuRed.DOMove(TipFaqiuRed.position + new Vector3(500, 0, 0), 0.5f).OnComplete(() =>
                    {
                        TipFaqiuRed.gameObject.SetActive(false);
                        TipFaqiuRed.transform.position = TipFaqiuRed.position - new Vector3(500f, 0, 0);
                    });
                }

            }
        
    }

    /// <summary>
    /// Plays the "animation" clip once on track 0 and hides the skeleton after a fixed 2 s,
    /// whatever the clip's own length.
    /// </summary>
    public void ShowstartAni()
    {
        StartSkeleton.gameObject.SetActive(true);
        StartSkeleton.AnimationState.SetAnimation(0, "animation", false);
        DOVirtual.DelayedCall(2f, () => {
            StartSkeleton.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Same show, play once and hide after 2 s as the start animation, applied to the match-point
    /// skeleton.
    /// </summary>
    public void ShowMatchAni()
    {
        MatchSkeleton.gameObject.SetActive(true);
        MatchSkeleton.AnimationState.SetAnimation(0, "animation", false);
        DOVirtual.DelayedCall(2f, () => {
            MatchSkeleton.gameObject.SetActive(false);
        });
    }
}
