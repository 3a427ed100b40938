/*
 * Runs one computer-controlled player in a net ball game: it places the character for each serve,
 * drives its StateMachine, and reacts to moments in its animations. Start finds child objects and
 * the Ball, subscribes to seven static GameMgr events, and adds timed animation events that call
 * FaQiu, JumpKill and ComeInIdle. Each event handler sets the position and, in some modes,
 * idlePosition, then switches state. Each physics step moves AimTarget onto the ball and then
 * ticks the state machine. StartJumpEffect tweens a glow value that Update pushes into the mesh
 * materials, and UpdatePC1EnergyBar fills the shared pc1 energy in GameMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 电脑1控制器
/// </summary>
public class PC1Controller : MonoBehaviour
{
    /// <summary>
    /// Read-only accessors for objects found in Start; they return null until Start has run.
    /// </summary>
    public ParticleSystem JumpKillEff
    {
        get
        {
            return jumpKillEff;
        }
    }
    public ParticleSystem JumpKillEffIdle
    {
        get
        {
            return jumpKillEffIdle;
        }
    }

    public Animator Anim
    {
        get
        {
            return anim;
        }
    }

    public BallController Ball
    {
        get
        {
            return ball;
        }
    }

    /// <summary>
    /// Public transition flags. Within this file only isChangeMoveState is written, and FaQiu sets
    /// it to true once the ball has been served.
    /// </summary>
    [HideInInspector]
    public bool isChangeMoveToJieQiuState = true;
    [HideInInspector]
    public bool isJiQiu = false;
    [HideInInspector]
    public bool isChangeMoveState = false;
    [HideInInspector]
    public bool isChangePuQiuState = false;
    [HideInInspector]
    public bool isChangeLiftState = false;
    [HideInInspector]
    public bool isChangeKillState = false;
    [HideInInspector]
    public bool isChangeJumpKillState = false;

    /// <summary>
    /// Found under Rig/RigAim/RimTarget in Start and moved onto the ball on every FixedUpdate.
    /// </summary>
    [HideInInspector]
    public Transform AimTarget;

    /// <summary>
    /// The _geo child. When it is absent, materials stays empty and the Fresnel and isOn calls
    /// change nothing.
    /// </summary>
    [HideInInspector]
    public Transform MeshRoot;

    /// <summary>
    /// Holds only the first material of each skinned mesh under _geo, including meshes on inactive
    /// objects.
    /// </summary>
    List<Material> materials = new List<Material>();

    SkinnedMeshRenderer[] meshRenderers;

    /// <summary>
    /// True only while the jump glow tween runs, so Update writes to the materials only during that
    /// time.
    /// </summary>
    bool isOnJumpEffect = false;
    /// <summary>
    /// Created lazily, starting in PC1IdleState. The event handlers below use _stateMachine
    /// directly, so they need it to exist already; FixedUpdate creates it on its first step through
    /// this property.
    /// </summary>
    public StateMachine<PC1Controller> StateMachine
    {
        get
        {
            if (_stateMachine == null)
            {
                _stateMachine = new StateMachine<PC1Controller>(this, PC1IdleState.Instance, null);

            }
            return _stateMachine;
        }

    }

    /// <summary>
    /// Parsed from this GameObject's name in Start, so the object must be named exactly after a
    /// SkillType member.
    /// </summary>
    [HideInInspector]
    public SkillType _killType;

    /// <summary>
    /// Current glow strength. The initial 0.3 is replaced by GameMgr.StartFresnelValue whenever the
    /// jump effect starts.
    /// </summary>
    float FresnelValue = 0.3f;
    Vector3 defaultAimPos;
    [HideInInspector]
    public Vector3 idlePosition;
    [HideInInspector]
    public bool isDownKeyJiQiu = false;

    ParticleSystem jumpKillEff;
    ParticleSystem jumpKillEffIdle;
    Animator anim;
    BallController ball;
    StateMachine<PC1Controller> _stateMachine;
    void Start()
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException if the name matches no
        // SkillType member.
        _killType = (SkillType)Enum.Parse(typeof(SkillType), transform.name);
        jumpKillEff = transform.Find("JumpKillEff").GetComponent<ParticleSystem>();
        jumpKillEffIdle = transform.Find("JumpKillEffIdle").GetComponent<ParticleSystem>();
        // The idle effect starts hidden, and the jump effect stays active but stopped so it can be
        // played later without being reactivated.
        jumpKillEffIdle.gameObject.SetActive(false);
        jumpKillEff.gameObject.SetActive(true);
        jumpKillEff.Stop();

        MeshRoot = transform.Find("_geo");
        if (MeshRoot != null)
        {
            meshRenderers = MeshRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                // Renderer.materials returns this renderer's own material instances, so later
                // shader changes affect only this character.
                materials.Add(meshRenderers[i].materials[0]);
            }
        }

        AimTarget = transform.Find("Rig/RigAim/RimTarget");
        defaultAimPos = AimTarget.position;
        ball = GameObject.Find("Ball").GetComponent<BallController>();
        // These handlers are static events, so each one is removed again in OnDestroy.
        GameMgr.curBoutEnd += CurBoutEnd;
        GameMgr.idle += GoIdlePoint;
        GameMgr.rivalRightReadyFaQiu += RivalRightFaQiu;
        GameMgr.rivalLeftReadyFaQiu += RivalLeftFaQiu;
        GameMgr.playerLeftReadyFaQiu += PlayerLeftFaQiu;
        GameMgr.playerRightReadyFaQiu += PlayerRightFaQiu;
        GameMgr.podium += GoPodium;
        anim = GetComponent<Animator>();
        // Must come after anim is assigned, because it reads anim.runtimeAnimatorController.
        AddAnimationEvent();
    }
    //改变fresnel值
    void ChangeFresnelValue(float value)
    {
        foreach (var item in materials)
        {
            // Sets a float property by name; it has an effect only if the material's shader
            // declares FresnelValue or isOn.
            item.SetFloat("FresnelValue", value);
        }
    }
    //改变isOn值
    void ChangeIson(float value)
    {
        foreach (var item in materials)
        {
            item.SetFloat("isOn", value);
        }
    }


    void FixedUpdate()
    {
        // The aim target is moved before the state update, so states in this step see the ball's
        // current position.
        AimTarget.position = ball.transform.position;
        StateMachine.SMUpDate();
    }
    void Update()
    {
        if (isOnJumpEffect)
        {
            ChangeFresnelValue(FresnelValue);
        }
    }
    /// <summary>
    /// 开启跳跃特效
    /// </summary>
    public void StartJumpEffect()
    {
        isOnJumpEffect = true;
        // Resets the glow to its start value and turns isOn on before the tween begins.
        FresnelValue = GameMgr.StartFresnelValue;
        ChangeIson(1);
        // Eases FresnelValue from the start value to the end value over 2 seconds. Update pushes
        // each step into the materials, and on completion the glow is switched off again with isOn
        // 0.
        DOTween.To(() => FresnelValue, (x) => FresnelValue = x, GameMgr.EndFresnelValue, 2f).OnComplete(() =>
        {
            isOnJumpEffect = false;
            ChangeIson(0);
        });
    }
    /// <summary>
    /// 播放技能击中敌人的声音
    /// </summary>
    public void PlayHitSound(string name)
    {
        Debug.Log("name" + name);
        // The integer Range excludes its upper bound, so index is 0 to 3. Only 0 and 1 play, so a
        // sound such as "name_Hit_1" plays about half the time.
        int index = UnityEngine.Random.Range(0, 4);
        string soundName = name + "_Hit_" + index;
        if (index < 2)
            Singleton<musicMgr>.getMe().PlaySound(soundName, SceneType.fight,1f);
    }
    /// <summary>
    /// The player serves from the right. In P1vsPC mode pc1 goes to the right serve point and
    /// idlePosition is left unchanged. In P1orP2vsPC mode only pc1Orientation decides the spot. In
    /// any other mode the position is unchanged, but the state still switches to
    /// PC1ReadyJieQiuState.
    /// </summary>
    void PlayerRightFaQiu()
    {
        //设置pc1的位置
        logMgr.log("PlayerRightFaQiu");
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.pc1Orientation == Orientation.right)
            {
                transform.position = GameMgr.RivalRightFaQiuPoint;
                idlePosition = GameMgr.PC2IdlePoint;
            }
            else if (GameMgr.pc1Orientation == Orientation.left)
            {
                transform.position = GameMgr.RivalLeftFaQiuPoint;
                idlePosition = GameMgr.PC1IdlePoint;
            }
        }

        _stateMachine.ChangeState(PC1ReadyJieQiuState.Instance);
    }
    /// <summary>
    /// The same as PlayerRightFaQiu except that P1vsPC mode uses the left serve point. In
    /// P1orP2vsPC mode the two handlers give identical results.
    /// </summary>
    void PlayerLeftFaQiu()
    {
        //设置pc1的位置
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.pc1Orientation == Orientation.right)
            {
                transform.position = GameMgr.RivalRightFaQiuPoint;
                idlePosition = GameMgr.PC2IdlePoint;
            }
            else if (GameMgr.pc1Orientation == Orientation.left)
            {
                transform.position = GameMgr.RivalLeftFaQiuPoint;
                idlePosition = GameMgr.PC1IdlePoint;
            }
        }
        _stateMachine.ChangeState(PC1ReadyJieQiuState.Instance);
    }
    /// <summary>
    /// In P1vsPC mode pc1 always serves from the left point. In P1orP2vsPC mode it serves only when
    /// facing left; when facing right it moves to the right point and waits in PC1ReadyJieQiuState.
    /// Other modes do nothing.
    /// </summary>
    void RivalLeftFaQiu()
    {
        //设置pc1的位置
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            _stateMachine.ChangeState(PC1ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.pc1Orientation == Orientation.right)
            {
                transform.position = GameMgr.RivalRightFaQiuPoint;
                idlePosition = GameMgr.PC2IdlePoint;
                _stateMachine.ChangeState(PC1ReadyJieQiuState.Instance);
            }
            else if (GameMgr.pc1Orientation == Orientation.left)
            {
                transform.position = GameMgr.RivalLeftFaQiuPoint;
                idlePosition = GameMgr.PC1IdlePoint;
                _stateMachine.ChangeState(PC1ReadyFaQiuState.Instance);
            }
        }
    }
    /// <summary>
    /// The mirror of RivalLeftFaQiu: in P1orP2vsPC mode pc1 serves only when facing right, and
    /// otherwise waits at the left point.
    /// </summary>
    void RivalRightFaQiu()
    {
        //设置pc1的位置
        if (GameMgr.gameModel == GameModel.P1vsPC)
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            _stateMachine.ChangeState(PC1ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.pc1Orientation == Orientation.right)
            {
                transform.position = GameMgr.RivalRightFaQiuPoint;
                idlePosition = GameMgr.PC2IdlePoint;
                _stateMachine.ChangeState(PC1ReadyFaQiuState.Instance);
            }
            else if (GameMgr.pc1Orientation == Orientation.left)
            {
                transform.position = GameMgr.RivalLeftFaQiuPoint;
                idlePosition = GameMgr.PC1IdlePoint;
                _stateMachine.ChangeState(PC1ReadyJieQiuState.Instance);
            }
        }
    }
    void GoIdlePoint()
    {
        isDownKeyJiQiu = false;

        // Places the character 100 units above RivalIdlePoint and clears isDownKeyJiQiu before
        // returning to idle.
        transform.position = new Vector3(GameMgr.RivalIdlePoint.x, GameMgr.RivalIdlePoint.y + 100f, GameMgr.RivalIdlePoint.z);//电脑1位置
        //启动状态
        _stateMachine.ChangeState(PC1IdleState.Instance);
    }
    void GoPodium()
    {
        // Clears pc1's energy-full flag before the podium state, so UpdatePC1EnergyBar can fill
        // the bar again.
        Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(false, RoleType.pc1);
        _stateMachine.ChangeState(PC1GoPodiumState.Instance);
    }
    void CurBoutEnd()
    {
        // Goes through the property, so this call also works before the first FixedUpdate.
        StateMachine.ChangeState(PC1BoutEndState.Instance);
    }
    /// <summary>
    /// Sets the x and y blend parameters from the ground-plane direction; the vertical part of the
    /// direction is ignored.
    /// </summary>
    public void PlayMove(Vector3 ownerPosition, Vector3 target)
    {
        float x = 0;
        float y = 0;
        Vector3 direction = (target - ownerPosition).normalized;
        if (direction.x == 0 && direction.z != 0)
        {
            if (direction.z > 0)
            {
                y = 1;
            }
            else
            {
                y = -1;
            }
        }
        else if (direction.z == 0 && direction.x != 0)
        {
            if (direction.x > 0)
            {
                x = 1;
            }
            else
            {
                x = -1;
            }
        }
        else if (direction.x != 0 && direction.z != 0)
        {
            // In the diagonal case, x becomes |dx|/(|dx|+|dz|), so |x|+|y| is 1. For direction
            // (0.6, 0, 0.8), angleTh is 1.333, x is 0.4286 and y is 0.5714; both stay positive,
            // and the Animator receives -4.29 and -5.71. If target equals ownerPosition, the
            // direction is zero and both parameters become 0.
            float angleTh = Mathf.Abs(direction.z / direction.x);
            x = 1 / (1 + angleTh);
            y = 1 - x;
            if (direction.x < 0 && direction.z > 0)
            {
                x = -x;
            }
            else if (direction.x < 0 && direction.z < 0)
            {
                x = -x;
                y = -y;
            }
            else if (direction.x > 0 && direction.z < 0)
            {
                y = -y;
            }
        }
        // Negated and scaled by 10, so each parameter lies between -10 and 10.
        anim.SetFloat("x", -x * 10);
        anim.SetFloat("y", -y * 10);
    }
    void AddAnimationEvent()
    {
        // Event function names are called by name on this GameObject's components, and each time
        // is in seconds into the clip. The faqiu clip gets FaQiu at 0.6 and ComeInIdle at 1.29.
        // The jumpkill clip gets JumpKill at 0.53 and ComeInIdle at 1.1. Each lift, kill and puqiu
        // clip gets only ComeInIdle.
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent fa = new AnimationEvent();
                fa.functionName = "FaQiu";
                fa.time = 0.6f;
                clips[i].AddEvent(fa);
            }
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 1.29f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent jump = new AnimationEvent();
                jump.functionName = "JumpKill";
                jump.time = 0.53f;
                clips[i].AddEvent(jump);
            }
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 1.1f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("leftlift"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.47f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("rightlift"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.35f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("leftkill"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.57f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("rightkill"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.32f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("leftpuqiu"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.95f;
                clips[i].AddEvent(Idle);
            }
            if (clips[i].name.Equals("rightpuqiu"))
            {
                AnimationEvent Idle = new AnimationEvent();
                Idle.functionName = "ComeInIdle";
                Idle.time = 0.95f;
                clips[i].AddEvent(Idle);
            }

        }
        // Re-initialises the Animator after its clips have received new events.
        anim.Rebind();
    }
    public void FaQiu()
    {
        // The float Range includes both bounds, so the serve energy can equal either configured
        // limit.
        float energy = UnityEngine.Random.Range(DataMgr.GetMe().GetBallConf().AIJiQiuMinEnergy, DataMgr.GetMe().GetBallConf().AIJiQiuMaxEnergy);//随机生成发球能量   
        logMgr.log("电脑发球能量:" + energy);
        // A positive x serves with leftFaQiu. Any other x, including exactly 0, serves with
        // RightFaQiu.
        if (transform.position.x > 0)
        {
            Ball.RivalFaQiu(FaQiuOrientation.leftFaQiu, energy);
        }
        else
        {
            Ball.RivalFaQiu(FaQiuOrientation.RightFaQiu, energy);
        }
        Ball.DisplayNormalTrailer();
        isChangeMoveState = true;
        //摄像机发球镜头
        CameraMgr.Instance.P1vsPCModelCameraFaQiu();
    }

    /// <summary>
    /// 杀球效果
    /// </summary>
    void JumpKill()
    {

        // Restores normal animation speed before the bout-end check, so the speed resets even when
        // the kill is skipped.
        Anim.speed = 1;
        if (Singleton<GameMgr>.instance.IsBoutEnd)
        {
            return;
        }
        //将球设置为移动状态
        Ball.ChangeIsMove(true);
        //设置球的材质
        Ball.SetBalleffect(_killType);
        //设置球的飞行方向
        Ball.RivalJumpKill(_killType);
        //实例化球状的爆炸
        Singleton<GameMgr>.instance.InstantiateObject("Ball/KillBall").transform.position = ball.transform.position;

        UI_Fight.GetMe().IsDisplayEnergyBar(true);
        //电脑1能量减少

        Singleton<GameMgr>.instance.UserEnergy(RoleType.pc1);

    }

    void ComeInIdle()
    {
        // Ignores the animation's return to idle once the bout has ended, so a bout-end or podium
        // state is not overwritten.
        if (Singleton<GameMgr>.instance.IsBoutEnd)
        {
            return;
        }
        _stateMachine.ChangeState(PC1IdleState.Instance);
    }
    /// <summary>
    /// 更新pc1能量条
    /// </summary>
    public void UpdatePC1EnergyBar()
    {
        // Returns early while the bar is marked full. GoPodium clears that flag again.
        if (Singleton<GameMgr>.instance.IsPC1EnergyBarFull)
        {
            return;
        }
        // Adds addEnergyCount and caps the result at 1. For example, 0.9 plus 0.2 gives 1.1, which
        // is stored as 1 and marks the bar full.
        GameMgr.pc1Energy += DataMgr.GetMe().GetBallConf().addEnergyCount;
        if (GameMgr.pc1Energy >= 1)
        {
            GameMgr.pc1Energy = 1;
            //能量条已经充满    
            Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(true, RoleType.pc1);
            // The energy bar UI is updated only in P1vsPC mode; in other modes only the shared
            // value changes.
            if (GameMgr.gameModel == GameModel.P1vsPC)
            {
                //显示已经能量条充满
                UI_Fight.GetMe().DisplayPC1EnergyFull();
                UI_Fight.GetMe().DisplayPC1EnergyBar();

            }
        }
        else
        {
            if (GameMgr.gameModel == GameModel.P1vsPC)
            {
                //显示电脑1能量条
                UI_Fight.GetMe().DisplayPC1EnergyBar();
            }
        }
    }


    void OnDestroy()
    {
        // Removes the same seven handlers added in Start, so the static events stop calling a
        // destroyed object.
        GameMgr.curBoutEnd -= CurBoutEnd;
        GameMgr.idle -= GoIdlePoint;
        GameMgr.rivalRightReadyFaQiu -= RivalRightFaQiu;
        GameMgr.rivalLeftReadyFaQiu -= RivalLeftFaQiu;
        GameMgr.playerLeftReadyFaQiu -= PlayerLeftFaQiu;
        GameMgr.playerRightReadyFaQiu -= PlayerRightFaQiu;
        GameMgr.podium -= GoPodium;
    }
}
