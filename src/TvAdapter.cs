/*
 * Plain data classes for requests to and results from a TV SDK Java interface, plus server and URL
 * settings. They hold fields only and have no behaviour.
 */
using UnityEngine;

#region 数据格式

/// <summary>
/// JavaInterfaceFunc is inherited by the init and pay requests alongside their own fields.
/// </summary>
public class TvSdk_Data
{
    public string JavaInterfaceFunc;
}

public class TvSdk_InitData : TvSdk_Data
{
    //必填
    public int ServerLoadParamNums;
    public string key; //app秘钥
    public string cpId;
    public string gameId;
}

public class TvSdk_InitData_Callback
{
    public string[] ReturnData;
}

public class TvSdk_PayData : TvSdk_Data
{
    public string ProductId;
    public string OrderCode;
}

public class net_struct
{
    public string privateKey; //秘钥
    public string key; //秘钥
    public string cpId; //开发者小伙伴给的
    public string gameId; //游戏Id
    public string bossId; //Boss云ID
    public string userId; //用户Id
    public int maxPrice; //商品金额上限
    public string des;


    public net_struct()
    {
    }

}
public class fightnetServer
{
    public string g_ty_gameid;
    public string g_ty_loddyServerIp;
    public int g_ty_loddyServerPort;

    public string des;
}

public class url_SDKHttpAdress
{
    public string url;

    public string des;
}

#endregion
