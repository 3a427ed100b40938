/*
 * The game's log entry point; every line goes to the engine log.
 */
using UnityEngine;

public class logMgr
{
    public static void log(string msg)
    {
        Debug.Log(msg);
    }
}
