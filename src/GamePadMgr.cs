/*
 * Tracks swing energy for the left and right pads. FixedUpdate refreshes both energy values from
 * the pad SDK every 0.3 seconds. Separately, SetPadVel keeps a rolling window of the latest
 * velocity samples for each pad. GetEnergy and OffGetEnergy turn a slice of that window into an
 * energy value by averaging the absolute changes between successive samples, with oldValzuo and
 * oldValyou holding each pad's previous sample.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePadMgr : MonoSingleton<GamePadMgr>
{
    private readonly float maxTime=0.3f;
    private float time;
    /// <summary>
    /// Size of each pad's sample window; once it is full, every new sample evicts the oldest.
    /// </summary>
    private readonly int dataMaxCount = 30;
    private readonly int energylength = 8;
    private int curDataCount = 0;
    List<float> xVelList = new List<float>();
    List<float> yVelList = new List<float>();
    List<float> zVelList = new List<float>();
    public static float LeftEnergyValue;

   
    private float offTime;
    private int offCurDataCount;
    List<float> offxVelList = new List<float>();
    List<float> offyVelList = new List<float>();
    List<float> offzVelList = new List<float>();
    public static float RightEnergyValue;

    public static HuiDong hongsehuidong;
    public static HuiDong lansehuidong;



    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so time grows in fixed steps
        // until it passes 0.3 seconds.
        time += Time.deltaTime;
        if (time>=maxTime)
        {
            LeftEnergyValue = ShouBingSDK.geteneryzuo();
            RightEnergyValue = ShouBingSDK.geteneryyou();
            time = 0f;
        }
    }
    float oldValzuo = 0;
    float oldValyou = 0;

    /// <summary>
    /// 手柄数据保存在列表中
    /// </summary>
    /// <param name="gamepad"></param>
    /// <param name="xVel"></param>
    /// <param name="yVel"></param>
    /// <param name="zVel"></param>
    public void SetPadVel(int gamepad,float xVel,float yVel,float zVel)
    {
        // Samples from a gamepad id that matches neither side are ignored. The three axis lists
        // are trimmed and appended together, so they always stay the same length.
        if (gamepad == (int)KinectGamepad.left)
        {
            if (curDataCount < dataMaxCount)
            {
                curDataCount++;
            }
            else
            {
                xVelList.RemoveAt(0);
                yVelList.RemoveAt(0);
                zVelList.RemoveAt(0);
            }
            xVelList.Add(xVel);
            yVelList.Add(yVel);
            zVelList.Add(zVel);
        }
        else if (gamepad == (int)KinectGamepad.right)
        {
            if (offCurDataCount < dataMaxCount)
            {
                offCurDataCount++;
            }
            else
            {
                offxVelList.RemoveAt(0);
                offyVelList.RemoveAt(0);
                offzVelList.RemoveAt(0);
            }
            offxVelList.Add(xVel);
            offyVelList.Add(yVel);
            offzVelList.Add(zVel);
        }
    }
    private void GetEnergy(int length)
    {
        float x = 0;
        float y = 0;
        float z = 0;
        // Resetting the previous value to zero makes the first difference equal to the absolute
        // value of the first sample; for samples 1, 3 and 2 the differences are 1, 2 and 1.
        oldValzuo = 0;
       // The slice starts at dataMaxCount - length - 1, so with 30 and 8 it takes indices 21 to
       // 28, and the list must already hold at least 29 samples.
       var xSamples= xVelList.GetRange(dataMaxCount - length - 1, length);
        var ySamples = yVelList.GetRange(dataMaxCount - length - 1, length);
        var zSamples=zVelList.GetRange(dataMaxCount - length - 1, length);
        foreach (var item in xSamples)
        {
            x += ChaZhizuo(item);
        }
        foreach (var item in ySamples)
        {
            y += ChaZhizuo(item);
        }
        foreach (var item in zSamples)
        {
            z += ChaZhizuo(item);
        }
        // The sum over all three axes is divided by length, not by three times length.
        LeftEnergyValue = (x + y + z) / length;
    }
  
    private void OffGetEnergy(int length)
    {
        float x = 0;
        float y = 0;
        float z = 0;
        oldValyou= 0;
        var xSamples = offxVelList.GetRange(dataMaxCount - length - 1, length);
        var ySamples = offyVelList.GetRange(dataMaxCount - length - 1, length);
        var zSamples = offzVelList.GetRange(dataMaxCount - length - 1, length);
        foreach (var item in xSamples)
        {
            x += ChaZhiyou(item);
        }
        foreach (var item in ySamples)
        {
            y += ChaZhiyou(item);
        }
        foreach (var item in zSamples)
        {
            z += ChaZhiyou(item);
        }
        RightEnergyValue = (x + y + z) / length;
    }
    /// <summary>
    /// 取绝对值
    /// </summary>
    /// <returns></returns>
    private float Absolute(float value)
    {
        return value > 0 ? value : -value;
    }
    /// <summary>
    /// 当前值和上一个值的差值
    /// </summary>
    /// <returns></returns>
    private float ChaZhizuo(float val)
    {
        // Updates the previous value as a side effect, so calls must run in sample order.
        float curchazhi = Absolute(val - oldValzuo);
        oldValzuo = val;
        return curchazhi;
    }
    private float ChaZhiyou(float val)
    {
        float curchazhi = Absolute(val - oldValyou);
        oldValyou = val;
        return curchazhi;
    }
}
