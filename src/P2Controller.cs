/*
 * Drives the second player's character in a rally game, turning GameMgr broadcasts, ShouBingSDK
 * input callbacks and ball position into StateMachine transitions and calls on BallController.
 * Start caches child objects, material instances and the ball, subscribes to GameMgr's static
 * events (OnDestroy removes each one), and registers animation events that later call FaQiu,
 * JumpKill and ComeInIdle by name. Input goes through ShouShiAction, which either arms isCanFaQiu
 * or calls JiQiu to choose a hitting state. Each FixedUpdate keeps the aim rig on the ball, ticks
 * the state machine and the input cooldown, and shows the hit hint. Most branches mirror their
 * directions between GameModel.P1vsP2 and GameModel.P1orP2vsPC.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class P2Controller : MonoBehaviour
{
    [HideInInspector]
    public bool isReadyFaQiuState;

    [HideInInspector]
    public bool isDisplayHint;

    [HideInInspector]
    public bool isChangeMoveState;

    /// <summary>
    /// Gates the PuQiu branches in JiQiu; when false, a low ball always leads to P2LiftState.
    /// </summary>
    [HideInInspector]
    public bool isChangeMoveToJieQiuState = true;

    /// <summary>
    /// Set by ShouShiAction only while isReadyFaQiuState is true; the code that reads and clears it
    /// is in the states.
    /// </summary>
    [HideInInspector]
    public bool isCanFaQiu;

    [HideInInspector]
    public bool isYou;

    /// <summary>
    /// Energy reported with the last accepted input; FaQiu hands it to the ball.
    /// </summary>
    [HideInInspector]
    public float swingEnergy;

    /// <summary>
    /// Set only by the PC-mode FaQiu handlers; in that mode FixedUpdate compares the sign of its x
    /// with the ball's placement to decide if this side should react.
    /// </summary>
    [HideInInspector]
    public Vector3 idlePosition;

    /// <summary>
    /// True from an accepted input until the gamepadHuiDongTime cooldown ends; while true
    /// ShouShiAction ignores further input.
    /// </summary>
    private bool isHuiDong;

    private float huiDongCDTime;

    [HideInInspector]
    public Transform AimTarget;

    [HideInInspector]
    public Transform MeshRoot;
    private SkinnedMeshRenderer[] meshRenderers;
    /// <summary>
    /// First material of each skinned renderer under "_geo"; Renderer.materials returns
    /// per-renderer instances, so the Fresnel changes affect only this character.
    /// </summary>
    private List<Material> materials = new List<Material>();

    /// <summary>
    /// While true, Update copies the tweened FresnelValue to the materials each frame.
    /// </summary>
    private bool isOnJumpEffect;

    [HideInInspector]
    public SkillType _killType;

    private float FresnelValue = 0.3f;
    private Vector3 defaultAimPos;
    private ParticleSystem jumpKillEff;
    private ParticleSystem jumpKillEffIdle;
    public ParticleSystem JumpKillEff { get { return jumpKillEff; } }
    public ParticleSystem JumpKillEffIdle { get { return jumpKillEffIdle; } }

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
    /// Created on first use of StateMachine, starting in P2IdleState; the GameMgr handlers use this
    /// field directly.
    /// </summary>
    private StateMachine<P2Controller> _stateMachine;

    public StateMachine<P2Controller> StateMachine
    {
        get
        {
            if (_stateMachine == null)
            {
                _stateMachine = new StateMachine<P2Controller>(this, P2IdleState.Instance);
            }
            return _stateMachine;
        }
    }

    /// <summary>
    /// Enum.Parse throws unless the GameObject name matches a SkillType member, and the Find calls
    /// below assume those child paths exist. The Animator must be fetched before AddAnimationEvent,
    /// which reads its controller.
    /// </summary>
    private void Start()
    {
        _killType = (SkillType)Enum.Parse(typeof(SkillType), this.transform.name);
        this.jumpKillEff = this.transform.Find("JumpKillEff").GetComponent<ParticleSystem>();
        this.jumpKillEffIdle = this.transform.Find("JumpKillEffIdle").GetComponent<ParticleSystem>();
        this.jumpKillEffIdle.gameObject.SetActive(false);
        this.jumpKillEff.gameObject.SetActive(true);
        // The effect object stays active but stopped, so states can Play it later without
        // re-enabling it.
        this.jumpKillEff.Stop();
        this.MeshRoot = this.transform.Find("_geo");
     
        if (this.MeshRoot != null)
        {
            meshRenderers = this.MeshRoot.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                materials.Add(meshRenderers[i].materials[0]);
            }
        }
        this.AimTarget = transform.Find("Rig/RigAim/RimTarget");
        this.defaultAimPos = AimTarget.position;
        this.ball = GameObject.Find("Ball").GetComponent<BallController>();

        // Each subscription here has a matching removal in OnDestroy; keep the two lists in step,
        // or destroyed instances keep receiving broadcasts.
        GameMgr.curBoutEnd += CurBoutEnd;
        GameMgr.idle += GoIdlePoint;

        GameMgr.rivalRightReadyFaQiu += RivalRightFaQiu;

        GameMgr.rivalLeftReadyFaQiu += RivalLeftFaQiu;

        GameMgr.playerLeftReadyFaQiu += PlayerLeftFaQiu;

        GameMgr.playerRightReadyFaQiu += PlayerRightFaQiu;

        GameMgr.podium += GoPodium;

        anim = this.GetComponent<Animator>();
        AddAnimationEvent();


        ShouBingSDK.hongsezhuce(ShouShiAction, true);


    }

    private void ChangeFresnelValue(float value)
    {
        foreach (var item in materials)
        {
            item.SetFloat("FresnelValue", value);
        }
    }

    private void ChangeIson(float value)
    {
        foreach (var item in materials)
        {
            item.SetFloat("isOn", value);
        }
    }


    /// <summary>
    /// Input callback registered with ShouBingSDK. One input is accepted per cooldown window: in
    /// the ready state it only arms isCanFaQiu, otherwise it calls JiQiu, but only while the ball
    /// is moving.
    /// </summary>
    private void ShouShiAction(HuiDong huidong)
    {
        if (isHuiDong == true)
        {
            return;
        }

        this.isHuiDong = true;
        this.isYou = huidong.isyou;
        this.swingEnergy = huidong.nengliang;
        if (isReadyFaQiuState)
        {
            this.isCanFaQiu = true;
        }
        else
        {
             if (this.ball.IsMove)
            {
                this.JiQiu();
            }
        }


    }

    /// <summary>
    /// Runs the state machine and cooldown every step, then exits early before drawing the hint
    /// when the ball placement is beyond ±4.1 on x, the ball is still, or it is above 2 on y.
    /// </summary>
    private void FixedUpdate()
    {
        this.AimTarget.position = Ball.transform.position;
        StateMachine.SMUpDate();
        if (this.isHuiDong)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown counts
            // physics time.
            this.StartHuiDongCD();
        }
        
        if(this.ball.Placement.x > 4.1 || this.ball.Placement.x < -4.1)
        {
            return;
        }
        // Signed depth from this character to the ball; negative when the ball is at lower z.
        float distance = Ball.transform.position.z - this.transform.position.z;
        float yOffsetValue = Ball.transform.position.y - this.transform.position.y;
        if (!this.ball.IsMove || this.ball.transform.position.y > 2f)
        {
            return;
        }
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            // Hides the hint when the rival side serves, or when the ball is more than
            // jiQiuDistance + 0.5 behind; with jiQiuDistance 2, a distance under -2.5 returns.
            if (ball.CurServer == CurServerType.rival || distance < (-DataMgr.GetMe().GetBallConf().jiQiuDistance - .5f))
            {
                return;
            }
            if (ball.transform.position.z > 0.1f)
            {

                UI_Fight.GetMe().DisplayJiQiuHint(RoleType.p2);
                // Circle size is the ball's height above the character as a fraction of
                // jiQiuDistance: a 1.0 offset with jiQiuDistance 2 gives 0.5.
                UI_Fight.GetMe().updateCircleSize(yOffsetValue / DataMgr.GetMe().GetBallConf().jiQiuDistance);
            }
           
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            // Continues only when the ball's placement x is on the same side of zero as
            // idlePosition.x, with zero counted on the left, and the player side is not serving.
            if (ball.CurServer == CurServerType.player || !((idlePosition.x > 0 && Ball.Placement.x > 0) || (idlePosition.x <= 0 && Ball.Placement.x <= 0)))
            {
                return;
            }
            if (ball.transform.position.z < -0.1f)
            {

                UI_Fight.GetMe().DisplayJiQiuHint(RoleType.p2);
                UI_Fight.GetMe().updateCircleSize(yOffsetValue / DataMgr.GetMe().GetBallConf().jiQiuDistance);
            }
        }

    }

    /// <summary>
    /// Adds the frame time and, once gamepadHuiDongTime is reached, resets the counter and accepts
    /// input again.
    /// </summary>
    private void StartHuiDongCD()
    {
        huiDongCDTime += Time.deltaTime;
        if(huiDongCDTime >= DataMgr.GetMe().GetBallConf().gamepadHuiDongTime)
        {
            huiDongCDTime = 0;
            this.isHuiDong = false;
        }
    }

    /// <summary>
    /// Starts the jump spike glow: isOn is set to 1 and FresnelValue is tweened over 2 seconds,
    /// while Update pushes the current value to the materials every frame until the tween ends and
    /// isOn goes back to 0.
    /// </summary>
    public void StartJumpEffect()
    {
        isOnJumpEffect = true;
        FresnelValue = GameMgr.StartFresnelValue;
        ChangeIson(1);
        DOTween.To(() => { return FresnelValue; }, x => FresnelValue = x, GameMgr.EndFresnelValue, 2f).OnComplete(() =>
        {
            isOnJumpEffect = false;
            ChangeIson(0);
        });
    }

    /// <summary>
    /// Random.Range with ints excludes 4, so index is 0 to 3 and only 0 or 1 plays; about half of
    /// the calls play "&lt;name&gt;_Hit_0" or "&lt;name&gt;_Hit_1".
    /// </summary>
    public void PlayHitSound(string name)
    {
        int index = UnityEngine.Random.Range(0, 4);
        string soundName = name + "_Hit_" + index;
        if (index < 2)
        {
            musicMgr.getMe().PlaySound(soundName, SceneType.fight, 1f);
        }
    }

    private void Update()
    {
        if (isOnJumpEffect == true)
        {
            ChangeFresnelValue(FresnelValue);
        }

    }

    /// <summary>
    /// P1vsP2 puts P2 at a rival serve point, ready to receive. In PC mode p2Orientation picks the
    /// point and idlePosition, and only the right orientation leads to P2ReadyFaQiuState here.
    /// </summary>
    private void PlayerRightFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            this._stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p2Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P2ReadyFaQiuState.Instance);
            }
            else if (GameMgr.p2Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
        }
    }

    /// <summary>
    /// Mirror of PlayerRightFaQiu: in PC mode only the left orientation leads to P2ReadyFaQiuState.
    /// </summary>
    private void PlayerLeftFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            this._stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p2Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p2Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P2ReadyFaQiuState.Instance);
            }
        }


    }

    /// <summary>
    /// P1vsP2 puts P2 at the left rival point in P2ReadyFaQiuState; PC mode always ends in
    /// P2ReadyJieQiuState, at the point chosen by p2Orientation.
    /// </summary>
    private void RivalLeftFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.RivalLeftFaQiuPoint;
            this._stateMachine.ChangeState(P2ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p2Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p2Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
        }
    }

    /// <summary>
    /// Same as RivalLeftFaQiu but using the right rival point in P1vsP2.
    /// </summary>
    private void RivalRightFaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            transform.position = GameMgr.RivalRightFaQiuPoint;
            this._stateMachine.ChangeState(P2ReadyFaQiuState.Instance);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (GameMgr.p2Orientation == Orientation.right)
            {
                transform.position = GameMgr.PlayerRightFaQiuPoint;
                idlePosition = GameMgr.P2IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
            else if (GameMgr.p2Orientation == Orientation.left)
            {
                transform.position = GameMgr.PlayerLeftFaQiuPoint;
                idlePosition = GameMgr.P1IdlePoint;
                _stateMachine.ChangeState(P2ReadyJieQiuState.Instance);
            }
        }
    }

    /// <summary>
    /// Places the character 100 units above RivalIdlePoint on y, keeping its x and z, and returns
    /// it to P2IdleState.
    /// </summary>
    private void GoIdlePoint()
    {
        transform.position = new Vector3(GameMgr.RivalIdlePoint.x, GameMgr.RivalIdlePoint.y + 100, GameMgr.RivalIdlePoint.z);
        this._stateMachine.ChangeState(P2IdleState.Instance);
    }

    private void GoPodium()
    {
        // Clears P2's full-energy flag before moving to the podium state.
        Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(false, RoleType.p2);
        this._stateMachine.ChangeState(P2GoPodiumState.Instance);
    }

    private void CurBoutEnd()
    {
        this.StateMachine.ChangeState(P2BoutEndState.Instance);
    }

    /// <summary>
    /// Converts the move direction into Animator blend values "x" and "y" whose magnitudes sum to
    /// 1, times 10. Direction (0.6, 0, 0.8) gives ratio 1.333, xValue 1/2.333 = 0.43 and yValue
    /// 0.57, sent as 4.3 and 5.7.
    /// </summary>
    public void PlayMove(Vector3 ownerPosition, Vector3 target)
    {

        float xValue = 0;
        float yValue = 0;
        Vector3 direction = (target - ownerPosition).normalized;

        // Pure axis moves skip the ratio, avoiding a divide by zero on x.
        if (direction.x == 0 && direction.z != 0)
        {
            if (direction.z > 0)
            {
                yValue = 1;
            }
            else
            {
                yValue = -1;
            }
        }
        else if (direction.z == 0 && direction.x != 0)
        {
            if (direction.x > 0)
            {
                xValue = 1;
            }
            else
            {
                xValue = -1;
            }
        }
        else if (direction.x != 0 && direction.z != 0)
        {
            // Signs are applied after the split, so every quadrant keeps |xValue| + |yValue| = 1;
            // a zero or purely vertical direction leaves both at 0.
            float ratio = Mathf.Abs(direction.z / direction.x);
            xValue = 1 / (1 + ratio);
            yValue = 1 - xValue;
            if (direction.x < 0 && direction.z > 0)
            {
                xValue = -xValue;
            }
            else if (direction.x < 0 && direction.z < 0)
            {
                xValue = -xValue;
                yValue = -yValue;
            }
            else if (direction.x > 0 && direction.z < 0)
            {
                yValue = -yValue;
            }

        }

        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            // In P1vsP2 both values are negated, which mirrors the blend for that side of the
            // court.
            anim.SetFloat("x", -xValue * 10);
            anim.SetFloat("y", -yValue * 10);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            anim.SetFloat("x", xValue * 10);
            anim.SetFloat("y", yValue * 10);
        }


    }

    /// <summary>
    /// Adds events to matching clips at runtime; each functionName must match a method on this
    /// component, which Unity calls by name when the clip reaches that time. Rebind refreshes the
    /// Animator after the clips change.
    /// </summary>
    private void AddAnimationEvent()
    {
        AnimationClip[] clips = this.anim.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            // The faqiu clip gets two events: FaQiu at 0.6s, then ComeInIdle at 1.29s.
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent faqiuEvent = new AnimationEvent();
                faqiuEvent.functionName = "FaQiu";
                faqiuEvent.time = 0.6f;
                clips[i].AddEvent(faqiuEvent);
            }
            if (clips[i].name.Equals("faqiu"))
            {
                AnimationEvent faqiuEvent = new AnimationEvent();
                faqiuEvent.functionName = "ComeInIdle";
                faqiuEvent.time = 1.29f;
                clips[i].AddEvent(faqiuEvent);
            }
            // The jumpkill clip hits at 0.61s and returns to idle at 1.1s; the remaining clips
            // only get a ComeInIdle event.
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent jumpKillEvent = new AnimationEvent();
                jumpKillEvent.functionName = "JumpKill";
                jumpKillEvent.time = 0.61f;

                clips[i].AddEvent(jumpKillEvent);
            }
            if (clips[i].name.Equals("jumpkill"))
            {
                AnimationEvent jumpKillEvent = new AnimationEvent();
                jumpKillEvent.functionName = "ComeInIdle";
                jumpKillEvent.time = 1.1f;

                clips[i].AddEvent(jumpKillEvent);
            }
            if (clips[i].name.Equals("leftlift"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.47f;

                clips[i].AddEvent(comeInIdleEvent);
            }
            if (clips[i].name.Equals("rightlift"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.35f;

                clips[i].AddEvent(comeInIdleEvent);
            }
            if (clips[i].name.Equals("leftkill"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.57f;

                clips[i].AddEvent(comeInIdleEvent);
            }
            if (clips[i].name.Equals("rightkill"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.32f;

                clips[i].AddEvent(comeInIdleEvent);
            }
            if (clips[i].name.Equals("leftpuqiu"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.95f;

                clips[i].AddEvent(comeInIdleEvent);
            }
            if (clips[i].name.Equals("rightpuqiu"))
            {
                AnimationEvent comeInIdleEvent = new AnimationEvent();
                comeInIdleEvent.functionName = "ComeInIdle";
                comeInIdleEvent.time = 0.95f;

                clips[i].AddEvent(comeInIdleEvent);
            }

        }
        this.anim.Rebind();
    }

   

    /// <summary>
    /// Called by the faqiu animation event. The side comes from the sign of this character's x, and
    /// the orientation mapping is swapped between the two game modes.
    /// </summary>
    public void FaQiu()
    {
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {
            if (transform.position.x > 0)
                Ball.RivalFaQiu(FaQiuOrientation.leftFaQiu, swingEnergy);
            else
                Ball.RivalFaQiu(FaQiuOrientation.RightFaQiu, swingEnergy);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            if (transform.position.x > 0)
                Ball.PlayerFaQiu(FaQiuOrientation.RightFaQiu, swingEnergy);
            else
                Ball.PlayerFaQiu(FaQiuOrientation.leftFaQiu, swingEnergy);
        }
        Ball.DisplayNormalTrailer();
        // Marks the serve as done so other code can change movement state.
        this.isChangeMoveState = true;
        CameraMgr.Instance.P1vsPCModelCameraFaQiu();
    }

    /// <summary>
    /// Called by the jumpkill animation event. Animator speed is set to 1 before the bout-end
    /// check, so it is restored even when the hit is skipped.
    /// </summary>
    private void JumpKill()
    {
        logMgr.log("rivalJumpKill");
        this.Anim.speed = 1;
        if (Singleton<GameMgr>.instance.IsBoutEnd == true)
        {
            return;
        }
        // Restarts the ball with the skill effect from this character's SkillType, then calls the
        // rival or player variant according to game mode.
        Ball.ChangeIsMove(true);
        Ball.SetBalleffect(_killType);
        if (GameMgr.gameModel == GameModel.P1vsP2)
        {

            Ball.RivalJumpKill(_killType);
        }
        else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            Ball.PlayerJumpKill(_killType);
        }
       GameObject ballEffect = Singleton<GameMgr>.instance.InstantiateObject("Ball/KillBall");
       ballEffect.transform.position = Ball.transform.position;
        
        UI_Fight.GetMe().IsDisplayEnergyBar(true);
        UI_Fight.GetMe().JieQiuHintIsFollow(true);
        // Spends P2's energy after the jump hit.
        Singleton<GameMgr>.instance.UserEnergy(RoleType.p2);
    }

    /// <summary>
    /// Animation event that ends an action; skipped when the bout has ended so that P2BoutEndState
    /// is not replaced by idle.
    /// </summary>
    private void ComeInIdle()
    {
        if (Singleton<GameMgr>.instance.IsBoutEnd == true)
        {
            return;
        }
        this._stateMachine.ChangeState(P2IdleState.Instance);
    }

    /// <summary>
    /// Adds addEnergyCount up to a cap of 1. If addEnergyCount were 0.2, energy 0.9 would become
    /// 1.1, be clamped to 1, and set the full flag; once full, later calls return at once until the
    /// flag is cleared.
    /// </summary>
    public void UpdateP2EnergyBar()
    {
        if (Singleton<GameMgr>.instance.IsP2EnergyBarFull == true)//if this turn energy bar is full ,return
        {
            return;
        }
        GameMgr.p2Energy += DataMgr.GetMe().GetBallConf().addEnergyCount;
        if (GameMgr.p2Energy >= 1)
        {
            GameMgr.p2Energy = 1;
            Singleton<GameMgr>.instance.UpdateIsEnergyBarFull(true, RoleType.p2);
            UI_Fight.GetMe().DisplayP2EnergyFull();
            UI_Fight.GetMe().DisplayP2EnergyBar();
        }
        else
        {
            UI_Fight.GetMe().DisplayP2EnergyBar();
        }


    }


    private void OnDestroy()
    {

        GameMgr.curBoutEnd -= CurBoutEnd;
        GameMgr.idle -= GoIdlePoint;

        GameMgr.rivalRightReadyFaQiu -= RivalRightFaQiu;

        GameMgr.rivalLeftReadyFaQiu -= RivalLeftFaQiu;

        GameMgr.playerLeftReadyFaQiu -= PlayerLeftFaQiu;

        GameMgr.playerRightReadyFaQiu -= PlayerRightFaQiu;

        GameMgr.podium -= GoPodium;

        ShouBingSDK.hongsezhuce(ShouShiAction, false);
    }


    /// <summary>
    /// Chooses the hitting state. Balls farther than jiQiuDistance in z lead to P2KillState.
    /// Otherwise the call returns when this side's own serve is in play; a ball at y 1 or higher
    /// leads to P2JumpKillState if it is laterally close and energy is full, else P2KillState.
    /// </summary>
    public void JiQiu()
    {
        if (Mathf.Abs(Ball.transform.position.z - transform.position.z) > DataMgr.GetMe().GetBallConf().jiQiuDistance)
        {
            this.StateMachine.ChangeState(P2KillState.Instance);
        }

        else
        {
            if (GameMgr.gameModel == GameModel.P1vsP2)
            {
                if (Ball.CurServer == CurServerType.rival)
                {
                    return;
                }
            }
            else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
            {
                if (Ball.CurServer == CurServerType.player)
                {
                    return;
                }
            }

            // Lateral offset of the ball; positive when it is at larger x than this character.
            float xValue = Ball.transform.position.x - transform.position.x;
            if (Ball.transform.position.y >= 1)
            {
                if (Mathf.Abs(xValue) <= DataMgr.GetMe().GetBallConf().jiQiuDistance && Singleton<GameMgr>.instance.IsP2EnergyBarFull == true)
                {
                    //状态机切换到扣球状态
                    this.StateMachine.ChangeState(P2JumpKillState.Instance);
                }
                else
                {
                    this.StateMachine.ChangeState(P2KillState.Instance);
                }

            }
            else if (Ball.transform.position.y < 1)
            {
                // With jiQiuDistance 1 and puQiuDistance 0.5, a PuQiu needs |xValue| between 1 and
                // 1.5: negative offsets with isYou true give PuQiuLeft in PC mode. P1vsP2 swaps
                // which isYou value pairs with which side, so a negative offset with isYou false
                // gives PuQiuRight.
                if (GameMgr.gameModel == GameModel.P1orP2vsPC)
                {
                    if (isChangeMoveToJieQiuState == true && this.isYou == true)
                    {

                        if (xValue <= -DataMgr.GetMe().GetBallConf().jiQiuDistance && xValue >= -(DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance))
                        {
                            this.StateMachine.ChangeState(P2PuQiuLeftState.Instance);
                            return;
                        }
                    }
                    else if (isChangeMoveToJieQiuState == true && this.isYou == false)
                    {

                        if (xValue >= DataMgr.GetMe().GetBallConf().jiQiuDistance && xValue <= (DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance))
                        {
                            this.StateMachine.ChangeState(P2PuQiuRightState.Instance);
                            return;
                        }
                    }
                }
                else if (GameMgr.gameModel == GameModel.P1vsP2)
                {
                    if (isChangeMoveToJieQiuState == true && this.isYou == false)
                    {

                        if (xValue <= -DataMgr.GetMe().GetBallConf().jiQiuDistance && xValue >= -(DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance))
                        {
                            this.StateMachine.ChangeState(P2PuQiuRightState.Instance);
                            return;
                        }
                    }
                    else if (isChangeMoveToJieQiuState == true && this.isYou == true)
                    {

                        if (xValue >= DataMgr.GetMe().GetBallConf().jiQiuDistance && xValue <= (DataMgr.GetMe().GetBallConf().jiQiuDistance + DataMgr.GetMe().GetBallConf().puQiuDistance))
                        {
                            this.StateMachine.ChangeState(P2PuQiuLeftState.Instance);
                            return;
                        }
                    }
                }
                // Reached by any low ball that did not match a PuQiu range, including when
                // isChangeMoveToJieQiuState is false.
                this.StateMachine.ChangeState(P2LiftState.Instance);
            }

        }
    }


}
