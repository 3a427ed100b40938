/*
 * Rolls AI decisions against percentage thresholds from the ball config. A lazily created instance
 * reads each threshold through DataMgr on every call. DataMgr.DataInit must have loaded Conf.json
 * first, or GetBallConf throws.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 随机管理类
/// </summary>
public class RandomMgr
{
    private static RandomMgr _instance;

    public RandomMgr()
    {
    }

    public static RandomMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RandomMgr();
            }

            return _instance;
        }
    }

    /// <summary>
    /// 随机能否进计球
    /// </summary>
    /// <returns></returns>
    public bool IsCanJiQiu()
    {
        // The integer Random.Range excludes 100, so the roll is 0 to 99; a threshold of 30 passes
        // on 0 to 29, which is 30 of 100 rolls.
        if (Random.Range(0, 100) < DataMgr.GetMe().GetBallConf().AIJiQiuRandom)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否能击飞机器人
    /// </summary>
    /// <returns></returns>
    public bool IsCanJieJumpKill()
    {
        if (Random.Range(0, 100) < DataMgr.GetMe().GetBallConf().AIJumpKillJiQiuRandom)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 能否击飞机器人
    /// </summary>
    /// <returns></returns>
    public bool IsCanJumpKillJiQiu()
    {
        if (Random.Range(0, 100) < DataMgr.GetMe().GetBallConf().AIJumpKillJiQiuRandom)
        {
            return true;
        }

        return false;
    }

    /// <returns>true 向左，false 向右</returns>
    public bool GetJiQiuOrientation(Transform myTransform)
    {
        int roll = Random.Range(0, 100);
        // At x of 0 or more, a roll of 90 or below (91 of 100) returns true, meaning left; on the
        // negative side the same rolls return false, meaning right.
        if (myTransform.position.x >= 0)
        {
            if (roll <= 90)
            {
                return true;
            }

            return false;
        }
        else
        {
            if (roll <= 90)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 获取计球能量
    /// </summary>
    /// <returns></returns>
    public float GetJiQiuEnergy()
    {
        // The float Random.Range includes both ends, so the min and max energies can both be
        // returned.
        return Random.Range(DataMgr.GetMe().GetBallConf().AIJiQiuMinEnergy, DataMgr.GetMe().GetBallConf().AIJiQiuMaxEnergy);
    }
}
