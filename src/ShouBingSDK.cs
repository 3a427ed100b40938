/*
 * Polls a Java-side device object every frame and feeds its queued key and touchpad events into
 * keyMgr, skipping all of this when keyMgr reports the PC gamepad type. The Java side calls back
 * with JSON strings for mode, battery and connect or disconnect notices, which JsonUtility parses
 * into static fields, a mode queue, or one-slot flags. Update turns those flags into the
 * registered events later. Awake must run before any static call, because every call goes through
 * jo, which Awake fills. Input and notices are only handled while gamepadMode is 0; a set notice
 * flag simply waits until the mode returns to 0.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 手柄类 - 通用函数
/// </summary>
public class ShouBingSDK : MonoSingleton<ShouBingSDK>
{
    #region  变量
    private static List<KeyEvent> keyList = new List<KeyEvent>();
    private static List<TouchEvent> touchList = new List<TouchEvent>();
    /// <summary>
    /// FIFO of modes reported by LogReadModule1; Update passes at most one per frame to keyMgr, so
    /// three quick reports are applied over three frames.
    /// </summary>
    private static List<int> gamepadModeList = new List<int>();
    /// <summary>
    /// Latest reported mode, set on arrival rather than when dequeued; Update reads input and
    /// notices only while it is 0.
    /// </summary>
    public static int gamepadMode = 0;
    /// <summary>
    /// Stays 100 until a nonzero reading arrives through LogReadBattery11.
    /// </summary>
    public static int leftGamepadBatteryLevel = 100;//左手柄电量 百分比
    public static int rightGamepadBatteryLevel = 100;//右手柄电量  百分比

    //唯一 jar操作通道
    private static AndroidJavaObject jo;
    #endregion

    #region 自定义数据类型

    #endregion

    #region  事件
    /// <summary>
    /// Handlers are added or removed through hongsezhuce and raised from Update with the payload
    /// kept in gettongzhihong.
    /// </summary>
    private static Action<HuiDong> tongzhihongse;//空鼠向前，手柄插到时候触发
    private static Action<HuiDong> tongzhilanse;//手柄从空鼠拔出时候触发
    /// <summary>
    /// One slot per notice type: if two notices arrive between frames, only the last payload is
    /// raised, and only once.
    /// </summary>
    private Xiaoxi gettongzhihong;
    private Xiaoxi gettongzhilan;
    #endregion

    #region  U3D生命周期函数
    protected override void Awake()
    {
        // Sets the singleton instance first, so Ins finds this component before the rest of setup
        // runs.
        base.Awake();
        Singleton<keyMgr>.instance.RegisterNormalMode();
        gettongzhihong = new Xiaoxi();
        gettongzhilan = new Xiaoxi();
        DontDestroyOnLoad(this);
        // Every static call below uses jo; calling one before this runs dereferences null and
        // throws.
        AndroidJavaClass jc = new AndroidJavaClass("com.holyblade.CyberSdk.DeviceMessage");//连接jar包
        jo = jc.GetStatic<AndroidJavaObject>("m_instance");//唯一jar通道
    }

    private void Update()//这里全部杯java轮询
    {
        // PC type returns before anything else, so queued modes and pending notices are also held
        // back.
        if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
        {
            return;
        }
        if (gamepadModeList.Count > 0)
        {
            int mode = gamepadModeList[0];
            Singleton<keyMgr>.instance.UpdateGamepadMode(mode);
            // Remove takes out the first equal element, which is the one just read from index 0.
            gamepadModeList.Remove(mode);
        }
        if (gamepadMode == 0)
        {
            //键盘
            int keyNum = GetKeyEventLength();
            // The count is read once from Java, then exactly that many events are pulled and
            // handed to ClickKeycode.
            for (int i = 0; i < keyNum; i++)
            {
                KeyEvent keyEvent = getkeyevent();//获取按键事件
                Singleton<keyMgr>.instance.ClickKeycode(keyEvent.deviceId, keyEvent.keyCode, keyEvent.status);
            }

            //触摸板
            int touchNum = GetTouchEventLength();
            for (int i = 0; i < touchNum; i++)
            {
                TouchEvent touchEvent = GetTouchEvent();//获取感知事件
                Singleton<keyMgr>.instance.ClickRockingBar(touchEvent.deviceId, touchEvent.x, touchEvent.y);
            }
            if (gettongzhihong.xiaoxi)
            {
                tongzhihongse?.Invoke(gettongzhihong.huidong);
                // Cleared after raising so the same notice fires once, even though the payload is
                // kept.
                gettongzhihong.xiaoxi = false;
            }
            if (gettongzhilan.xiaoxi)
            {
                tongzhilanse?.Invoke(gettongzhilan.huidong);
                gettongzhilan.xiaoxi = false;
            }
        }
    }
    private void OnDestroy()
    {
    }
    #endregion

    #region 操作手柄 - SDK安卓通信是SDK主动要求的 - 不需要java反复轮训 并且java反复轮训
    public bool lianjie()
    {
        zhuce();
        return true;
    }

    public void zhuce()
    {
    }
    //这些函数为了让java代码自动连接手柄而需要的函数----但是我无场景可调 OK

    public void LogDongleVersion1(string neirong)
    {
    }

    public void LogDeviceVersion1(string neirong)
    {
    }
    /// <summary>
    /// A battery of 0 is treated as not ready: another reading is requested and the stored level is
    /// left unchanged.
    /// </summary>
    public void LogReadBattery11(string neirong)//返回电量信息 
    {
        ReadBattery readBatteryEvent = JsonUtility.FromJson<ReadBattery>(neirong);
        if (readBatteryEvent.battery == 0)
        {
            getbattery();//重新获取电量                        
            return;
        }
        // deviceId 1 updates the right level and 2 the left; any other id is ignored.
        if (readBatteryEvent.deviceId == (int)KinectGamepad.right)
        {
            rightGamepadBatteryLevel = readBatteryEvent.battery;
        }
        else if (readBatteryEvent.deviceId == (int)KinectGamepad.left)
        {
            leftGamepadBatteryLevel = readBatteryEvent.battery;
        }
    }
    public void OnDeviceState(string neirong)
    {
        DeviceState deviceState = JsonUtility.FromJson<DeviceState>(neirong);
    }
    /// <summary>
    /// 返回工作模式  ---逗游持续返回工作模式 - 
    /// </summary>
    /// <param name="neirong"></param>
    public void LogReadModule1(string neirong)
    {
        ReadModule readModuleEvent = JsonUtility.FromJson<ReadModule>(neirong);
        gamepadModeList.Add(readModuleEvent.module);
        gamepadMode = readModuleEvent.module;
        logMgr.log("LogReadModule1:" + readModuleEvent.deviceId + " " + readModuleEvent.module);
    }

    /// <summary>
    /// 是否插上充电头
    /// </summary>
    /// <returns></returns>
    public bool canlianjie()
    {
        return jo.Call<bool>("getshifoucharu");

    }
    /// <summary>
    /// 连接手柄
    /// </summary>
    public void lianjieandroid()
    {
        jo.Call("lianjie");
    }
#endregion

    #region 安卓通讯函数
    /// <summary>
    /// 手柄状态
    /// </summary>
    public static void getDeviceState()
    {
        jo.Call("getdevicestate");
    }
    /// <summary>
    /// 感知事件 
    /// </summary>
    /// <returns></returns>
    public static SensorEvent SensorEvent()
    {
        string _sensorEvent = jo.Call<string>("getSensorEvent");
        return JsonUtility.FromJson<SensorEvent>(_sensorEvent);
    }
    public static int GetSensorEventLength()
    {
        return jo.Call<int>("getsensorlength");
    }

    public static int GetKeyEventLength()
    {
        return jo.Call<int>("getkeyeventlength");
    }
    /// <summary>
    /// 获取按键事件--在这里也做了简单的包装
    /// </summary>
    /// <returns></returns>
    public static KeyEvent getkeyevent()
    {
        //keyCode 简单的按键值
        //touchx与touchy代表发生点击操作时手指按下的位置
        //status中应该带有按下与放开的特征信息
        //deviceid蓝牙连接的第一个键盘会给出一个数值 连接的第二个键盘会 再给出一个数值
        //timestamp是发生事件的时间戳，可以通过这个判断两个事件的先后顺序 

        string _key = jo.Call<string>("getkeyevent");
        return JsonUtility.FromJson<KeyEvent>(_key);
    }
    /// <summary>
    /// 获取Dongle版本
    /// </summary>
    public static void getdongleversion()
    {
        jo.Call("getDongleVersion");
    }
    /// <summary>
    /// 获取手柄版本
    /// </summary>
    public static void getdeviceVersion()
    {
        jo.Call("getDeviceVersion");
    }
    /// <summary>
    /// 获取电量
    /// </summary>
    public static void getbattery()
    {
        jo.Call("getBattery");
    }
    /// <summary>
    /// 获取触控板事件 和识别长度
    /// </summary>
    /// <returns></returns>
    public static int GetTouchEventLength()
    {
        return jo.Call<int>("gettouchlength");
    }

    public static int GetReadBatteryLength()
    {
        return jo.Call<int>("getbatterylength");
    }

    public static TouchEvent GetTouchEvent()
    {
        string _touch = jo.Call<string>("gettouchevent");
        return JsonUtility.FromJson<TouchEvent>(_touch);
    }
    //然后是函数返回
    public void tongzhihong(string neirong)//链接状态
    {
        logMgr.log("tongzhihong");
        gettongzhihong.xiaoxi = true;
        gettongzhihong.huidong = JsonUtility.FromJson<HuiDong>(neirong);
    }
    public void tongzhilan(string neirong)//断开状态
    {
        logMgr.log("tongzhilan");

        gettongzhilan.xiaoxi = true;
        gettongzhilan.huidong = JsonUtility.FromJson<HuiDong>(neirong);
    }

    /// <summary>
    /// 给出核心通知的事件
    /// </summary>
    /// <param name="tongzhihong"></param>
    /// <param name="tianjia"></param>
    public static void hongsezhuce(Action<HuiDong> tongzhihong, bool tianjia)
    {
        if (tianjia)
        {
            tongzhihongse += tongzhihong;
        }
        else
        {
            tongzhihongse -= tongzhihong;
        }
    }

    public static void lansezhuce(Action<HuiDong> tongzhilan, bool tianjia)
    {
        if (tianjia)
        {
            tongzhilanse += tongzhilan;
        }
        else
        {
            tongzhilanse -= tongzhilan;
        }
    }

    //获取现在左右手柄能量
    public static int geteneryzuo()
    {
        return jo.Call<int>("geteneryzuo");
    }
    public static int geteneryyou()
    {
        return jo.Call<int>("geteneryyou");
    }
    #endregion
}
