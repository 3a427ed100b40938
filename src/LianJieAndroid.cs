/*
 * Requests the pad connection once and reports the result through the static yes and no delegates.
 */
using DG.Tweening;
using UnityEngine;

public class LianJieAndroid : MonoSingleton<LianJieAndroid>
{

    private bool shifouxiaoxi;
    private bool shifoulianjie;
    public static GamepadIsLianjie yes;
    public static GamepadIsLianjie no;

    /// <summary>
    /// Registers with keyMgr and keeps this object alive across scene loads.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        keyMgr.instance.RegisterGamepadNoLianJie();
        DontDestroyOnLoad(this);/*切换场景时不销毁自身*/
    }
    private void Start()
    {
       
        // The connection is requested one second after start.
        DOVirtual.DelayedCall(1, () =>
        {
            ShouBingSDK.Ins.lianjieandroid();
        });
    }
    /// <summary>
    /// 连接成功
    /// </summary>
    /// <param name="neirong"></param>
    public void lianjiechenggong(string neirong)
    {
        shifouxiaoxi = true;
        shifoulianjie = true;
        yes?.Invoke();
    }
    /// <summary>
    /// 连接失败，两秒后仍未连接则通知
    /// </summary>
    /// <param name="neirong"></param>
    public void lianjieshibai(string neirong)
    {
        shifouxiaoxi = true;
        shifoulianjie = false;
        DOVirtual.DelayedCall(2, () =>
        {
            // A success that arrives within the two seconds sets shifoulianjie, so no is not
            // raised.
            if (!shifoulianjie)
            {
                no?.Invoke();
            }
        });
    }
}
