// Drives the real scenes through the stand-in engine: boots it, steps frames, presses keys and
// keeps the output lines. The engine is one world per process, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    public static readonly List<string> Log = new List<string>();
    static List<(FieldInfo field, object value)> statics;

    /// <summary>The game keeps state in statics across scenes; each test starts from their first values.</summary>
    static void ResetStatics()
    {
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(GameMgr).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        statics.Add((f, f.GetValue(null) is System.Collections.IList l && !(l is Array) ? new System.Collections.ArrayList(l) : f.GetValue(null)));
            }
        }
        foreach (var (f, v) in statics)
        {
            if (v is System.Collections.ArrayList items && f.GetValue(null) is System.Collections.IList list)
            {
                list.Clear();
                foreach (object x in items) list.Add(x);
            }
            else f.SetValue(null, v);
        }
        com.holyblade.CyberSdk.DeviceMessage.m_instance = new com.holyblade.CyberSdk.DeviceMessage();
    }

    /// <summary>Boots scene 0 as a fresh start; firstLoad false boots it as a return to Begin.</summary>
    public static void Boot(bool firstLoad = true, GamepadType gamepad = GamepadType.None)
    {
        Engine.DataRoot = AppContext.BaseDirectory;
        Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Engine.Output = line => Log.Add(line);
        Log.Clear();
        ResetStatics();
        SetStatic(typeof(BeginBootstrap), "open", !firstLoad);
        UnityEngine.Random.InitState(7);
        Engine.Boot();
        Singleton<keyMgr>.instance.gamepadType = gamepad;
    }

    public static void SetStatic(Type type, string field, object value) =>
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);

    public static void Run(float seconds) => Engine.Run(seconds);

    /// <summary>Presses a key for one frame, releases it, and runs a few frames more.</summary>
    public static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
        Input.Release(key);
        Engine.Run(0.1f);
    }

    public static bool Logged(string text) => Log.Exists(l => l.Contains(text));

    public static T Screen<T>(string name) where T : BaseUI => (T)BaseUI.getMe(name);
}
