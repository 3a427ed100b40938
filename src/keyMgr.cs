/*
 * Turns controller and keyboard input into menu key presses sent to uiMgr.OnKeyUp. Callers pass
 * raw button codes to ClickKeycode and stick coordinates to ClickRockingBar, which pick a left
 * (device 2) or right (device 1) static event and invoke it; ChangeGameMode decides which sides
 * have handlers subscribed, so a side with no handlers is ignored. Stick directions are rate
 * limited by per-side flags that FixedUpdate clears after moveCDTime. When the gamepad type is not
 * Kinect, Update also polls the keyboard. The instance persists across scenes, and its handlers
 * stay subscribed to the static events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// singleton 模式单例脚本
/// </summary>
class keyMgr : Singleton<keyMgr>
{
    /// <summary>
    /// Seconds before a stick direction that just fired can fire again; FixedUpdate adds time to
    /// leftTime or rightTime until it reaches this value.
    /// </summary>
    readonly float moveCDTime = 0.3f; //移动的CD时间 0.3s
    //网络手柄动作
    public GamepadType gamepadType;
    GameModel gameMode;
    /// <summary>
    /// 网络手柄事件 左手
    /// </summary>
    public static KeycodeAction leftGamepadUpKeyDownAction;
    /// <summary>
    /// The left events are invoked by ClickKeycode or ClickRockingBar for device 2. The A, B and
    /// four direction events have handlers only while RegisterLeftGamepadDelegate is in effect.
    /// </summary>
    public static KeycodeAction leftGamepadDownKeyDownAction;
    public static KeycodeAction leftGamepadLeftKeyDownAction;
    public static KeycodeAction leftGamepadRightKeyDownAction;
    public static KeycodeAction leftGamepadAKeyDownAction;
    public static KeycodeAction leftGamepadBKeyDownAction;
    public static KeycodeAction leftGamepadL2KeyDownAction;
    public static KeycodeAction leftGamepadL2KeyUpAction;
    /// <summary>
    /// 网络手柄事件 右手
    /// </summary>
    public static KeycodeAction rightGamepadUpAction;
    /// <summary>
    /// The right events are invoked for device 1 and have handlers only while
    /// RegisterRightGamepadDelegate is in effect.
    /// </summary>
    public static KeycodeAction rightGamepadDownAction;
    public static KeycodeAction rightGamepadLeftAction;
    public static KeycodeAction rightGamepadRightAction;
    public static KeycodeAction rightGamepadAKeyDownAction;
    public static KeycodeAction rightGamepadBKeyDownAction;
    public static KeycodeAction rightGamepadR2KeyDownAction;
    public static KeycodeAction rightGamepadR2KeyUpAction;

    /// <summary>
    /// Invoked by UpdateGamepadMode when the controller reports module 0.
    /// </summary>
    public static KeycodeAction kinectMode;
    /// <summary>
    /// Invoked for module 2; RegisterNormalMode subscribes NormalMode to it.
    /// </summary>
    public static KeycodeAction normalMode;           //如果手柄不支持网络无线手柄 显示提示框

    /// <summary>
    /// Does nothing when gamepadType is PC. normal removes both sides' handlers, P1vsPC removes
    /// only the right side and leaves the left as it was, and the two-side modes subscribe both;
    /// any other mode only updates gameMode. Example: P1vsP2 followed by P1vsPC leaves only left
    /// presses reaching uiMgr.
    /// </summary>
    public void ChangeGameMode(GameModel mode)      //按键调用方法
    {
        if (gamepadType == GamepadType.PC)
        {
            return;
        }
        gameMode = mode;
        switch (gameMode)
        {
            case GameModel.normal:
                DeleteLeftGamepadDelegate();
                DeleteRightGamepadDelegate();
                break;
            case GameModel.P1vsPC:
                DeleteRightGamepadDelegate();
                break;
            case GameModel.P1vsP2:
            case GameModel.P1orP2vsPC:
                RegisterLeftGamepadDelegate();
                RegisterRightGamepadDelegate();
                break;
        }
    }
    protected override void Awake()
    {
        base.Awake();
        // Keeps the object, and with it the handlers subscribed to the static events, alive across
        // scene loads.
        DontDestroyOnLoad(this);
    }
    #region 左手
    bool isRegisterLeftGamepadDelegate = false;
    void RegisterLeftGamepadDelegate()
    {
        // A second += would add the same handler again, so one press would reach uiMgr twice.
        if (isRegisterLeftGamepadDelegate)  //防止多次注册
        {
            return;
        }
        logMgr.log("注册左");
        isRegisterLeftGamepadDelegate = true;                                    //是否已经注册委托事件
        keyMgr.leftGamepadAKeyDownAction += LeftGamepadAKeyDown;
        keyMgr.leftGamepadBKeyDownAction += LeftGamepadBKeyDown;
        keyMgr.leftGamepadUpKeyDownAction += LeftGamepadUpMove;
        keyMgr.leftGamepadDownKeyDownAction += LeftGamepadDownMove;
        keyMgr.leftGamepadLeftKeyDownAction += LeftGamepadLeftMove;
        keyMgr.leftGamepadRightKeyDownAction += LeftGamepadRightMove;
    }
    void DeleteLeftGamepadDelegate()
    {
        // The flag keeps register and delete calls paired, so a delete never runs without a
        // matching register.
        if (!isRegisterLeftGamepadDelegate)
        {
            return;
        }
        logMgr.log("删除左");

        isRegisterLeftGamepadDelegate = false;
        keyMgr.leftGamepadAKeyDownAction -= LeftGamepadAKeyDown;
        keyMgr.leftGamepadBKeyDownAction -= LeftGamepadBKeyDown;
        keyMgr.leftGamepadUpKeyDownAction -= LeftGamepadUpMove;
        keyMgr.leftGamepadDownKeyDownAction -= LeftGamepadDownMove;
        keyMgr.leftGamepadLeftKeyDownAction -= LeftGamepadLeftMove;
        keyMgr.leftGamepadRightKeyDownAction -= LeftGamepadRightMove;
    }
    /// <summary>
    /// 网络手柄左边 A 广播  左右两边的按键不同处理
    /// </summary>
    public void LeftGamepadAKeyDown()
    {
        // Both sides map A to Return, B to Escape and the stick directions to arrow keys, so
        // either player drives the same menu.
        uiMgr.getMe().OnKeyUp(KeyCode.Return);
    }
    /// <summary>
    /// B 广播
    /// </summary>
    public void LeftGamepadBKeyDown() {
        uiMgr.getMe().OnKeyUp(KeyCode.Escape);
    }

    void LeftGamepadLeftMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.LeftArrow);
    }
    void LeftGamepadRightMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.RightArrow);
    }
    void LeftGamepadUpMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.UpArrow);
    }
    void LeftGamepadDownMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.DownArrow);
    }
    #endregion

    #region 右手
    bool isRegisterRightGamepadDelegate = false;
    void RegisterRightGamepadDelegate()
    {
        if (isRegisterRightGamepadDelegate)  //防止多次注册
        {
            return;
        }
        logMgr.log("注册右");

        isRegisterRightGamepadDelegate = true;                                    //是否已经注册委托事件 右手
        keyMgr.rightGamepadAKeyDownAction += RightGamepadAKeyDown;
        keyMgr.rightGamepadBKeyDownAction += RightGamepadBKeyDown;
        keyMgr.rightGamepadUpAction += RightGamepadUpMove;
        keyMgr.rightGamepadDownAction += RightGamepadDownMove;
        keyMgr.rightGamepadLeftAction += RightGamepadLeftMove;
        keyMgr.rightGamepadRightAction += RightGamepadRightMove;
    }
    void DeleteRightGamepadDelegate()
    {
        if (!isRegisterRightGamepadDelegate)
        {
            return;
        }
        logMgr.log("删除右");
        isRegisterRightGamepadDelegate = false;
        keyMgr.rightGamepadAKeyDownAction -= RightGamepadAKeyDown;
        keyMgr.rightGamepadBKeyDownAction -= RightGamepadBKeyDown;
        keyMgr.rightGamepadUpAction -= RightGamepadUpMove;
        keyMgr.rightGamepadDownAction -= RightGamepadDownMove;
        keyMgr.rightGamepadLeftAction -= RightGamepadLeftMove;
        keyMgr.rightGamepadRightAction -= RightGamepadRightMove;
    }
    /// <summary>
    /// 网络手柄右边 A 广播  左右两边的按键不同处理
    /// </summary>
    public void RightGamepadAKeyDown()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.Return);
    }
    /// <summary>
    /// B 广播
    /// </summary>
    public void RightGamepadBKeyDown()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.Escape);
    }

    void RightGamepadLeftMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.LeftArrow);
    }
    void RightGamepadRightMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.RightArrow);
    }
    void RightGamepadUpMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.UpArrow);
    }
    void RightGamepadDownMove()
    {
        uiMgr.getMe().OnKeyUp(KeyCode.DownArrow);
    }
    #endregion
    /// <summary>
    /// 按键 键盘响应代码
    /// </summary>
    /// <param name="deviceId">module值， 1或者2 1就是右手 2为左手</param>
    /// <param name="keycode"></param>
    /// <param name="status"></param>
    public void ClickKeycode(int deviceId, int keycode, bool status)
    {
        // The PC type ignores controller buttons entirely.
        if (gamepadType == GamepadType.PC)
        {
            return;
        }
        // The branches are checked in order and at most one fires per call. A deviceId and keycode
        // pair with no branch, or a deviceId other than 1 or 2, is ignored. status true means
        // pressed and false means released, and only codes 126 and 127 report a release. Example:
        // (1, 131, true) invokes rightGamepadBKeyDownAction, which sends Escape while the right
        // handlers are registered.
        if (deviceId == (int)KinectGamepad.left && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_JOYSTAICK_A && status)
        {
            logMgr.log("→按下");
            leftGamepadAKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.left && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_JOYSTAICK_B && status)
        {
            logMgr.log("↓按下");
            leftGamepadBKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.left && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_L2 && status)
        {
            logMgr.log("L按下");
            leftGamepadL2KeyDownAction?.Invoke();
        } else if (deviceId == (int)KinectGamepad.left && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_L2 && !status)
        {
            logMgr.log("L抬起");
            leftGamepadL2KeyUpAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_JOYSTAICK_A && status)
        {
            logMgr.log("A按下");
            rightGamepadAKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_JOYSTAICK_B && status)
        {
            logMgr.log("B按下");
            rightGamepadBKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_R2 && status)
        {
            logMgr.log("R按下");
            rightGamepadR2KeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && keycode == (int)KinectGamepadKeycode.KW_KEY_IDX_HWD_R2 && !status)
        {
            logMgr.log("R抬起");
            rightGamepadR2KeyUpAction?.Invoke();
        }
    }
    /// <summary>
    /// Per-direction cooldown flags. true means the direction has just fired, and ClickRockingBar
    /// will not fire it again until FixedUpdate clears the flag. At most one flag per side is true,
    /// because each new direction first clears the previous one.
    /// </summary>
    bool isLeftLeft;
    bool isLeftRight;
    bool isLeftUp;
    bool isLeftDown;
    bool isRightLeft;
    bool isRightRight;
    bool isRightUp;
    bool isRightDown;
    /// <summary>
    /// The Last fields hold the most recent direction per side, so the Reset methods know which
    /// cooldown flag to clear when the stick moves to a new direction.
    /// </summary>
    KinectMoveDirection leftMoveDirection = KinectMoveDirection.none;       // 左移动方向
    KinectMoveDirection leftLastMoveDirection = KinectMoveDirection.none;   // 左上一个方法
    KinectMoveDirection rightMoveDirection = KinectMoveDirection.none;      // 右移动方向
    KinectMoveDirection rightLastMoveDirection = KinectMoveDirection.none;  //   --右手摇杆
    /// <summary>
    /// Cooldown timers in seconds, one per side, shared by that side's four directions.
    /// </summary>
    float leftTime;
    float rightTime;
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so the timers advance by that amount
    /// each physics step; with a 0.02 s step a flag clears after about 15 steps. Only one flag per
    /// side is set, so each timer advances at most once per step.
    /// </summary>
    private void FixedUpdate()
    {
        if (isLeftLeft)
        {
            LeftMoveCDTime(KinectMoveDirection.leftLeft);
        }
        if (isLeftRight)
        {
            LeftMoveCDTime(KinectMoveDirection.leftRight);
        }
        if (isLeftUp)
        {
            LeftMoveCDTime(KinectMoveDirection.leftUp);
        }
        if (isLeftDown)
        {
            LeftMoveCDTime(KinectMoveDirection.leftDown);
        }
        if (isRightLeft)
        {
            RightMoveCDTime(KinectMoveDirection.rightLeft);
        }
        if (isRightRight)
        {
            RightMoveCDTime(KinectMoveDirection.rightRight);
        }
        if (isRightUp)
        {
            RightMoveCDTime(KinectMoveDirection.rightUp);
        }
        if (isRightDown)
        {
            RightMoveCDTime(KinectMoveDirection.rightDown);
        }
    }
    void LeftMoveCDTime(KinectMoveDirection direction)
    {
        leftTime += Time.deltaTime;
        // When the timer reaches 0.3 s it restarts from zero and the flag clears. A stick held at
        // the edge, with events still arriving, therefore repeats its direction about every 0.3 s.
        if (leftTime >= moveCDTime)
        {
            leftTime = 0;
            switch (direction)
            {
                case KinectMoveDirection.leftLeft:
                    isLeftLeft = false;
                    break;
                case KinectMoveDirection.leftRight:
                    isLeftRight = false;
                    break;
                case KinectMoveDirection.leftUp:
                    isLeftUp = false;
                    break;
                case KinectMoveDirection.leftDown:
                    isLeftDown = false;
                    break;
            }
        }
    }

    void RightMoveCDTime(KinectMoveDirection direction)
    {
        rightTime += Time.deltaTime;
        if (rightTime >= moveCDTime)
        {
            rightTime = 0;
            switch (direction)
            {
                case KinectMoveDirection.rightLeft:
                    isRightLeft = false;
                    break;
                case KinectMoveDirection.rightRight:
                    isRightRight = false;
                    break;
                case KinectMoveDirection.rightUp:
                    isRightUp = false;
                    break;
                case KinectMoveDirection.rightDown:
                    isRightDown = false;
                    break;
            }
        }
    }
    void ResetLeftLastMoveTimeCD()  // 重置左边 人物移动cd 事件
    {
        // Before any direction has fired there is nothing to clear, and the timer is left alone.
        if (leftLastMoveDirection == KinectMoveDirection.none)
        {
            return;
        }
        switch (leftLastMoveDirection)
        {
            case KinectMoveDirection.leftLeft:
                isLeftLeft = false;
                break;
            case KinectMoveDirection.leftRight:
                isLeftRight = false;
                break;
            case KinectMoveDirection.leftUp:
                isLeftUp = false;
                break;
            case KinectMoveDirection.leftDown:
                isLeftDown = false;
                break;
        }
        // Zeroing the timer gives the new direction a full cooldown instead of the time left over
        // from the old one.
        leftTime = 0;
    }
    void ResetRightLastMoveTimeCD()  // 重置右边 人物移动cd 事件
    {
        if (rightLastMoveDirection == KinectMoveDirection.none)
        {
            return;
        }
        switch (rightLastMoveDirection)
        {
            case KinectMoveDirection.rightLeft:
                isRightLeft = false;
                break;
            case KinectMoveDirection.rightRight:
                isRightRight = false;
                break;
            case KinectMoveDirection.rightUp:
                isRightUp = false;
                break;
            case KinectMoveDirection.rightDown:
                isRightDown = false;
                break;
        }
        rightTime = 0;
    }
    /// <summary>
    /// 左右摇杆 响应代码
    /// </summary>
    /// <param name="deviceId">module值，左右手柄</param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ClickRockingBar(int deviceId, int x, int y)
    {
        // The branches run in order, with the x tests before the y tests. A stick at an x edge
        // moves only sideways, so a diagonal push cools down as one direction. Example: device 2
        // at (50, 30) with isLeftLeft already true does nothing until the cooldown ends. The left
        // stick uses 60 and 200 as edges, the right stick 0 and 200.
        if (deviceId == (int)KinectGamepad.left && x <= 60 && !isLeftLeft)
        {
            logMgr.log("左手左移动");
            // Clearing the previous direction first lets a change of direction fire at once,
            // without waiting out the old cooldown.
            ResetLeftLastMoveTimeCD();
            leftMoveDirection = KinectMoveDirection.leftLeft;
            leftLastMoveDirection = leftMoveDirection;
            // The flag is set before the invoke, so this menu move counts as the direction's fire
            // and repeats are blocked for moveCDTime.
            isLeftLeft = true;
            leftGamepadLeftKeyDownAction?.Invoke();     // 左手摇杆左
        }
        else if (deviceId == (int)KinectGamepad.left && x >= 200 && !isLeftRight)
        {
            logMgr.log("左手右移动");
            ResetLeftLastMoveTimeCD();
            leftMoveDirection = KinectMoveDirection.leftRight;
            leftLastMoveDirection = leftMoveDirection;
            isLeftRight = true;
            leftGamepadRightKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.left && y <= 60 && !isLeftUp && x > 60 && x < 200)
        {
            logMgr.log("左手上移动");
            ResetLeftLastMoveTimeCD();
            leftMoveDirection = KinectMoveDirection.leftUp;
            leftLastMoveDirection = leftMoveDirection;
            isLeftUp = true;
            leftGamepadUpKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.left && y >= 200 && !isLeftDown && x > 60 && x < 200)
        {
            logMgr.log("左手下移动");
            ResetLeftLastMoveTimeCD();
            leftMoveDirection = KinectMoveDirection.leftDown;
            leftLastMoveDirection = leftMoveDirection;
            isLeftDown = true;
            leftGamepadDownKeyDownAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && x <= 0 && !isRightLeft)
        {
            logMgr.log("右手左移动");
            // Same sequence as the left stick, using the right side's flags, timer and events.
            ResetRightLastMoveTimeCD();
            rightMoveDirection = KinectMoveDirection.rightLeft;
            rightLastMoveDirection = rightMoveDirection;
            isRightLeft = true;
            rightGamepadLeftAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && x >= 200 && !isRightRight)
        {
            logMgr.log("右手右移动");
            ResetRightLastMoveTimeCD();
            rightMoveDirection = KinectMoveDirection.rightRight;
            rightLastMoveDirection = rightMoveDirection;
            isRightRight = true;
            rightGamepadRightAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && y <= 0 && !isRightUp && x > 0 && x < 200)
        {
            logMgr.log("右手上移动");
            ResetRightLastMoveTimeCD();
            rightMoveDirection = KinectMoveDirection.rightUp;
            rightLastMoveDirection = rightMoveDirection;
            isRightUp = true;
            rightGamepadUpAction?.Invoke();
        }
        else if (deviceId == (int)KinectGamepad.right && y >= 200 && !isRightDown && x > 0 && x < 200)
        {
            logMgr.log("右手下移动");
            ResetRightLastMoveTimeCD();
            rightMoveDirection = KinectMoveDirection.rightDown;
            rightLastMoveDirection = rightMoveDirection;
            isRightDown = true;
            rightGamepadDownAction?.Invoke();
        }
    }
    /// <summary>
    /// 模式返回信息
    /// </summary>
    /// <param name="modules">0==Kinect模式  2==normal模式</param>
    public void UpdateGamepadMode(int modules)
    {
        // Any module value other than 0 or 2 invokes nothing.
        if (modules == 0)//手柄为Kinect模式
        {
            kinectMode?.Invoke();
        }
        else if (modules == 2)//手柄为Normal模式
        {
            normalMode?.Invoke();
        }
    }

    /// <summary>
    /// 转换手柄模式
    /// </summary>
    /// <returns></returns>
    public GamepadType ChangeGamepadType()
    {
        // Kinect becomes Normal, and Normal, PC or any other value becomes Kinect. The new value
        // is stored and returned.
        return gamepadType = (gamepadType == GamepadType.Kinect) ? GamepadType.Normal : GamepadType.Kinect;
    }

    private void Update()
    {
        // With a Kinect gamepad the keyboard is not polled, so menu input comes only from the
        // controller events.
        if (gamepadType != GamepadType.Kinect)
        {
            // The else-if chain sends at most one key per frame, with Return checked first. If two
            // keys are released in the same frame, only the one earlier in this order is sent.
            if (BasekeyState.getEnterKeyUp())
                uiMgr.getMe().OnKeyUp(KeyCode.Return);
            else if (UnityEngine.Input.GetKeyUp(KeyCode.Escape)) {
                uiMgr.getMe().OnKeyUp(KeyCode.Escape);
            }
            
            else if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                uiMgr.getMe().OnKeyUp(KeyCode.UpArrow);
            }
            else if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                uiMgr.getMe().OnKeyUp(KeyCode.DownArrow);
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                uiMgr.getMe().OnKeyUp(KeyCode.LeftArrow);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                uiMgr.getMe().OnKeyUp(KeyCode.RightArrow);
            }
        }
    }
    /// <summary>
    /// 手柄未连接回调方法
    /// </summary>
    void GamepadNoLianJie()
    {
        logMgr.log("GamepadIsNoLianJie");
        // Only a Kinect gamepad reacts to the disconnect notice.
        if (gamepadType != GamepadType.Kinect)
        {
            return;
        }
        // If the connection dialog is already open it is told the attempt failed; otherwise it is
        // opened.
        if (UI_ConnectionGamepad.GetMe() != null)
        {
            UI_ConnectionGamepad.GetMe().Failure();
        }
        else
        {
            UI_ConnectionGamepad.ShowOrHide(true);
        }
    }
    void NormalMode()
    {
        // Returns when the toggle dialog already exists, so repeated normal-mode reports open only
        // one dialog.
        if (UI_GamepadToggle.GetMe() != null)
        {
            return;
        }
        UI_GamepadToggle.ShowOrHide(true);
    }
    /// <summary>
    /// 注册手柄未连接的监听
    /// </summary>
    public void RegisterGamepadNoLianJie()
    {
        // Each call adds another subscription, so call it once per run; RegisterNormalMode works
        // the same way.
        LianJieAndroid.no += GamepadNoLianJie;
    }
    public void RegisterNormalMode()
    {
        keyMgr.normalMode += NormalMode;
    }
}
