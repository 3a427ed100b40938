/*
 * Loads the ball balance config from a StreamingAssets JSON file with LitJson, and keeps one
 * GameData save under persistentDataPath/Save/GameData.json through Easy Save 3. GetMe creates the
 * shared instance and loads or creates the save on first use. DataInit is separate and must be
 * called before GetBallConf. A save that fails to load or write is deleted and replaced with a
 * fresh default GameData.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 存档数据类
/// </summary>
[System.Serializable]
public class GameData
{
    public GameData()
    {
        // 初始设置
    }
}

/// <summary>
/// 数据管理类
/// </summary>
public class DataMgr
{
    private static DataMgr g_itemData;
    private GameData _data;
    private string DataKey = "GameData";
    /// <summary>
    /// Reference to the last GameData written; SaveGameData compares references, not contents, so
    /// edits to the same object are only written when baocun is true.
    /// </summary>
    private GameData lastSavedData;
    private string dirPath = Application.persistentDataPath + "/Save"; //记录存档路径
    private string lujingjs = Application.streamingAssetsPath + "/JsonData/jsdata/";
    private Dictionary<string, Property> ballConf = new Dictionary<string, Property>();
    private ES3Settings set = new ES3Settings();

    public static DataMgr GetMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new DataMgr();
            g_itemData.LoadGameData();
        }

        return g_itemData;
    }

    /// <summary>
    /// 加载游戏数据
    /// </summary>
    private void LoadGameData()
    {
        _data = new GameData();
        _data = LoadPlayerData<GameData>();
        if (_data == null)
        {
            SaveGameData();
        }
    }


    public GameData GetGameData()
    {
        return _data;
    }

    public void DataInit()
    {
        ballConf = JsonMapper.ToObject<Dictionary<string, Property>>(
            IOHelper.LoadJson(lujingjs + "Conf.json"));
    }

    public Property GetBallConf()
    {
        // ballConf starts empty, so before DataInit, or when Conf.json has no "Property" key, this
        // indexer throws KeyNotFoundException.
        return ballConf["Property"];
    }

    /// <summary>
    /// 保存数据到本地的方法
    /// </summary>
    public void SaveGameData(bool baocun = false)
    {
        if (baocun)
        {
            //必须保存
            SavePlayerData(baocun);
            return;
        }

        if (lastSavedData != _data)
        {
            SavePlayerData(baocun);
            lastSavedData = _data;
        }
    }

    /// <summary>
    /// 在游戏启动时读取玩家存档信息
    /// </summary>
    private T LoadPlayerData<T>() where T : new()
    {
        string path = dirPath + "/" + "GameData.json";
        T data = default;
        // With no file yet, a default T is written and then read back, so the first run always
        // returns a loaded object.
        if (!ES3.FileExists(path, set))
        {
            Debug.Log("没有" + path);
            ES3.Save(DataKey, new T(), dirPath + "/" + "GameData.json", set); //创建空存档
            data = ES3.Load<T>(DataKey, path, set);
        }
        else
        {
            try
            {
                data = ES3.Load<T>(DataKey, path, set);
            }
            catch
            {
                Debug.Log("加载游戏数据出现异常");
                ES3.DeleteFile(path); //删除此前读取存储的数据
                ES3.Save(DataKey, new T(), dirPath + "/" + "GameData.json", set); //创建空存档
                data = ES3.Load<T>(DataKey, path, set);
            }
        }

        return data;
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    private void SavePlayerData(bool baocun)
    {
        try
        {
            ES3.Save(DataKey, _data, new ES3Settings(dirPath + "/" + "GameData.json", set), baocun);
        }
        catch (Exception e)
        {
            Debug.Log("保存数据出现了异常 " + e.StackTrace);
            _data = new GameData();
            ES3.DeleteFile(dirPath + "/" + "GameData.json"); //删除此前读取存储的数据
            ES3.Save(DataKey, new GameData(), dirPath + "/" + "GameData.json", set); //创建空存档
            _data = ES3.Load<GameData>(DataKey, dirPath + "/" + "GameData.json", set);
        }
    }
}
