using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class FightTests
{
    readonly ITestOutputHelper output;
    public FightTests(ITestOutputHelper o) { output = o; }

    static string St(object c)
    {
        if (c == null || !(UnityEngine.Object)c) return "x";
        var f = c.GetType().GetField("_stateMachine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(c);
        if (f == null) return "-";
        return f.GetType().GetField("m_currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f).GetType().Name.Replace("State","");
    }

    /// <summary>Plays the human side: serves when ready, swings (or Return) when the ball comes near.</summary>
    void Bot(float seconds, bool trace)
    {
        var pad = com.holyblade.CyberSdk.DeviceMessage.m_instance;
        bool keys = Singleton<keyMgr>.instance.gamepadType == GamepadType.PC;
        int cool1 = 0, cool2 = 0;
        string last = ""; bool wasMove = false;
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            if (keys && cool1 == 28) Input.Release(KeyCode.Return);
            if (cool1 > 0) cool1--;
            if (cool2 > 0) cool2--;
            var gm = GameMgr.instance; var b = GameMgr.Ball;
            if (gm.P1 == null || b == null) continue;
            var p1 = gm.P1.GetComponent<P1Controller>();
            var p2 = gm.P2 ? gm.P2.GetComponent<P2Controller>() : null;
            string s = $"{St(p1)} {St(p2)} {St(gm.PC1?.GetComponent<PC1Controller>())} {St(gm.PC2?.GetComponent<PC2Controller>())} srv {b.CurServer} {gm.PlayerScore}-{gm.RivalScore}";
            if (trace && s != last) output.WriteLine($"{Time.time:0.00} {s} ball {b.transform.position} plc {b.Placement} p1 {gm.P1.position} p2 {gm.P2?.position} pc {gm.PC1?.position} pc2 {gm.PC2?.position}");
            last = s;
            if (wasMove && !b.IsMove && gm.IsBoutEnd) output.WriteLine($"{Time.time:0.00} LAND by {b.CurServer} at {b.transform.position} plc {b.Placement} -> {gm.PlayerScore}-{gm.RivalScore} win {GameMgr.currBoutWin}");
            wasMove = b.IsMove;
            if (cool1 == 0 && (p1.isReadyFaQiuState || Near(b, gm.P1, CurServerType.rival)))
            {
                cool1 = 30;
                if (keys) Input.Press(KeyCode.Return); else pad.Swing(false, b.transform.position.x < gm.P1.position.x, 40);
            }
            var p2side = GameMgr.gameModel == GameModel.P1vsP2 ? CurServerType.player : CurServerType.rival;
            if (p2 != null && cool2 == 0 && (p2.isReadyFaQiuState || Near(b, gm.P2, p2side)))
            {
                cool2 = 30;
                pad.Swing(true, b.transform.position.x < gm.P2.position.x, 40);
            }
        }
    }

    static bool Near(BallController b, Transform p, CurServerType from)
    {
        Vector3 d = b.transform.position - p.position;
        return b.IsMove && b.CurServer == from && Mathf.Abs(d.z) <= 1.4f && Mathf.Abs(d.x) <= 1.5f && b.transform.position.y <= 1.9f;
    }

    [Theory]
    [InlineData(0f, 0f, -0.5f)]
    [InlineData(0f, 0f, -0.8f)]
    [InlineData(0f, 0.2f, -1.2f)]
    public void Cam(float x, float y, float z)
    {
        Harness.Boot(gamepad: GamepadType.PC);
        Harness.Run(2.2f);
        GameMgr.gameModel = GameModel.P1vsPC;
        GameMgr.p1Name = "Girl"; GameMgr.pc1Name = "Lad";
        SceneManager.LoadScene("Fight");
        Harness.Run(0.5f);
        GameMgr.CameraLookAtPoint = new Vector3(x, y, z);
        Harness.Run(1f);
        Harness.Press(KeyCode.Return);
        Bot(200, false);
        output.WriteLine($"{y} {z}: MoveToball {Harness.Log.FindAll(l => l.Contains("MoveToball")).Count} score {GameMgr.instance.PlayerScore}-{GameMgr.instance.RivalScore}");
    }
    [Theory]
    [InlineData(GameModel.P1vsPC, GamepadType.PC)]
    [InlineData(GameModel.P1vsP2, GamepadType.Kinect)]
    [InlineData(GameModel.P1orP2vsPC, GamepadType.Kinect)]
    public void Scratch(GameModel m, GamepadType g)
    {
        Harness.Boot(gamepad: g);
        Harness.Run(2.2f);
        GameMgr.gameModel = m;
        GameMgr.p1Name = "Girl"; GameMgr.pc1Name = "Lad"; GameMgr.p2Name = "Uncle"; GameMgr.pc2Name = "Sister";
        SceneManager.LoadScene("Fight");
        Harness.Run(1.5f);
        if (g == GamepadType.PC) Harness.Press(KeyCode.Return); else { com.holyblade.CyberSdk.DeviceMessage.m_instance.Key(1, 130, true); Harness.Run(0.1f); }
        output.WriteLine("MODE " + m);
        Bot(300, m == GameModel.P1vsP2);
        foreach (var l in Harness.Log) if (!l.StartsWith("Sound: Step")) output.WriteLine(l);
    }
}
