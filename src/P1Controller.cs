/*
 * Turns swing input into actions for one player character, choosing among its StateMachine states
 * from ball position, game mode and energy. Swings come from the ShouBingSDK callback or, unless
 * the gamepad type is Kinect, from the keyboard; ShouShiAction stores swing side and energy, then
 * either sets isCanFaQiu or runs JiQiu. GameMgr static events move the character and switch
 * states, and animation events added in Start call FaQiu, JumpKill and ComeInIdle at fixed clip
 * times. FixedUpdate keeps the aim rig on the ball, counts the swing cooldown and drives the hint
 * UI. The event handlers use the _stateMachine field directly, so they depend on the StateMachine
 * property having created it first, as the first FixedUpdate does.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;



public class P1Controller : MonoBehaviour
{
    /// <summary>
    /// While true, an accepted swing only sets isCanFaQiu and returns, instead of running JiQiu.
    /// </summary>
    [HideInInspector]
    public bool isReadyFaQiuState;
    [HideInInspector]
    public bool isDisplayHint;
    /// <summary>
    /// Set to true by FaQiu once the ball has been launched.
    /// </summary>
    [HideInInspector]
    public bool isChangeMoveState;
    /// <summary>
    /// Chooses the keyboard mapping in Update: arrows and Return while true, only the enter key
    /// release while false.
    /// </summary>
    [HideInInspector]
    public bool isCanFaQiu;
    /// <summary>
    /// Gates the PuQiu states in JiQiu; when false, a low ball always leads to P1LiftState.
    /// </summary>
    [HideInInspector]
    public bool isChangeMoveToJieQiuState = true;

    /// <summary>
    /// Side of the last accepted swing; in JiQiu true can lead to P1PuQiuLeftState and false to
    /// P1PuQiuRightState.
    /// </summary>
    [HideInInspector]
    public bool isYou;

    /// <summary>
    /// Energy of the last accepted swing, passed on to Ball.PlayerFaQiu.
    /// </summary>
    [HideInInspector]
    public float swingEnergy;

    /// <summary>
    /// Cooldown flag: while set, ShouShiAction drops every new swing until StartHuiDongCD clears
    /// it.
    /// </summary>
    private bool isHuiDong  = false;

    private float huiDongCDTime = 0f;
    [HideInInspector]
    public Vector3 idlePosition;

    [HideInInspector]
    public Transform AimTarget;
    [HideInInspector]
    public Transform MeshRoot;
    SkinnedMeshRenderer[] meshRenderers;
    private List<Material> materials = new List<Material>();

    /// <summary>
    /// Tweened by StartJumpEffect and copied to the materials by Update while isOnJumpEffect is
    /// set.
    /// </summary>
    private float FresnelValue = 0.3f;
    private bool isOnJumpEffect = false;
    [HideInInspector]
    public SkillType _killType;
    private Vector3 defaultAimPos;
    private ParticleSystem jumpKillEff;
    private ParticleSystem jumpKillEffIdle;
    public ParticleSystem JumpKillEff { get { return jumpKillEff; } }

    public ParticleSystem JumpKillEffIdle { get { return jumpKillEffIdle; } }
    private Animator anim;
    public Animator Anim { get { return anim; } }
    private BallController ball;
    public BallController Ball { get { return ball; }  }
    void Start()
    {

        // The GameObject name must match a SkillType member exactly, or Enum.Parse throws and the
        // rest of Start is skipped.
        _killType = (SkillType)Enum.Parse(typeof(SkillType), this.name);
        
        jumpKillEff = transform.Find("JumpKillEff").GetComponent<ParticleSystem>();
        jumpKillEffIdle = transform.Find("JumpKillEffIdle").GetComponent<ParticleSystem>();
        // The main effect is left active but stopped, so it can be played later without
        // reactivating the object.
        jumpKillEffIdle.gameObject.SetActive(false);
        jumpKillEff.gameObject.SetActive(true);
        jumpKillEff.Stop();
        MeshRoot = transform.Find("_geo");
        if (MeshRoot != null)
        {
            // Inactive children are included; only the first material of each renderer is cached.
            // Reading .materials gives per-renderer instances, so the shader changes below affect
            // this character only.
            meshRenderers = MeshRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int j = 0; j < meshRenderers.Length; j++)
            {
                materials.Add(meshRenderers[j].materials[0]);
            }
        }

        AimTarget = transform.Find("Rig/RigAim/RimTarget");
        defaultAimPos = AimTarget.position;
        // Needs a scene object named exactly "Ball" that carries a BallController.
        ball = GameObject.Find("Ball").GetComponent<BallController>();
        // These static subscriptions are removed in OnDestroy; otherwise the static events would
        // keep calling into a destroyed component.
        GameMgr.idle += GoIdlePoint;
        GameMgr.curBoutEnd += CurBoutEnd;
        GameMgr.playerRightReadyFaQiu += PlayerRightFaQiu;
        GameMgr.playerLeftReadyFaQiu += PlayerLeftFaQiu;

        GameMgr.rivalLeftReadyFaQiu += RivalLeftFaQiu;
        GameMgr.rivalRightReadyFaQiu += RivalRightFaQiu;
        GameMgr.podium += GoPodium;
        anim = GetComponent<Animator>();
        AddAnimationEvent();
        // Called with true here and with false in OnDestroy, using the same handler.
        ShouBingSDK.lansezhuce(ShouShiAction,true);
    }
    
    private void ChangeFresnelValue(float value)
    {
        foreach (Material material in materials)
        {
            material.SetFloat("FresnelValue", value);
        }
    }

    /// <summary>
    /// Set to 1 when the jump effect starts and back to 0 when its tween completes.
    /// </summary>
    private void ChangeIson(float value)
    {
        foreach (Material material in materials)
        {
            material.SetFloat("isOn", value);
        }
    }
    
    private StateMachine<P1Controller> _stateMachine;
    /// <summary>
    /// Created on first access, starting in P1IdleState.
    /// </summary>
    public StateMachine<P1Controller> StateMachine
    {
        get
        {
            if (_stateMachine == null)
            {
                _stateMachine = new StateMachine<P1Controller>(this, P1IdleState.Instance);
            }
            return _stateMachine;
        }
    }

    /// <summary>
    /// Entry point for every swing, from the SDK or from Update. The cooldown flag is set before
    /// any branch, so a swing that is only stored, or that meets a stopped ball, still starts the
    /// cooldown.
    /// </summary>
    private void ShouShiAction(HuiDong huidong)
    {
        if (isHuiDong)
            return;
        
         isHuiDong = true;
        isYou = huidong.isyou;
        swingEnergy = huidong.nengliang;
        if (isReadyFaQiuState)
        {
            isCanFaQiu = true;
            return;
        }
        if (!ball.IsMove)
            return;
        
        JiQiu();
    }

    void FixedUpdate()
    {
        // The aim rig follows the ball every physics step, whatever the state.
        AimTarget.position = ball.transform.position;
        StateMachine.SMUpDate();

        // Time.deltaTime read inside FixedUpdate returns the fixed step, so the cooldown runs in
        // physics time.
        if (isHuiDong)
        {
            StartHuiDongCD();
        }

        // In P1orP2vsPC no hint is shown while the ball is on the other half. For example,
        // idlePosition.x = 2 with Placement.x = -1 returns here; x exactly 0 counts as the <= 0
        // half.
        if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (!((idlePosition.x > 0 && ball.Placement.x > 0) || (idlePosition.x <= 0 && ball.Placement.x <= 0)))
            {
                return;
            }
        }

        // No hint while the ball's placement is beyond 4.1 on either side.
        if (ball.Placement.x > 4.1 || ball.Placement.x < -4.1)
        {
            return;
        }
        if(ball.CurServer==CurServerType.player || !ball.IsMove)
            return;

        float yOffsetValue = ball.transform.position.y - transform.position.y;

        // The circle scale is the height gap divided by jiQiuDistance. For example, a ball 1.5
        // above the player with jiQiuDistance 3 gives 0.5.
        if (ball.transform.position.z < -0.1f)
        {
            UI_Fight.GetMe().DisplayJiQiuHint(RoleType.p1);
            UI_Fight.GetMe().updateCircleSize(yOffsetValue/ DataMgr.GetMe().GetBallConf().jiQiuDistance);
        }
    }

    /// <summary>
    /// With gamepadHuiDongTime 0.5 and a 0.02 fixed step, the flag clears on the 25th step, and the
    /// counter restarts from zero.
    /// </summary>
    void StartHuiDongCD()
    {
        huiDongCDTime += Time.deltaTime;

        
        if (huiDongCDTime >= DataMgr.GetMe().GetBallConf().gamepadHuiDongTime)
        {
            huiDongCDTime = 0f;
            isHuiDong = false;            
        }
    }

    /// <summary>
    /// Builds a swing for input that carries no motion data. The random energy is truncated to an
    /// int before it is stored.
    /// </summary>
    public HuiDong LeftJiQiu()
    {
        int energy = (int)RandomMgr.Instance.GetJiQiuEnergy();
        return new HuiDong(){isyou = true, nengliang =energy };
    }

    public HuiDong RightJiQiu()
    {
        int energy = (int)RandomMgr.Instance.GetJiQiuEnergy();
        return new HuiDong(){isyou = false, nengliang = energy };
    }
    
    /// <summary>
    /// The Fresnel push runs before the Kinect check, so the jump effect still animates in Kinect
    /// mode, where swings come only through the SDK callback.
    /// </summary>
    void Update()
    {
        if (isOnJumpEffect)
        {
            ChangeFresnelValue(FresnelValue);            
        }

        if (Singleton<keyMgr>.instance.gamepadType==GamepadType.Kinect)
        {            
            return;
        }

        if (isCanFaQiu)
        {
            // RightArrow maps to LeftJiQiu (isyou true) and LeftArrow to RightJiQiu (isyou false).
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                ShouShiAction(LeftJiQiu());
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                ShouShiAction(RightJiQiu());
            }

            if (Input.GetKeyDown(KeyCode.Return))
            {
                // The int overload of Random.Range excludes its upper bound, so this picks 0 or 1
                // with equal odds.
                if (Random.Range(0, 2) ==  1)
                {
                    ShouShiAction(LeftJiQiu());
                }else {
                    ShouShiAction(RightJiQiu());
                }
            }
        }
        else
        {
            // Outside the isCanFaQiu phase, only the enter key release counts, and it always uses
            // an isyou = true swing.
            if (BasekeyState.getEnterKeyUp())
            {
                ShouShiAction(LeftJiQiu());
            }
        }
    }
    
    /// <summary>
    /// In P1vsPC and P1vsP2 this always puts the character on the right serve point, ready for
    /// FaQiu. In P1orP2vsPC the character's own side decides: on the right it serves, on the left
    /// it waits in P1ReadyJieQiuState. idlePosition is set only in P1orP2vsPC, and any other mode
    /// changes nothing.
    /// </summary>
    public void PlayerRightFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.PlayerRightFaQiuPoint;
            _stateMachine.ChangeState(P1ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p1Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P1ReadyFaQiuState.Instance);
            }
            else if (GameMgr.p1Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);              
            }

        }

    }

    /// <summary>
    /// Mirror of PlayerRightFaQiu: in P1orP2vsPC only the left-side character gets
    /// P1ReadyFaQiuState.
    /// </summary>
    public void PlayerLeftFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.PlayerLeftFaQiuPoint;
            _stateMachine.ChangeState(P1ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p1Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p1Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P1ReadyFaQiuState.Instance);
            }

        }
    }

    /// <summary>
    /// Every branch ends in P1ReadyJieQiuState; only the position and idlePosition depend on mode
    /// and side.
    /// </summary>
    void RivalLeftFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.PlayerLeftFaQiuPoint;
            _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p1Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p1Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
            }

        }
    }

    /// <summary>
    /// Same as RivalLeftFaQiu except that P1vsPC and P1vsP2 use the right serve point.
    /// </summary>
    void RivalRightFaQiu()
    {
        if(GameMgr.gameModel==GameModel.P1vsPC || GameMgr.gameModel==GameModel.P1vsP2)
        {
            transform.position = GameMgr.PlayerRightFaQiuPoint;
            _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p1Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p1Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P1ReadyJieQiuState.Instance);
            }
        }
    }
    
    private void GoIdlePoint()
    {
        transform.position = new Vector3(GameMgr.PlayerIdlePoint.x,GameMgr.PlayerIdlePoint.y + 100,GameMgr.PlayerIdlePoint.z);
        _stateMachine.ChangeState(P1IdleState.Instance);
    }

    /// <summary>
    /// Goes through the property, so it also works if _stateMachine has not been created yet.
    /// </summary>
    private void CurBoutEnd()
    {
        StateMachine.ChangeState(P1BoutEndState.Instance);
    }

    /// <summary>
    /// Clears the full-energy flag before the state change, so a new match starts without a stored
    /// jump kill.
    /// </summary>
    private void GoPodium()
    {
        Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(false,RoleType.p1);
        _stateMachine.ChangeState(P1GoPodiumState.Instance);
    }

    /// <summary>
    /// Turns the XZ direction into blend values whose absolute values add up to 1 (x weight =
    /// |x|/(|x|+|z|)), then scales them by 10. For example, dir (0.6, 0, -0.8): ratio 1.333, x =
    /// 1/2.333 = 0.43, y = 0.57, made negative because z &lt; 0, giving x 4.29 and y -5.71. Equal
    /// positions normalize to zero, and both values stay 0.
    /// </summary>
    public void PlayMove(Vector3 ownerPosition, Vector3 target)
    {
        float xValue = 0;
        float yValue = 0;

        Vector3 dir = (target - ownerPosition).normalized;
        // Exact zero checks separate the pure axis cases, where the value is ±1 on one parameter
        // only.
        if (dir.x == 0)
        {
            if (dir.z > 0)
            {
                yValue = 1;
            }else if (dir.z < 0)
            {
                yValue = -1;
            }
        }else if (dir.z== 0)
        {
            if (dir.x > 0)
            {
                xValue = 1;
            }
            else if (dir.x < 0)
            {
                xValue = -1;
            }
        }
        else if(dir.x != 0 && dir.z != 0)
        {
            float xdir = Mathf.Abs(dir.z/dir.x);
            xValue = 1f/(1f+xdir);
            yValue = 1 - xValue;
            // The +x,+z quadrant keeps both values positive; the other three quadrants flip the
            // matching signs.
            if (dir.x < 0 && dir.z > 0)
            {
                xValue = -xValue;
            }else if (dir.x < 0 && dir.z < 0)
            {
                xValue = -xValue;
                yValue = -yValue;
            }else if (dir.x >0 && dir.z < 0)
            {
                yValue = -yValue;
            }
        }
        Anim.SetFloat("x", xValue *10);
        Anim.SetFloat("y", yValue * 10);
    }
    /// <summary>
    /// Adds events at runtime by clip name. Each functionName is dispatched to the method of that
    /// name on this GameObject when the clip reaches the given second, and clips with other names
    /// get no event.
    /// </summary>
    private void AddAnimationEvent()
    {
        //获取动画控制器里面的动画片段数组
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; ++i)
        {
            // "faqiu" gets two events: FaQiu launches the ball at 0.6 s and ComeInIdle returns to
            // idle at 1.29 s.
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "FaQiu";
                evt.time = 0.6f;
                clips[i].AddEvent(evt);
            }

            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 1.29f;
                clips[i].AddEvent(evt);
            }
            
            // "jumpkill" likewise gets JumpKill at 0.53 s and ComeInIdle at 1.1 s.
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "JumpKill";
                evt.time = 0.53f;
                clips[i].AddEvent(evt);
            }
            
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 1.1f;
                clips[i].AddEvent(evt);
            }
            
            // The lift, kill and puqiu clips only get ComeInIdle, each at its own time.
            if (clips[i].name.Equals("leftlift"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.47f;
                clips[i].AddEvent(evt);
            }
        
            if (clips[i].name.Equals("rightlift"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.35f;
                clips[i].AddEvent(evt);
            }
                
            
            if (clips[i].name.Equals("leftkill"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.57f;
                clips[i].AddEvent(evt);
            }
            
            if (clips[i].name.Equals("rightkill"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.32f;
                clips[i].AddEvent(evt);
            }
                
            if (clips[i].name.Equals("leftpuqiu"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.39f;
                clips[i].AddEvent(evt);
            }
            
            if (clips[i].name.Equals("rightpuqiu"))
            {
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "ComeInIdle";
                evt.time = 0.95f;
                clips[i].AddEvent(evt);
            }
            
        }
        // Rebinds the Animator after the clips have changed.
        anim.Rebind();
    }

    /// <summary>
    /// 杀球开启菲涅尔特效
    /// </summary>
    public void StartJumpEffect()
    {
        // Update pushes FresnelValue to the materials every frame while this flag is set, so the
        // tween only has to change the field.
        isOnJumpEffect = true;
        // The tween runs from StartFresnelValue to EndFresnelValue over 2 seconds; isOn is 1 only
        // while it runs.
        FresnelValue = GameMgr.StartFresnelValue;
        ChangeIson(1);
        DOTween.To(() => FresnelValue, x => FresnelValue = x, GameMgr.EndFresnelValue, 2).OnComplete(() =>
        {
            isOnJumpEffect = false;
            ChangeIson(0);
        });
    }

    /// <summary>
    /// Runs from the faqiu clip event. The side comes from the sign of x, and x exactly 0 counts as
    /// left. swingEnergy is whatever the last accepted swing stored.
    /// </summary>
    private void FaQiu()
    {
        if (transform.position.x > 0)
        {
            Ball.PlayerFaQiu(FaQiuOrientation.RightFaQiu, swingEnergy);
        }else {
            Ball.PlayerFaQiu(FaQiuOrientation.leftFaQiu, swingEnergy);
        }
        Ball.DisplayNormalTrailer();
        isChangeMoveState = true;
        CameraMgr.Instance.P1vsPCModelCameraFaQiu();
    }

    /// <summary>
    /// Runs from the jumpkill clip event. anim.speed is reset before the bout-end check, so speed
    /// is restored even when the bout is already over.
    /// </summary>
    private void JumpKill()
    {
        {
            anim.speed = 1;
            if (Singleton<GameMgr>.instance.IsBoutEnd)
            {
                return;
            }
            Ball.ChangeIsMove(true);
            Ball.SetBalleffect(_killType);
            Ball.PlayerJumpKill(_killType);
            // The KillBall object is placed at the ball's position at the moment of the hit.
            Singleton<GameMgr>.instance.InstantiateObject("Ball/KillBall").transform.position = Ball.transform.position;
			
			//update ui 显示能量条，隐藏提示
            UI_Fight.GetMe().IsDisplayEnergyBar(true);
            UI_Fight.GetMe().JieQiuHintIsFollow(true);
            // Spends the energy whose full flag let JiQiu choose P1JumpKillState.
            Singleton<GameMgr>.instance.UserEnergy(RoleType.p1);
        }
    }

    /// <summary>
    /// 表演完成归回自身原点
    /// </summary>
    void ComeInIdle()
    {
        if (Singleton<GameMgr>.instance.IsBoutEnd)
        {
            return;
        }
        _stateMachine.ChangeState(P1IdleState.Instance);
    }

    /// <summary>
    /// With addEnergyCount 0.3 and energy 0.9, the sum 1.2 is clamped to 1 and marked full. Once
    /// full, calls return early until the flag is cleared, as GoPodium does.
    /// </summary>
    public void UpdateP1EnergyBar()
    {
        if (Singleton<GameMgr>.instance.IsP1EnergyBarFull)
        {
            return;
        }
        GameMgr.p1Energy += DataMgr.GetMe().GetBallConf().addEnergyCount;
        if (GameMgr.p1Energy >= 1)
        {
            GameMgr.p1Energy = 1;
            Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(true, RoleType.p1);
            UI_Fight.GetMe().DisplayP1EnergyBar();
        }
        else
        {
            UI_Fight.GetMe().DisplayP1EnergyBar();
        }
    }
    
    private void OnDestroy()
    {
        GameMgr.curBoutEnd -= CurBoutEnd;
        GameMgr.idle -= GoIdlePoint;
        GameMgr.playerRightReadyFaQiu -= PlayerRightFaQiu;
        GameMgr.playerLeftReadyFaQiu -= PlayerLeftFaQiu;
        GameMgr.rivalLeftReadyFaQiu -= RivalLeftFaQiu;
        GameMgr.rivalRightReadyFaQiu -= RivalRightFaQiu;
        GameMgr.podium -= GoPodium;
        ShouBingSDK.lansezhuce(ShouShiAction,false);
    }

    /// <summary>
    /// Index is 0–3, but only 0 and 1 play, so about half of the calls stay silent; clips are named
    /// like "&lt;name&gt;_Hit_0".
    /// </summary>
    public void PlayHitSound(string name)
    {
        int index = Random.Range(0, 4);
        string soundName = name + "_Hit_" + index;
        if (index < 2)
        {
            musicMgr.getMe().PlaySound(soundName,SceneType.fight);
        }
    }

    /// <summary>
    /// Picks the hit state. A ball farther than jiQiuDistance along z, or one whose CurServer is
    /// player, always gets P1KillState. Otherwise height decides: at y &gt;= 1 it chooses between
    /// jump kill and kill, and below 1 between the PuQiu states and lift. In any other game mode
    /// nothing changes after the first check.
    /// </summary>
    public void JiQiu()
    {
		UI_Fight.GetMe().DisPlayShowTip(false, null);

		//靠近球网风吹球走，绕球的情况
		if (UnityEngine.Mathf.Abs(ball.transform.position.z - transform.position.z) >
			DataMgr.GetMe().GetBallConf().jiQiuDistance || ball.CurServer == CurServerType.player)
        {
            StateMachine.ChangeState(P1KillState.Instance);
            return;
        }

        // Positive when the ball is on the +x side of the character.
        float xOffsetValue = ball.transform.position.x - transform.position.x;

        if (ball.transform.position.y >= 1)
        {
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                // Same half-court test as in FixedUpdate; a ball on the other half always gets a
                // plain kill.
                if (!((idlePosition.x > 0 && ball.Placement.x > 0) || (idlePosition.x <= 0 && ball.Placement.x <= 0)))
                {
                    StateMachine.ChangeState(P1KillState.Instance);
                    return;
                }
                // A jump kill needs both a ball within jiQiuDistance sideways and a full energy
                // bar.
                if (Mathf.Abs(xOffsetValue) <= DataMgr.GetMe().GetBallConf().jiQiuDistance&&Singleton<GameMgr>.instance.IsP1EnergyBarFull)
                {
                    StateMachine.ChangeState(P1JumpKillState.Instance);
                    return;
                }
                StateMachine.ChangeState(P1KillState.Instance);
                return;
            }
            else if(GameMgr.gameModel==GameModel.P1vsP2 || GameMgr.gameModel==GameModel.P1vsPC)
            {
                if (Mathf.Abs(xOffsetValue) <= DataMgr.GetMe().GetBallConf().jiQiuDistance&&Singleton<GameMgr>.instance.IsP1EnergyBarFull)
                {
                    StateMachine.ChangeState(P1JumpKillState.Instance);
                    return;
                }
                StateMachine.ChangeState(P1KillState.Instance);
                return;
            }
            
        }
        else if (ball.transform.position.y < 1)
        {
            if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                if (!((idlePosition.x > 0 && ball.Placement.x > 0) || (idlePosition.x <= 0 && ball.Placement.x <= 0)))
                {
                    StateMachine.ChangeState(P1KillState.Instance);
                    return;
                }
                // The ball must lie in the band from jiQiuDistance to jiQiuDistance +
                // puQiuDistance on the -x side. With 1 and 0.5, an offset of -1.2 gives
                // P1PuQiuLeftState, while -0.8 or -1.6 falls through to lift.
                if (isChangeMoveToJieQiuState && isYou && xOffsetValue <= -DataMgr.GetMe().GetBallConf().jiQiuDistance
                                          && xOffsetValue >= -(DataMgr.GetMe().GetBallConf().jiQiuDistance +
                                                               DataMgr.GetMe().GetBallConf().puQiuDistance))
                {
                    StateMachine.ChangeState(P1PuQiuLeftState.Instance);
                    return;
                }

                // Mirror band on the +x side, for a swing with isYou false.
                if (isChangeMoveToJieQiuState && !isYou && xOffsetValue >= DataMgr.GetMe().GetBallConf().jiQiuDistance
                                            && xOffsetValue <= DataMgr.GetMe().GetBallConf().jiQiuDistance +
                                            DataMgr.GetMe().GetBallConf().puQiuDistance)
                {
                    StateMachine.ChangeState(P1PuQiuRightState.Instance);
                    return;
                }

                StateMachine.ChangeState(P1LiftState.Instance);
                return;
            }
            else if(GameMgr.gameModel==GameModel.P1vsP2 || GameMgr.gameModel==GameModel.P1vsPC)
            {
                // Same bands as in P1orP2vsPC, without the half-court test.
                if (isChangeMoveToJieQiuState && isYou && xOffsetValue <= -DataMgr.GetMe().GetBallConf().jiQiuDistance
                                            && xOffsetValue >= -(DataMgr.GetMe().GetBallConf().jiQiuDistance +
                                                                    DataMgr.GetMe().GetBallConf().puQiuDistance))
                {
                    StateMachine.ChangeState(P1PuQiuLeftState.Instance);
                    return;
                }

                if (isChangeMoveToJieQiuState && !isYou && xOffsetValue >= DataMgr.GetMe().GetBallConf().jiQiuDistance
                                              && xOffsetValue <= DataMgr.GetMe().GetBallConf().jiQiuDistance +
                                              DataMgr.GetMe().GetBallConf().puQiuDistance)
                {
                    StateMachine.ChangeState(P1PuQiuRightState.Instance);
                    return;
                }

                StateMachine.ChangeState(P1LiftState.Instance);
            }
        }
    }
}
