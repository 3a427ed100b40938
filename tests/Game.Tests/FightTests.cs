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

    /// <summary>Plays P1 with the remote: Return to serve, Return when the ball comes near.</summary>
    void Bot(float seconds, bool trace)
    {
        int cool = 0;
        string last = ""; bool wasMove = false; int hits = 0; CurServerType lastSrv = 0;
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            var gm = GameMgr.instance; var b = GameMgr.Ball;
            var p1 = gm.P1?.GetComponent<P1Controller>();
            if (p1 == null) continue;
            string s = $"{St(p1)} {St(gm.PC1?.GetComponent<PC1Controller>())} srv {b.CurServer} {gm.PlayerScore}-{gm.RivalScore}";
            if (trace && s != last) output.WriteLine($"{Time.time:0.00} {s} ball {b.transform.position} plc {b.Placement} p1 {gm.P1.position} pc {gm.PC1?.position}");
            last = s;
            if (wasMove && !b.IsMove && gm.IsBoutEnd) output.WriteLine($"{Time.time:0.00} LAND by {b.CurServer} at {b.transform.position} plc {b.Placement} hits {hits} -> {gm.PlayerScore}-{gm.RivalScore} win {GameMgr.currBoutWin}");
            if (b.CurServer != lastSrv) hits++;
            if (!b.IsMove && gm.IsBoutEnd) hits = 0;
            lastSrv = b.CurServer; wasMove = b.IsMove;
            if (cool > 0) { if (--cool == 28) Input.Release(KeyCode.Return); continue; }
            Vector3 d = b.transform.position - gm.P1.position;
            bool serve = p1.isReadyFaQiuState;
            bool hit = b.IsMove && b.CurServer == CurServerType.rival && Mathf.Abs(d.z) <= 1.4f && b.transform.position.y <= 1.9f;
            if (serve || hit) { Input.Press(KeyCode.Return); cool = 30; }
        }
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
    [Fact]
    public void Scratch()
    {
        Harness.Boot(gamepad: GamepadType.PC);
        Harness.Run(2.2f);
        GameMgr.gameModel = GameModel.P1vsPC;
        GameMgr.p1Name = "Girl"; GameMgr.pc1Name = "Lad";
        SceneManager.LoadScene("Fight");
        Harness.Run(1.5f);
        Harness.Press(KeyCode.Return);
        Bot(300, false);
        foreach (var l in Harness.Log) if (!l.StartsWith("Sound: Step")) output.WriteLine(l);
    }
}
