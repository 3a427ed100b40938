// The host's console program: boots the stand-in engine on scene 0, then reads commands line by
// line (keys, wait, show, quit, the gamepad's doings) and prints what happened after each.
using System;
using System.Collections.Generic;
using System.Linq;
using com.holyblade.CyberSdk;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const int SettleFrames = 6;
    static readonly List<GameObject> screens = new List<GameObject>();   // open screens, oldest first

    static void Main()
    {
        Engine.DataRoot = AppContext.BaseDirectory;
        Engine.Output = Print;
        bool echo = Console.IsInputRedirected;
        Engine.Boot();
        Frames(SettleFrames);
        Report();
        string line;
        while (!Engine.QuitRequested && (echo || Prompt()) && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Flush();
            if (echo) Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                if (line == "show") Show();
                else { Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); Report(); }
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + line + "  (" + e.Message + ")");
            }
        }
    }

    static bool Prompt() { Console.Write("> "); return true; }

    static string lastLine;
    static int repeats;

    /// <summary>Prints a log line with the game time; a run of the same line is folded into a count.</summary>
    static void Print(string line)
    {
        if (line == lastLine) { repeats++; return; }
        Flush();
        lastLine = line;
        Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + line);
    }

    static void Flush()
    {
        if (repeats > 0) Console.WriteLine("  (x" + repeats + " more, to " + Time.time.ToString("0.00") + ")");
        repeats = 0;
        lastLine = null;
    }

    static void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(); }

    static void Do(string[] w)
    {
        DeviceMessage pad = DeviceMessage.m_instance;
        switch (w[0])
        {
            case "wait": Engine.Run(float.Parse(w[1])); return;
            case "connect": pad.SetConnected(true); break;
            case "disconnect": pad.SetConnected(false); break;
            case "pad": pad.Key(int.Parse(w[1]), int.Parse(w[2]), w[3] == "1"); break;
            case "stick": pad.Touch(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3])); break;
            case "swing": pad.Swing(Pick(w[1], "red", "blue"), Pick(w[2], "left", "right"), int.Parse(w[3])); break;
            case "battery": pad.Battery(int.Parse(w[1]), int.Parse(w[2])); break;
            case "module": pad.Module(int.Parse(w[1])); break;
            default:
                string name = Enum.GetNames(typeof(KeyCode)).FirstOrDefault(n => string.Equals(n, w[0], StringComparison.OrdinalIgnoreCase))
                    ?? throw new FormatException("unknown command");
                KeyCode k = Enum.Parse<KeyCode>(name);
                Input.Press(k);
                Input.Release(k);
                break;
        }
        Frames(SettleFrames);
    }

    static bool Pick(string word, string yes, string no) =>
        word == yes ? true : word == no ? false : throw new FormatException(yes + " or " + no);

    /// <summary>The game's open screens, oldest first.</summary>
    static List<GameObject> OpenScreens() =>
        uiMgr.getMe().uiList.Where(ui => ui != null).Select(ui => ui.gameObject).ToList();

    /// <summary>Screens opened and closed since the last report, and the top screen's current button.</summary>
    static void Report()
    {
        Flush();
        List<GameObject> now = OpenScreens();
        List<GameObject> closed = screens.Where(s => !now.Contains(s)).ToList();
        List<GameObject> opened = now.Where(s => !screens.Contains(s)).ToList();
        screens.RemoveAll(closed.Contains);
        screens.AddRange(opened);
        foreach (GameObject s in closed) Console.WriteLine("  closed: " + s.name);
        foreach (GameObject s in opened) Console.WriteLine("  opened: " + s.name);
        Console.WriteLine("  button: " + CurrentButton());
    }

    static string CurrentButton()
    {
        GameObject top = screens.LastOrDefault();
        if (top == null) return "(no screen)";
        Button b = top.GetComponent<BaseUI>().GetCurButton();
        return b ? top.name + " / " + Path(b.transform, top.transform) : top.name + " / (none)";
    }

    static void Show()
    {
        Report();
        Console.WriteLine("  screens: " + (screens.Count == 0 ? "(none)" : string.Join(", ", screens.Select(s => s.name))));
        foreach (GameObject go in Engine.AllObjects.Where(g => g.activeInHierarchy))
            foreach (Text t in go.GetComponents<Text>())
                if (t.enabled) Console.WriteLine("  text " + Path(go.transform, null) + ": \"" + t.text.Replace("\n", "\\n") + "\"");
    }

    static string Path(Transform t, Transform root)
    {
        string p = t.name;
        for (Transform a = t.parent; a != null && a != root; a = a.parent) p = a.name + "/" + p;
        return p;
    }
}
