/*
 * Drives the second player character on the court. GameMgr's static round events move it into
 * place and switch its StateMachine between idle, serve-ready, receive-ready, bout-end and podium
 * states. FixedUpdate keeps the aim rig on the ball and runs the current state each physics step.
 * Start must run first: it caches the particle effects, per-renderer materials, ball and Animator,
 * subscribes to the events and adds animation events to the Animator's clips. Those clip events
 * call FaQiu, JumpKill and ComeInIdle by name, so serving, spiking and the return to idle are
 * timed by animation playback.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 2人模式下，CP的编辑控制器
/// </summary>
public class PC2Controller : MonoBehaviour {

    [HideInInspector]
    public bool isJiQiu;//是否在按住鸡球键
    [HideInInspector]
    public bool isChangeMoveState;

    [HideInInspector]
    public bool isChangePuQiuState;

    [HideInInspector]
    public bool isChangeLiftState;

    [HideInInspector]
    public bool isChangeKillState;

    [HideInInspector]
    public bool isChangeJumpKillState;

    [HideInInspector]
    public bool isChangeMoveToJieQiuState = true;

    /// <summary>
    /// Holds the first material of each skinned renderer under _geo. Renderer.materials returns
    /// per-renderer instances, so the Fresnel and isOn writes made through this list affect only
    /// this character.
    /// </summary>
    List<Material> materials = new List<Material>();

    /// <summary>
    /// StartJumpEffect overwrites this starting value and tweens it. Update copies it to the
    /// materials only while isOnJumpEffect is true.
    /// </summary>
    private float FresnelValue = 0.3f;

    [HideInInspector]
    public Vector3 idlePosition;
    [HideInInspector]
    public Transform AimTarget;
    [HideInInspector]
    public Transform MeshRoot;
    private SkinnedMeshRenderer[] meshRenderers;
    private bool isOnJumpEffect;
    [HideInInspector]
    public SkillType _killType;
    private Vector3 defaultAimPos;
    [HideInInspector]
    public bool isDownKeyJiQiu; //是否下击鸡球

    private ParticleSystem jumpKillEff;
    public ParticleSystem JumpKillEff
    {
        get
        {
            return jumpKillEff;
        }
    }

    private ParticleSystem jumpKillEffIdle;
    public ParticleSystem JumpKillEffIdle
    {
        get
        {
            return jumpKillEffIdle;
        }
    }

    private Animator anim;
    public Animator Anim
    {
        get
        {
            return anim;
        }
    }

    private BallController ball;
    public BallController Ball
    {
        get
        {
            return ball;
        }
    }

    /// <summary>
    /// Created on first access, with PC2IdleState.Instance as the starting state. The event
    /// handlers below use _stateMachine directly, so they expect this property to have been read
    /// already, which FixedUpdate does every physics step.
    /// </summary>
    private StateMachine<PC2Controller> _stateMachine;
    public StateMachine<PC2Controller> StateMachine
    {
        get
        {
            if (_stateMachine == null)
            {
                _stateMachine = new StateMachine<PC2Controller>(this, PC2IdleState.Instance, null);
            }
            return _stateMachine;
        }
    }

    void Start()
    {
        // The GameObject's name must exactly match a SkillType member, or Enum.Parse throws and
        // the rest of Start does not run.
        _killType = (SkillType)System.Enum.Parse(typeof(SkillType), transform.name);
        jumpKillEff = transform.Find("JumpKillEff").GetComponent<ParticleSystem>();
        jumpKillEffIdle = transform.Find("JumpKillEffIdle").GetComponent<ParticleSystem>();
        // Only JumpKillEff stays active, but stopped so it can be played later; the idle variant
        // starts hidden.
        jumpKillEffIdle.gameObject.SetActive(false);
        jumpKillEff.gameObject.SetActive(true);
        jumpKillEff.Stop();

        MeshRoot = transform.Find("_geo");
        // Without a _geo child the materials list stays empty, and the jump glow changes nothing.
        if (MeshRoot != null)
        {
            meshRenderers = MeshRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                materials.Add(meshRenderers[i].materials[0]);
            }
        }

        AimTarget = transform.Find("Rig/RigAim/RimTarget");
        defaultAimPos = AimTarget.position;

        ball = GameObject.Find("Ball").GetComponent<BallController>();
        // These are static events, so each subscription here has a matching removal in OnDestroy.
        GameMgr.curBoutEnd += CurBoutEnd;
        GameMgr.idle += GoIdlePoint;
        GameMgr.rivalRightReadyFaQiu += RivalRightFaQiu;
        GameMgr.rivalLeftReadyFaQiu += RivalLeftFaQiu;
        GameMgr.playerLeftReadyFaQiu += PlayerLeftFaQiu;
        GameMgr.playerRightReadyFaQiu += PlayerRightFaQiu;
        GameMgr.podium += GoPodium;
        anim = GetComponent<Animator>();
        // Needs anim, so it must come after the GetComponent<Animator> call.
        AddAnimationEvent();
    }

    private void ChangeFresnelValue(float value)
    {
        foreach (var mat in materials)
        {
            // Every cached material is written through the float property named FresnelValue.
            mat.SetFloat("FresnelValue", value);
        }
    }

    /// <summary>
    /// Writes the isOn shader float: 1 while the jump glow runs and 0 after it ends.
    /// </summary>
    private void ChangeIson(float value)
    {
        foreach (var mat in materials)
        {
            mat.SetFloat("isOn", value);
        }
    }

    void FixedUpdate()
    {
        // The aim rig follows the ball every physics step, then the current state's update runs.
        AimTarget.position = Ball.transform.position;
        StateMachine.SMUpDate();
    }

    private void Update()
    {
        if (isOnJumpEffect)
        {
            ChangeFresnelValue(FresnelValue);
        }
    }

    public void StartJumpEffect()
    {

        // Sets isOn to 1 and tweens FresnelValue from GameMgr.StartFresnelValue to
        // GameMgr.EndFresnelValue over 2 seconds. Update pushes each intermediate value to the
        // materials, and on completion the flag is cleared and isOn returns to 0.
        isOnJumpEffect = true;
        FresnelValue = GameMgr.StartFresnelValue;
        ChangeIson(1);
        DOTween.To(() => FresnelValue, x =>
                       FresnelValue = x, GameMgr.EndFresnelValue, 2f).OnComplete(delegate
                       {
                           isOnJumpEffect = false;
                           ChangeIson(0);
                       });
    }

    public void PlayHitSound(string name)
    {
        // Random.Range with int arguments excludes the upper bound, so index is 0 to 3 and only 0
        // or 1 plays. A call with name A plays A_Hit_0 or A_Hit_1 half of the time and is silent
        // otherwise.
        int index = UnityEngine.Random.Range(0, 4);
        string soundName = name + "_Hit_" + index;
        if (index < 2)
        {
            musicMgr.getMe().PlaySound(soundName, SceneType.fight, 1f);
        }
    }

    /// <summary>
    /// 区分左右场发球
    /// </summary>
    private void PlayerRightFaQiu()
    {

        // When the player serves, this character always goes to receive. Orientation right uses
        // RivalRightFaQiuPoint and PC2IdlePoint, and left uses RivalLeftFaQiuPoint and
        // PC1IdlePoint. Any other orientation leaves the position unchanged but still changes the
        // state.
        if (GameMgr.pc2Orientation == Orientation.right) //左场
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            idlePosition = GameMgr.PC2IdlePoint;
        }
        else if (GameMgr.pc2Orientation == Orientation.left)//右场
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            idlePosition = GameMgr.PC1IdlePoint;
        }
        _stateMachine.ChangeState(PC2ReadyJieQiuState.Instance);

    }


    private void PlayerLeftFaQiu()
    {

        // Same placement and receive state as PlayerRightFaQiu.
        if (GameMgr.pc2Orientation == Orientation.right) //左场
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            idlePosition = GameMgr.PC2IdlePoint;
        }
        else if (GameMgr.pc2Orientation == Orientation.left)//右场
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            idlePosition = GameMgr.PC1IdlePoint;
        }
        _stateMachine.ChangeState(PC2ReadyJieQiuState.Instance);

    }

    private void RivalLeftFaQiu()
    {

        // This character serves only on the left orientation and receives on the right. Any other
        // orientation changes neither position nor state.
        if (GameMgr.pc2Orientation == Orientation.right) //左场
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            idlePosition = GameMgr.PC2IdlePoint;
            _stateMachine.ChangeState(PC2ReadyJieQiuState.Instance);

        }
        else if (GameMgr.pc2Orientation == Orientation.left)//右场
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            idlePosition = GameMgr.PC1IdlePoint;
            _stateMachine.ChangeState(PC2ReadyFaQiuState.Instance);
        }
    }


    private void RivalRightFaQiu()
    {

        // Mirror of RivalLeftFaQiu: serves on the right orientation and receives on the left.
        if (GameMgr.pc2Orientation == Orientation.right) //左场
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            idlePosition = GameMgr.PC2IdlePoint;
            _stateMachine.ChangeState(PC2ReadyFaQiuState.Instance);
        }
        else if (GameMgr.pc2Orientation == Orientation.left)//右场
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            idlePosition = GameMgr.PC1IdlePoint;
            _stateMachine.ChangeState(PC2ReadyJieQiuState.Instance);
        }
    }

    private void GoIdlePoint()
    {
        isDownKeyJiQiu = false;
        // Placed 100 units above RivalIdlePoint rather than on it.
        transform.position = new Vector3(GameMgr.RivalIdlePoint.x, GameMgr.RivalIdlePoint.y + 100f, GameMgr.RivalIdlePoint.z);
        _stateMachine.ChangeState(PC2IdleState.Instance);
    }

    private void GoPodium()
    {
        // Clears the pc2 full-energy flag before entering the podium state, so UpdatePC2EnergyBar
        // can fill it again.
        Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(false, RoleType.pc2);
        _stateMachine.ChangeState(PC2GoPodiumState.Instance);
    }

    private void CurBoutEnd()
    {
        this.StateMachine.ChangeState(PC2BoutEndState.Instance);
    }

    // 播放跑动动画
    public void PlayMove(Vector3 ownerPosition, Vector3 target)
    {
        // Turns the run direction on the ground plane into the Animator's x and y blend values,
        // with |_x| + |_y| = 1 before scaling by -10. For (0.6, 0, 0.8): ratio = 1.333, _x = 1 /
        // 2.333 = 0.429 and _y = 0.571, giving x = -4.29 and y = -5.71. For (-0.6, 0, 0.8) only _x
        // flips, so x = 4.29. When target equals ownerPosition, the normalized vector is zero, no
        // branch matches and both values are 0.
        float _x = 0, _y = 0;
        Vector3 normalDir = (target - ownerPosition).normalized;
        if (normalDir.x == 0 && normalDir.z != 0)
        {
            if (normalDir.z > 0)
            {
                _y = 1;
            }
            else
            {
                _y = -1;
            }
        }
        else if (normalDir.z == 0 && normalDir.x != 0)
        {
            if (normalDir.x > 0)
            {
                _x = 1;
            }
            else
            {
                _x = -1;
            }
        }
        else if (normalDir.x != 0 && normalDir.z != 0)
        {
            float ratio = Mathf.Abs(normalDir.z / normalDir.x);
            _x = 1 / (1 + ratio);
            _y = 1 - _x;
            if (normalDir.x < 0 && normalDir.z > 0)
            {
                _x = -_x;
            }
            else if (normalDir.x < 0 && normalDir.z < 0)
            {
                _x = -_x;
                _y = -_y;
            }
            else if (normalDir.x > 0 && normalDir.z < 0)
            {
                _y = -_y;
            }
        }
        anim.SetFloat("x", -_x * 10);
        anim.SetFloat("y", -_y * 10);
    }

    // 为anim的动画片段增加发球、跳杀和回到待机的动画事件
    private void AddAnimationEvent()
    {
        // Each event sends its functionName as a message to this GameObject when playback passes
        // its time in seconds, so the names must match methods of this class. faqiu serves at 0.6
        // s and goes idle at 1.29 s; jumpkill spikes at 0.61 s and goes idle at 1.1 s. The lift,
        // kill and puqiu clips only go idle. Clips are matched by exact name, and clips with other
        // names get no events.
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "FaQiu";
                shootEvent.time = 0.6f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 1.29f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "JumpKill";
                shootEvent.time = 0.61f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 1.1f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("leftlift"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.47f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("rightlift"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.35f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("leftkill"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.57f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("rightkill"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.32f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("leftpuqiu"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.95f;
                clips[i].AddEvent(shootEvent);
            }
            if (clips[i].name.Equals("rightpuqiu"))
            {
                AnimationEvent shootEvent = new AnimationEvent();
                shootEvent.functionName = "ComeInIdle";
                shootEvent.time = 0.95f;
                clips[i].AddEvent(shootEvent);
            }


        }

        anim.Rebind();
    }


    public void FaQiu()
    {
        // Random.Range with float arguments can return either bound. Standing at positive x serves
        // toward leftFaQiu; x of zero or less serves RightFaQiu.
        float energy = Random.Range(DataMgr.GetMe().GetBallConf().AIJiQiuMinEnergy, DataMgr.GetMe().GetBallConf().AIJiQiuMaxEnergy);
        logMgr.log("电脑发球能量:" + energy);
        if (transform.position.x > 0)
        {
            Ball.RivalFaQiu(FaQiuOrientation.leftFaQiu, energy);
        }
        else
        {
            Ball.RivalFaQiu(FaQiuOrientation.RightFaQiu, energy);
        }
        // After the serve, the normal trail is shown, isChangeMoveState is raised and the camera
        // switches to its serve view.
        Ball.DisplayNormalTrailer();
        isChangeMoveState = true;
        CameraMgr.Instance.P1vsPCModelCameraFaQiu();
    }

    private void JumpKill()
    {
        // Speed is reset before the bout-end check, so it is restored even when the spike is
        // skipped.
        Anim.speed = 1;
        if (Singleton<GameMgr>.instance.IsBoutEnd)
        {
            return;
        }
        Ball.ChangeIsMove(true);

        // _killType comes from the GameObject name parsed in Start, and both the ball effect and
        // the spike use it.
        Ball.SetBalleffect(_killType);
        Ball.RivalJumpKill(_killType);
        Singleton<GameMgr>.instance.InstantiateObject("Ball/KillBall").transform.position = Ball.transform.position;
        UI_Fight.GetMe().IsDisplayEnergyBar(true);
        Singleton<GameMgr>.instance.UserEnergy(RoleType.pc2);

    }


    private void ComeInIdle()
    {
        // Skipped after the bout ends, so an idle cue from a clip still playing cannot replace
        // PC2BoutEndState.
        if (Singleton<GameMgr>.instance.IsBoutEnd)
        {
            return;
        }
        _stateMachine.ChangeState(PC2IdleState.Instance);

    }



    public void UpdatePC2EnergyBar()
    {
        // Adds addEnergyCount to the shared static pc2Energy and caps it at 1. For example, 0.9
        // plus an increment of 0.2 gives 1.1, which is clamped to 1 and flagged full. Later calls
        // return here until the flag is cleared, as GoPodium does.
        if (Singleton<GameMgr>.instance.IsPC2EnergyBarFull)
        {
            return;
        }

        GameMgr.pc2Energy += DataMgr.GetMe().GetBallConf().addEnergyCount;
        if (GameMgr.pc2Energy >= 1)
        {
            GameMgr.pc2Energy = 1;
            Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(true, RoleType.pc2);
        }
    }




    void OnDestroy()
    {

        // Removes every static subscription added in Start, so GameMgr stops invoking handlers on
        // the destroyed component.
        GameMgr.curBoutEnd -= CurBoutEnd;
        GameMgr.idle -= GoIdlePoint;
        GameMgr.rivalRightReadyFaQiu -= RivalRightFaQiu;
        GameMgr.rivalLeftReadyFaQiu -= RivalLeftFaQiu;
        GameMgr.playerLeftReadyFaQiu -= PlayerLeftFaQiu;
        GameMgr.playerRightReadyFaQiu -= PlayerRightFaQiu;
        GameMgr.podium -= GoPodium;
    }
}
