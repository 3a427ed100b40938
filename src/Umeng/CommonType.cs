/*
 * Declares the data shapes shared across the game. They cover controller hand, key and direction
 * codes, and structs matching the JSON messages for keys, modules, battery, touch and sensor
 * readings. Enums cover game modes, roles, skills and round results. Property gathers every
 * tunable gameplay number into one value so it can be filled from a JSON file.
 */
using UnityEngine;
using Event = UnityEngine.Event;


#region Kinect 数据定义
//手柄类型
public enum KinectGamepad : int
{
    /// <summary>
    /// Numbered from 1, so a default value of 0 matches neither hand.
    /// </summary>
    right = 1,
    left = 2,
};
//手柄按键键码
public enum KinectGamepadKeycode : int
{
    /// <summary>
    /// These codes are the values carried in KeyEvent.keyCode.
    /// </summary>
    KW_KEY_IDX_HWD_L1 = 124,
    KW_KEY_IDX_HWD_R1 = 125,
    KW_KEY_IDX_HWD_L2 = 126,
    KW_KEY_IDX_HWD_R2 = 127,
    KW_KEY_IDX_HWD_L3 = 128,
    KW_KEY_IDX_HWD_R3 = 129,
    KW_KEY_IDX_HWD_JOYSTAICK_A = 130,
    KW_KEY_IDX_HWD_JOYSTAICK_B = 131,
    KW_KEY_IDX_HWD_JOYSTAICK_X = 132,
    KW_KEY_IDX_HWD_JOYSTAICK_Y = 133,
    KW_KEY_IDX_HWD_JOYSTAICK_START = 134,
    KW_KEY_IDX_HWD_JOYSTAICK_SELECT = 135
};
//手柄的方向
public enum KinectMoveDirection : int
{
    /// <summary>
    /// none is 0, then come four directions for the left hand (1 to 4) followed by the same four
    /// for the right hand (5 to 8). Subtracting 4 from a right-hand value gives the matching
    /// left-hand one, for example rightUp 7 minus 4 gives leftUp 3.
    /// </summary>
    none,
    leftLeft,
    leftRight,
    leftUp,
    leftDown,
    rightLeft,
    rightRight,
    rightUp,
    rightDown
};
//手柄电池电量
public enum GamepadBatteryLevelHintType : int
{
    normal,
    leftHint,
    rightHint
};


///Kinect传输的Json数据结构体，对应下面Json数据样式
///battery:{"deviceId":0,"battery":0}
///event:{"deviceId":3,"x":242,"y": - 109}  
///sensor:{"deviceId":0,"accX":-0.0009000000427477062, "accY":0.0714460164308548, "accZ":0.6834239959716797, "gyroX":4.38933801651001, "gyroY":-6.4622802734375, "gyroZ":0.5436620116233826}
///key:{"deviceId":0,"keyCode":134,"status":1}
///sensorEnableState:{"states":[{"deviceId":0, "enabled":1}]}
///module:{"deviceId":0,"module":1}
public struct KeyEvent
{
    public int deviceId;// :0,
    public int keyCode;
    //  "keyCode": 133,
    public bool status;
    //  "status": 1
};
public struct ReadModule
{
    public int deviceId;//:0,
    public int module;//":1
};
public struct ReadBattery
{
    public int deviceId;//":0,
    public int battery;//":0
};
public struct TouchEvent
{
    public int deviceId;//:24,
    public int x;//" : 719,
    public int y;//" : 250
};
public struct SensorEvent
{
    public int deviceId;//:1,
    public float accX;//":0.08618164062500000,
    public float accY;//":-0.03833007812500000,
    public float accZ;//":-0.1376953125000000,
    public float gyroX;//":6.444931030273438,
    public float gyroY;//":-3.121948242187500,
    public float gyroZ;//":1.992034912109375
};


public struct MessageTip
{
    /// <summary>
    /// Carries prompt text with one action for each of its two answers.
    /// </summary>
    public string Msg;
    public System.Action Ok;
    public System.Action No;
}
#endregion

#region 游戏数值控制
//滑动方向
public enum Orientation
{
    normal,left,right
}
//角色选择类型
public enum RoleSelectType
{
    lad,girl,sister,uncle
}
//技能类型
public enum SkillType
{
    /// <summary>
    /// RoleSelectType and SkillType list the same four roles in different orders, so their numeric
    /// values do not line up: lad is 0 in RoleSelectType while Lad is 1 here.
    /// </summary>
    Girl,Lad,Sister,Uncle
}
//游戏模式
public enum GameModel
{
    /// <summary>
    /// normal is 0, the value an unset GameModel holds.
    /// </summary>
    normal, P1vsPC,P1vsP2,P1orP2vsPC
}
//服务器类型
public enum CurServerType
{
    normal, rival, player
}
//发球方向
public enum FaQiuOrientation
{
    leftFaQiu,RightFaQiu
}
//输出类型
public enum ExplainType
{
    xvLi, falseStart, jiaSu, useSkill
}
//玩家类型
public enum PlayerType
{
    P1,P2
}
//当前回合胜者
public enum CurrBoutWin
{
    normal,player,rival
}
//手柄类型
public enum GamepadType
{
    None,
    PC,
    Kinect,
    Normal
}
public enum SceneType
{
    commen,
    bgm,
    fight
}
public enum RoleType
{
    normal,p1,p2,pc1,pc2,
}


public struct Xiaoxi
{
    public bool xiaoxi;
    public HuiDong huidong;
}
public struct HuiDong
{
    public bool isyou;
    public int nengliang;
}
public delegate void RefreeMessage();//裁判裁定消息
public delegate void GamepadIsLianjie();//手柄连接
public delegate void KeycodeAction();//手柄按键事件
#endregion

#region KTF父组件数据
/// <summary>
/// 设备ID对应左右手
/// </summary>
public struct DeviceState
{
    public int leftState;
    public int rightState;
};

/// <summary>
/// Json数据记录手柄类型
/// </summary>
public struct DeviceVersion
{
    public int deviceId;
    public int Version;
};
#endregion

#region Json数据格式
namespace Umeng
{
	#region Enumerations

	/// <summary>
	/// Numbered from 1 with None at 7, so default(JSONNodeType) is 0 and matches no member.
	/// </summary>
	public enum JSONNodeType : int {
		Array   = 1,
		Object  = 2,
		String  = 3,
		Number  = 4,
		NullValue = 5,
		Boolean = 6,
		None    = 7,
	}
	#endregion
}
#endregion

#region 游戏属性修改
/// <summary>
/// 游戏中的各种值，方便在Json文件中进行调整
/// </summary>
public struct Property
{
    /// <summary>
    /// As a struct, an unfilled Property holds zero in every field; ballWinMaxCount is its only
    /// whole-number value.
    /// </summary>
    public float normalBallSpeed;
    public float killBallSpeed;
    public float jumpKillBallSpeed;
    public float ballFaQiuHight;
    public float ballHight;
    public float ballKillHight;
	public float ballJumpKillHight;
    public float ballLeftUpHight;
    public float addEnergyCount;
    public int ballWinMaxCount;
    public float roleSpeed;
    public float ballFarRang;
    public float roleToFarSpeed;
    public float rolePuQiuSpeed;
    public float jiQiuDistance;
    public float puQiuDistance;
    public float gamepadHuiDongTime;
    public float ballDrag;
    public float ballGravity;
    public float ballEnergyK;
    public float ballFrontMaxEnergy;
    public float ballLeftOrRightChuJieEnergy;
    public float AIJiQiuMinEnergy;
    public float AIJiQiuMaxEnergy;
    public float AIJiQiuRandom;
    public float AIJumpKillRandom;
    public float AIJumpKillJiQiuRandom;
}

#endregion
