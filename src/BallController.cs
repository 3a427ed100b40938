/*
 * Moves a shuttle along a scripted drag-and-gravity curve instead of Rigidbody forces. Each public
 * hit method sets the shot kind, ballSpeed and curServer, builds a launch vector from the ball
 * position and an energy value, and passes it to CalculateFlightTime, which stores the start state
 * and predicts the landing point in placement. FixedUpdate then advances the ball each physics
 * step through PhysMove and NextMovePosition until its height drops to distance, and CurrBoutEnd
 * scores the rally. Skill jump smashes hand the transform to BallSkill, pause PhysMove through
 * isJumpSkill, and take their landing point from GameMgr.SkillPoint2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 球的运动控制
/// </summary>
public class BallController : MonoBehaviour
{
    #region 变量

    /// <summary>
    /// Set true by both jump-smash paths and cleared by every other hit, so it always describes the
    /// shot most recently struck.
    /// </summary>
    public bool isJumpKillBall = false;    //当前球是否是跳杀
    /// <summary>
    /// Extra sideways push added to jump-smash x; Start sets it to 7 only in P1orP2vsPC mode,
    /// otherwise it stays 0.
    /// </summary>
    private float jumpKillXOff;     //跳杀落点x轴偏移

    [HideInInspector]
    public float distance = 0.03f;

    private Rigidbody _rb;
    private Transform child;          //实际的运动物体
    #region 小球的轨迹
    private Transform normalTrailer;      //普通形态的小球轨迹
    private Transform killTrailer;     //杀球形态的小球轨迹
    #endregion
    /// <summary>
    /// Predicted landing point at y = 0, filled by GetFlightTime or by the skill version of
    /// CalculateFlightTime; CurrBoutEnd reads its x for the side-line check.
    /// </summary>
    private Vector3 placement;  //预测最终落点
    /// <summary>
    /// Simulated curve time passed to NextMovePosition; it grows by fixedDeltaTime × ballSpeed per
    /// step, so a larger ballSpeed plays the same curve faster.
    /// </summary>
    private float time = 0;
    private Vector3 lastPos;

    #region 抛体运动
    private Vector3 startPos;
    /// <summary>
    /// Launch vector from the *Force methods, used as the initial velocity of the closed-form curve
    /// rather than applied to the Rigidbody.
    /// </summary>
    private Vector3 startVeloc;
    /// <summary>
    /// Velocity estimated from the last step's displacement; it only controls how quickly the ball
    /// turns to face its motion.
    /// </summary>
    private Vector3 currentVeloc;//计算实际速度、方位
    #endregion

    private bool isMove = false;
    private bool isJumpSkill = false;
    private float drag; //阻力
    private float g; //重力
    private float k; //力到距离的比例系数
    private float xK;//力到水平距离系数
    private float faQiuY;  //发球时球的高度
    private float qiuY;
    private float killQiuY;
    private float leftUpQiuY; //放左上网球的高度
    private float jumpKillQiuY;

    /// <summary>
    /// Bounds on the 0.55 × energy depth term in the return shots, applied before zOff is
    /// subtracted.
    /// </summary>
    private float zMaxForce = 45f;
    private float zMinForce = 30f;
    private float xOutOfRangeK=0.12f;//球向左右往外飞系数

    public float BallMoveTime = 0.1f;
    private float ballSpeed;//球的飞行速度
    /// <summary>
    /// Only used to build xK in Start.
    /// </summary>
    private readonly float huiPaiMinEnergy = 35f; //能回球的最小扣杀力度值

    private float normalBallSpeed; //正常球速
    private float killBallSpeed; //扣杀球速
    private float jumpKillBallSpeed; //跳杀球速

    public Vector3 Placement { get { return placement; } }
    public bool IsMove { get { return isMove; } }
    public bool IsJumpSkill { get { return isJumpSkill; } }
    #endregion
    private BallSkill Skill;
    #region 加载球轨迹状态特效
    private Transform EffectGirl;
    private Transform EffectLad;
    private Transform EffectSister;
    private Transform EffectUncle;
    #endregion
    public CurServerType CurServer { get { return curServer; } }
    private CurServerType curServer;
    #region 继承

    private void Awake()
    {
        // Launch heights and the three ball speeds are read in Awake, so DataMgr must already be
        // ready when the ball object wakes.
        Skill = new BallSkill();

        faQiuY = DataMgr.GetMe().GetBallConf().ballFaQiuHight;
        qiuY = DataMgr.GetMe().GetBallConf().ballHight;
        killQiuY = DataMgr.GetMe().GetBallConf().ballKillHight;
        leftUpQiuY = DataMgr.GetMe().GetBallConf().ballLeftUpHight;
        jumpKillQiuY = DataMgr.GetMe().GetBallConf().ballJumpKillHight;

        normalBallSpeed = DataMgr.GetMe().GetBallConf().normalBallSpeed;
        killBallSpeed = DataMgr.GetMe().GetBallConf().killBallSpeed;
        jumpKillBallSpeed = DataMgr.GetMe().GetBallConf().jumpKillBallSpeed;

    }

    /// <summary>
    /// 修改小球运动状态
    /// </summary>
    public void ChangeIsMove(bool flag)
    {
        // Gravity follows the move flag, and velocity is zeroed so leftover Rigidbody motion never
        // adds to the scripted path.
        isMove = flag;
        _rb.useGravity = flag;
        _rb.velocity = Vector3.zero;
    }

    /// <summary>
    /// 初始化属性
    /// </summary>
    private void Init(Vector3 vec)
    {
        // Every flight starts from the ball's current position, so callers must place the ball
        // before launching; time is reset so the curve starts at its origin.
        startPos = transform.position;
        lastPos = startPos;
        startVeloc = vec;
        currentVeloc = Vector3.zero;
        time = 0;
    }

    private void Start()
    {
        // _rb, the child model and all effects are only found here, so hit methods, HideTrailer
        // and ChangeIsMove must not run before Start.
        _rb = GetComponent<Rigidbody>();
        EffectGirl = transform.Find("BallEffactGirl");
        EffectLad = transform.Find("BallEffactLad");
        EffectSister = transform.Find("BallEffactSister");
        EffectUncle = transform.Find("BallEffactUncle");
        child = transform.Find("Badminton");
        normalTrailer = transform.Find("NormalTrailer");  //普通形态的小球轨迹
        killTrailer = transform.Find("KillTrailer");     //杀球形态的小球轨迹

        #region 从配置表读取数据
        drag = DataMgr.GetMe().GetBallConf().ballDrag;
        // Stored negated so NextMovePosition can add g directly and pull y downward.
        g = -DataMgr.GetMe().GetBallConf().ballGravity;
        k = DataMgr.GetMe().GetBallConf().ballEnergyK;
        // Example: with ballLeftOrRightChuJieEnergy 65, xK = 6 / (65 − 35) = 0.2, so a serve
        // capped at 65 energy adds 13 to x before the serve point x is taken off; the config value
        // must exceed 35 to keep xK finite and positive.
        xK = 3 * 2f / (DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy - huiPaiMinEnergy);

        #endregion

        // All trailers and skill effects start hidden.
        HideTrailer();

        //记录p1vspc的情况下球到边界误差
        if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            jumpKillXOff = 7;
        }

    }

    #endregion

    #region 球发球（发的什么球，发球方位，发球力量）

    #region 左右放网球
    public void PlayerFaQiu(FaQiuOrientation type, float energy)
    {
        isJumpKillBall = false;
        _rb.useGravity = true;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.player;

        Vector3 force = PlayerFaQiuForce(type, energy);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
        // Serves start the FixedUpdate loop here; the return-shot methods leave isMove unchanged
        // and only reset the curve.
        isMove = true;
    }

    /// <summary>
    /// 玩家发球减去发球偏移量，玩家发球范围：左上2.71-9.22(6.51)、右上-2.71~-9.22(-6.51)
    /// ==7/1.38
    /// </summary>
    private Vector3 PlayerFaQiuForce(FaQiuOrientation type, float energy)
    {
        float x = 0;
        float z = 0;


        if (type == FaQiuOrientation.leftFaQiu)
        {
            // Depth grows with energy up to ballFrontMaxEnergy, scaled by the serve point z and k;
            // Abs keeps it pointing to +z and the +3 gives a minimum depth even at zero energy.
            if (energy > DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy)
            {
                z = Mathf.Abs(DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy * GameMgr.PlayerLeftFaQiuPoint.z * k) + 3;
            }
            else
            {
                z = Mathf.Abs(energy * GameMgr.PlayerLeftFaQiuPoint.z * k) + 3;
            }

            // The sideways part uses its own cap, ballLeftOrRightChuJieEnergy, which limits how
            // far x can be pushed.
            if (energy > DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy)
            {
                energy = DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy;
            }
            // Left serves push x positive and right serves negative, each shifted back by its own
            // serve point x.
            x = energy * xK - GameMgr.PlayerLeftFaQiuPoint.x;
        }
        else if (type == FaQiuOrientation.RightFaQiu)
        {
            if (energy > DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy)
            {
                z = Mathf.Abs(DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy * GameMgr.PlayerRightFaQiuPoint.z * k) + 3;
            }
            else
            {
                z = Mathf.Abs(energy * GameMgr.PlayerRightFaQiuPoint.z * k) + 3;
            }

            if (energy > DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy)
            {
                energy = DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy;
            }
            x = -energy * xK - GameMgr.PlayerRightFaQiuPoint.x;
        }
        // Serve launch height is fixed; only x and z depend on energy.
        float y = faQiuY;


        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }

    #endregion

    #region 发球左
    /// <summary>
    /// 发球左，位置为球的当前位置
    /// </summary>
    public void PlayerLeftJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.player;

        Vector3 force = PlayerLeftJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 玩家发球左 传入球的当前位置，玩家左下范围：0.78~2.71（1.93）、左上范围：5.70~9.555(3.85)
    /// </summary>
    private Vector3 PlayerLeftJiQiuForce(Vector3 position, float energy)
    {
        // Sideways drift grows with energy: 50 energy gives x = 6.
        float x = xOutOfRangeK * energy;
        // Launch height equals qiuY when hit at z = −5 and gains one unit for each unit the hit
        // point lies further toward +z.
        float y = qiuY + (position.z + 5);
        // zOff is four times the distance of |z| from 6, e.g. z = −8 gives zOff = 8.
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;
        // The two clamps keep 0.55 × energy between zMinForce and zMaxForce before zOff is
        // removed. Example with zOff 8: energy 60 gives 33 − 8 = 25, kept; energy 100 gives 47,
        // clamped to 37; energy 20 gives 3, raised to 22.
        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region 发球右
    /// <summary>
    /// 发球右，位置为球的当前位置
    /// </summary>
    public void PlayerRightJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.player;

        Vector3 force = PlayerRightJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 玩家发球右 传入球的当前位置，玩家右下范围：-2.71~-0.78（右上-9.555~-5.70）
    /// </summary>
    private Vector3 PlayerRightJiQiuForce(Vector3 position, float energy)
    {
        // Same depth and height as the left return, but drifting toward −x.
        float x = -xOutOfRangeK * energy;
        float y = qiuY + (position.z + 5);
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;

        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region 玩家发球左上  9.230~10.285（1.055） 左下范围 0.78~5.115（1.27）
    /// <summary>
    /// 玩家发球左上范围-9.230~-4.115（5.115），
    /// </summary>
    /// <param name="position"></param>
    /// <param name="energy"></param>
    public void PlayerLeftUpJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.player;

        Vector3 force = PlayerLeftUpJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 传入球的当前位置
    /// </summary>
    private Vector3 PlayerLeftUpJiQiuForce(Vector3 position, float energy)
    {
        float x = xOutOfRangeK * energy;
        // Fixed height leftUpQiuY replaces the position-based height; drift and depth match the
        // left return.
        float y = leftUpQiuY;
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;
        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region 玩家扣杀球  3.657~5.115（1.458）
    /// <summary>
    /// 玩家扣杀范围-5.115~-3.657
    /// </summary>
    public void PlayerKill(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        // Smash speed steps the curve faster per physics step, shortening the flight in seconds.
        ballSpeed = killBallSpeed;
        curServer = CurServerType.player;

        Vector3 force = PlayerKillForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 传入球的当前位置
    /// </summary>
    private Vector3 PlayerKillForce(Vector3 position, float energy)
    {
        float x = -xOutOfRangeK * energy;
        // Fixed smash height killQiuY; drift goes toward −x.
        float y = killQiuY;
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;

        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region 玩家跳杀  
    /// <summary>
    /// 玩家选择跳杀
    /// </summary>
    public void PlayerJumpKill(Vector3 position, float energy, bool isYou)
    {
        isJumpKillBall = true;
        _rb.velocity = Vector3.zero;
        curServer = CurServerType.player;
        ballSpeed = jumpKillBallSpeed;

        Vector3 force = PlayerJumpKillForce(position, energy, isYou);
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    public void PlayerJumpKill(SkillType type)
    {
        isJumpKillBall = true;
        _rb.velocity = Vector3.zero;
        // With gravity off and isJumpSkill set, PhysMove does nothing, so only BallSkill moves the
        // ball until its callback clears the flag, turns gravity back on and hides the effects.
        _rb.useGravity = false;
        ballSpeed = jumpKillBallSpeed;
        curServer = CurServerType.player;
        Singleton<musicMgr>.getMe().PlaySound("playerJiQiu", SceneType.fight, 0.5f);
        isJumpSkill = true;

        // No launch vector here: the landing point comes from GameMgr.SkillPoint2 rather than the
        // curve.
        CalculateFlightTime();
        Skill.PlaySkill(type, transform, curServer, () =>
        {
            isJumpSkill = false;
            _rb.useGravity = true;
            HideTrailer();
        });
    }

    public void StopTween()
    {
        // Clearing isJumpSkill lets PhysMove resume at once; DOTween.Kill with false stops tweens
        // tagged "Skill" without moving them to their end state.
        isJumpSkill = false;
        DOTween.Kill("Skill", false);
    }

    public void SetBalleffect(SkillType type)
    {
        // Only the effect for the given type stays visible; any other value leaves everything
        // hidden.
        HideTrailer();
        switch (type)
        {
            case SkillType.Girl: EffectGirl.gameObject.SetActive(true); break;
            case SkillType.Lad: EffectLad.gameObject.SetActive(true); break;
            case SkillType.Sister: EffectSister.gameObject.SetActive(true); break;
            case SkillType.Uncle: EffectUncle.gameObject.SetActive(true); break;
            default: break;
        }
    }
    /// <summary>
    /// 根据球的坐标来判断落点
    /// </summary>
    private Vector3 PlayerJumpKillForce(Vector3 position, float energy, bool isYou)
    {
        float x = 0;
        // Sends the ball across the centre line: a ball at x = 1.5 gets x = −(6 + jumpKillXOff),
        // which is −13 in P1orP2vsPC mode.
        if (position.x > 0)
        {
            x = -(Mathf.Abs(position.x * 4) + jumpKillXOff);
        }
        else
        {
            x = Mathf.Abs(position.x * 4) + jumpKillXOff;
        }

        //B3.3 25.86
        float y = jumpKillQiuY;

        // Depth is 41 minus zOff, so a hit at z = −8 gives 41 − 8 = 33.
        float zOff = 41 - Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        Vector3 force = new Vector3(x, y, zOff);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #endregion


    #region 机器球 发球（发的什么球，发球方位，发球力量）

    #region 左右放网球
    public void RivalFaQiu(FaQiuOrientation type, float energy)
    {
        isJumpKillBall = false;
        _rb.useGravity = true;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.rival;

        Vector3 force = RivalFaQiuForce(type, energy);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        GetFlightTime();
        CalculateFlightTime(force);
        isMove = true;
    }

    /// <summary>
    /// Rival发球加上发球偏移量，Rival发球范围：左下-2.71~-7.71(-5)、右下2.71~7.71(5)
    /// </summary>
    private Vector3 RivalFaQiuForce(FaQiuOrientation type, float energy)
    {
        float x = 0;
        float z = 0;


        // Mirrors the player serve with z negated so the ball flies toward −z.
        if (type == FaQiuOrientation.leftFaQiu)
        {
            if (energy > DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy)
            {
                z = -(Mathf.Abs(DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy * GameMgr.RivalLeftFaQiuPoint.z * k) + 3);
            }
            else
            {
                z = -(Mathf.Abs(energy * GameMgr.RivalLeftFaQiuPoint.z * k) + 3);
            }

            // As for the player, the sideways energy has its own cap, ballLeftOrRightChuJieEnergy.
            if (energy > DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy)
            {
                energy = DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy;
            }
            // Left rival serves push x negative and right ones positive, the reverse of the
            // player.
            x = -energy * xK - GameMgr.RivalLeftFaQiuPoint.x;
        }
        else if (type == FaQiuOrientation.RightFaQiu)
        {
            if (energy > DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy)
            {
                z = -(Mathf.Abs(DataMgr.GetMe().GetBallConf().ballFrontMaxEnergy * GameMgr.RivalRightFaQiuPoint.z * k) + 3);
            }
            else
            {
                z = -(Mathf.Abs(energy * GameMgr.RivalRightFaQiuPoint.z * k) + 3);
            }

            if (energy > DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy)
            {
                energy = DataMgr.GetMe().GetBallConf().ballLeftOrRightChuJieEnergy;
            }
            x = energy * xK - GameMgr.RivalRightFaQiuPoint.x;
        }
        float y = faQiuY;

        Vector3 force = new Vector3(x, y, z);
        SaveRoleJiQiuData(force);
        return force;
    }

    #endregion

    #region rival发球左

    /// <summary>
    /// Rival发球左，位置为球的当前位置
    /// </summary>
    public void RivalLeftJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.rival;

        Vector3 force = RivalLeftJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// Rival发球左 传入球的当前位置，Rival左上范围-0.78~-2.71、左下范围：-5.70~-9.555
    /// </summary>
    private Vector3 RivalLeftJiQiuForce(Vector3 position, float energy)
    {
        float x = -xOutOfRangeK * energy;
        // Mirror of the player height: equals qiuY at z = 5 and rises as the hit point moves
        // toward −z.
        float y = qiuY - (position.z - 5);
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;
        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        // z is negated so rival returns travel toward −z; the clamp logic matches the player
        // returns.
        Vector3 force = new Vector3(x, y, -z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region rival发球右

    /// <summary>
    /// Rival发球右，位置为球的当前位置
    /// </summary>
    public void RivalRightJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.rival;

        Vector3 force = RivalRightJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// Rival发球右 传入球的当前位置，Rival右下范围：0.78~2.71（右上-9.555~-5.70）
    /// </summary>
    private Vector3 RivalRightJiQiuForce(Vector3 position, float energy)
    {
        float x = xOutOfRangeK * energy;
        float y = qiuY + -(position.z - 5);
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;
        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        // Drifts toward +x, the mirror of the player's right return.
        Vector3 force = new Vector3(x, y, -z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region Rival左上  9.230~10.285（-9.230~-10.285） 左下范围 0.78~5.115
    /// <summary>
    /// Rival左上范围：-4.115~-9.230
    /// </summary>
    public void RivalLeftUpJiQiu(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = normalBallSpeed;

        curServer = CurServerType.rival;

        Vector3 force = RivalLeftUpJiQiuForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 传入球的当前位置
    /// </summary>
    private Vector3 RivalLeftUpJiQiuForce(Vector3 position, float energy)
    {
        float x = -xOutOfRangeK * energy;
        float y = leftUpQiuY;
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;
        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        // Fixed height leftUpQiuY as for the player, sent toward −z.
        Vector3 force = new Vector3(x, y, -z);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #region Rival扣杀球  -3.657~-5.115（1.458）
    /// <summary>
    /// Rival扣杀范围3.657~5.15
    /// </summary>
    public void RivalKill(Vector3 position, float energy)
    {
        isJumpKillBall = false;
        _rb.velocity = Vector3.zero;
        ballSpeed = killBallSpeed;

        curServer = CurServerType.rival;

        Vector3 force = RivalKillForce(position, energy);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }

    /// <summary>
    /// 传入球的当前位置
    /// </summary>
    private Vector3 RivalKillForce(Vector3 position, float energy)
    {
        float x = xOutOfRangeK * energy;
        float y = killQiuY;
        float zOff = Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;
        float z = 0.55f * energy - zOff;

        if ((z < zMinForce - zOff))
        {
            z = zMinForce - zOff;
        }
        if (z > zMaxForce - zOff)
        {
            z = zMaxForce - zOff;
        }
        // Smash toward −z at killQiuY, drifting toward +x.
        Vector3 force = new Vector3(x, y, -z);
        SaveRoleJiQiuData(force);
        return force;
    }

    #endregion

    #region rival跳杀  

    /// <summary>
    /// rival跳杀
    /// </summary>
    public void RivalJumpKill(Vector3 position, float energy, bool isyou)
    {
        isJumpKillBall = true;
        _rb.velocity = Vector3.zero;
        curServer = CurServerType.rival;
        ballSpeed = jumpKillBallSpeed;

        Vector3 force = RivalJumpKillForce(position, energy, isyou);
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        CalculateFlightTime(force);
    }
    public void RivalJumpKill(SkillType type)
    {
        isJumpKillBall = true;
        _rb.velocity = Vector3.zero;
        _rb.useGravity = false;
        ballSpeed = jumpKillBallSpeed;
        curServer = CurServerType.rival;
        Singleton<musicMgr>.getMe().PlaySound("rivalJiQiu", SceneType.fight, 0.5f);
        isJumpSkill = true;

        CalculateFlightTime();
        Skill.PlaySkill(type, transform, curServer, () =>
        {
            isJumpSkill = false;
            _rb.useGravity = true;
            HideTrailer();
        });
    }

    /// <summary>
    /// 根据球的坐标来判断落点
    /// </summary>
    private Vector3 RivalJumpKillForce(Vector3 position, float energy, bool isyou)
    {
        float x = 0;
        if (position.x > 0)
        {
            x = -(Mathf.Abs(position.x * 4) + jumpKillXOff);
        }
        else
        {
            x = Mathf.Abs(position.x * 4) + jumpKillXOff;
        }

        //B3.3 25.86
        float y = jumpKillQiuY;

        float zOff = 41 - Mathf.Abs(Mathf.Abs(position.z) - 6) * 4;

        // Same crosswise x and depth as the player jump smash, with z negated.
        Vector3 force = new Vector3(x, y, -zOff);
        SaveRoleJiQiuData(force);
        return force;
    }
    #endregion

    #endregion

    #region 运动

    private void PhysMove()
    {
        // During a skill jump smash BallSkill moves the ball, so the curve is skipped.
        if (isJumpSkill)
            return;
        // The position for the current time is set before time advances, so the first step puts
        // the ball at startPos.
        _rb.MovePosition(NextMovePosition(time));

        time += Time.fixedDeltaTime * ballSpeed;
        // Displacement since the previous step divided by the step length.
        currentVeloc = (transform.position - lastPos) / Time.fixedDeltaTime;
        Vector3 direction = transform.position - lastPos;
        //小球朝运动方向
        if (direction != Vector3.zero)
        {
            // Only reached for a nonzero direction, since LookRotation needs one.
            Quaternion newLook = Quaternion.LookRotation(direction);
            // Quaternion.Lerp clamps its factor to 1, so at speeds above about 3.2 (squared 10)
            // the ball snaps to face its motion; slower balls turn gradually.
            _rb.MoveRotation(Quaternion.Lerp(transform.rotation, newLook, currentVeloc.sqrMagnitude * 0.1f));
        }
        lastPos = transform.position;
        // The child model spins 150 degrees per second about its own z axis.
        child.Rotate(new Vector3(0, 0, Time.fixedDeltaTime * 150f), Space.Self);//150-250



    }

    /// <summary>
    /// 根据运动时间算下一个位置
    /// </summary>
    private Vector3 NextMovePosition(float time)
    {
        // Closed form: startPos + (v0 / (1 + drag·t) + (0, g·t/2, 0))·t, so reach levels off with
        // drag and y follows a parabola. Example: v0 (0, 20, 20), drag 0.5, g −10, t 2 gives v0/2
        // = (0, 10, 10), y becomes 0, times 2 gives (0, 0, 40): back at start height, 40 further
        // in z.
        Vector3 veloc = startVeloc;
        veloc = veloc / (1 + drag * time);
        //重力
        veloc.y += g * (0.5f * time);

        veloc = veloc * time;

        return (startPos + veloc);
    }

    #endregion

    #region FixUpdate

    void FixedUpdate()
    {
        if (isMove == false)
            return;

        PhysMove();

        // Checked even during skill flights, so a skill move that brings the ball down to distance
        // also ends the rally.
        if (transform.position.y <= distance)
        {

            // Lifts the ball to 0.2 so it rests above the floor, stops it, and releases the
            // rotation freeze set by CurrBoutStart before scoring.
            transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
            isMove = false;
            _rb.useGravity = true;
            _rb.velocity = Vector3.zero;
            _rb.constraints = RigidbodyConstraints.None;

            CurrBoutEnd();
        }

    }

    #endregion

    #region Trailer

    public void DisplayNormalTrailer()
    {
        // Everything is hidden first, so skill effects never overlap the trail.
        HideTrailer();
        normalTrailer.gameObject.SetActive(true);
        killTrailer.gameObject.SetActive(false);
    }

    public void DisplayKillTrailer()
    {
        HideTrailer();
        killTrailer.gameObject.SetActive(true);
        normalTrailer.gameObject.SetActive(false);
    }

    public void HideTrailer()
    {
        EffectGirl.gameObject.SetActive(false);
        EffectLad.gameObject.SetActive(false);
        EffectSister.gameObject.SetActive(false);
        EffectUncle.gameObject.SetActive(false);
        killTrailer.gameObject.SetActive(false);
        normalTrailer.gameObject.SetActive(false);
    }

    #endregion

    #region 计算球飞行时间和落点

    private void CalculateFlightTime(Vector3 vec)
    {
        // Init stores the launch state that GetFlightTime samples to fill placement before
        // FixedUpdate starts moving the ball.
        Init(vec);
        GetFlightTime();
        Init(vec);
    }

    private void CalculateFlightTime()
    {
        // In one- or two-player modes the skill lands at SkillPoint2, mirrored in z when the rival
        // strikes.
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (curServer == CurServerType.player)
            {
                placement = new Vector3(GameMgr.SkillPoint2.x, 0, GameMgr.SkillPoint2.z);
            }
            else if (curServer == CurServerType.rival)
            {
                placement = new Vector3(GameMgr.SkillPoint2.x, 0, -GameMgr.SkillPoint2.z);
            }
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            // Integer Range(0, 2) yields 0 or 1, picking one of the two opponents; their x is
            // written back into SkillPoint2 so other code sees the same target.
            int type = UnityEngine.Random.Range(0, 2);
            float x = 0;
            if (curServer == CurServerType.player)
            {
                if (type <= 0)
                {
                    x = Singleton<GameMgr>.getMe().PC1.position.x;
                }
                else
                {
                    x = Singleton<GameMgr>.getMe().PC2.position.x;
                }
                GameMgr.SkillPoint2 = new Vector3(x, GameMgr.SkillPoint2.y, GameMgr.SkillPoint2.z);
                placement = new Vector3(x, 0, GameMgr.SkillPoint2.z);
                Debug.Log("curServer:" + curServer + "placement:" + placement);
            }
            else if (curServer == CurServerType.rival)
            {
                if (type <= 0)
                {
                    x = Singleton<GameMgr>.getMe().P1.position.x;
                }
                else
                {
                    x = Singleton<GameMgr>.getMe().P2.position.x;
                }
                GameMgr.SkillPoint2 = new Vector3(x, GameMgr.SkillPoint2.y, GameMgr.SkillPoint2.z);
                placement = new Vector3(x, 0, -GameMgr.SkillPoint2.z);
                Debug.Log("curServer:" + curServer + "placement:" + placement);
            }

        }
    }


    /// <summary>
    /// 预测小球到达的最终时间
    /// </summary>
    /// <returns>The flight time.</returns>
    private float GetFlightTime()
    {
        // Steps the same curve with the same step as PhysMove until y ≤ 0; ballSpeed must be
        // positive and the path must come back down for the loop to stop.
        float pretime = 0;

        while (true)
        {
            Vector3 nextpos = NextMovePosition(pretime);

            if (nextpos.y <= 0)
            {
                placement = new Vector3(nextpos.x, 0, nextpos.z);
                // Dividing by ballSpeed turns curve time into seconds, e.g. pretime 3 at ballSpeed
                // 1.5 means 2 s of flight.
                return pretime / ballSpeed;
            }

            pretime += Time.fixedDeltaTime * ballSpeed;
        }
    }
    #endregion

    #region 当前球事件

    //发球开始
    public void CurrBoutStart(Vector3 faQiuPoint)
    {
        // Places the ball upright at the serve point with gravity off and rotation frozen;
        // curServer normal means a landing before the next hit gives the rally to nobody.
        HideTrailer();
        _rb.velocity = Vector3.zero;
        _rb.useGravity = false;
        transform.position = faQiuPoint;
        transform.localRotation = Quaternion.Euler(90, 0, 0);
        _rb.constraints = RigidbodyConstraints.FreezeRotation;
        curServer = CurServerType.normal;
    }

    //发球结束
    public void CurrBoutEnd()
    {
        //显示提示
        UI_Fight.GetMe().DisplayJiQiuHint(RoleType.normal);

        Singleton<musicMgr>.getMe().PlaySound("faqiu2", SceneType.fight, 1.0f);
        Singleton<musicMgr>.getMe().PlaySound("huanhu", SceneType.fight, 1.0f);
        //当前球该谁打,根据 球 的坐标 判断
        if (placement.x > 4.1 || placement.x < -4.1)
        {
            //球出左右端线 出界了
            if (curServer == CurServerType.player)
            {
                // Side-line rule uses the predicted placement: |x| above 4.1 is out and the
                // striker loses, e.g. a player shot predicted at x = 5 gives the rally to the
                // rival.
                Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.rival);
            }
            else if (curServer == CurServerType.rival)
            {
                Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.player);
            }
        }
        else
        {
            // Otherwise the actual landing side decides: a player shot must land at z > 0 and a
            // rival shot at z < 0, else the striker loses.
            if (curServer == CurServerType.player)
            {
                if (transform.position.z > 0)
                {
                    Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.player);
                }
                else
                {
                    Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.rival);
                }
            }
            else if (curServer == CurServerType.rival)
            {
                if (transform.position.z < 0)
                {
                    Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.rival);
                }
                else
                {
                    Singleton<GameMgr>.instance.UpdateCurrBoutWin(CurrBoutWin.player);
                }
            }
        }


        // Reported after every landing, including when curServer is normal and no winner was set.
        Singleton<GameMgr>.instance.CurrBoutEnd();
    }

    #endregion

    public void GameOver()
    {
        // Parks the ball 100 units to the left and stops it, so FixedUpdate no longer moves it.
        transform.position = Vector3.left * 100;
        _rb.useGravity = false;
        _rb.velocity = Vector3.zero;
        isMove = false;
    }

    #region 保存球数据

    private void SaveRoleJiQiuData(Vector3 force)
    {
    }
    #endregion
}
