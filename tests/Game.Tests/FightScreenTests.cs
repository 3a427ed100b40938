// The match screens in the Fight scene: the pre-match screens (UI_wait1, UI_wait2), pausing in a
// match (UI_Fight), and the result screen (UI_Resaultone). Matches and scoring: FightTests.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FightScreenTests
{
    /// <summary>Boots, then enters the Fight scene with the fighters chosen as the Main screens leave them.</summary>
    static void Fight(GameModel mode, string p1 = "Girl", string p2 = "Sister", string pc1 = "Lad", string pc2 = "Uncle")
    {
        Harness.Boot(gamepad: GamepadType.PC);
        Harness.Run(2.2f);
        GameMgr.gameModel = mode;
        GameMgr.p1Name = p1; GameMgr.p2Name = p2; GameMgr.pc1Name = pc1; GameMgr.pc2Name = pc2;
        Harness.Log.Clear();
        SceneManager.LoadScene("Fight");
        Harness.Run(0.5f);
    }

    static Transform Open(string name) => BaseUI.getMe(name)?.transform;
    static string Text(Transform t, string path) => t.Find(path).GetComponent<Text>().text;
    static bool Shown(Transform t, string path) => t.Find(path).gameObject.activeSelf;

    [Fact]
    public void PreMatchShowsTheFightersAndReturnAfterOneSecondStartsTheMatch()
    {
        Fight(GameModel.P1vsPC);
        Transform w = Open("UI_wait1");
        Assert.Equal("绘梨衣", Text(w, "Img_AvatarL/Text_NameL"));
        Assert.Equal("池    助", Text(w, "Img_AvatarR/Text_NameR"));
        Assert.True(Shown(w, "Img_AvatarL/Girl") && Shown(w, "Img_AvatarR/Lad"));
        Assert.False(Shown(w, "Img_AvatarL/Lad") || Shown(w, "Img_AvatarR/Girl") || Shown(w, "duikang"));
        Harness.Press(KeyCode.Return);
        Assert.NotNull(Open("UI_wait1"));
        Assert.False(Harness.Logged("GameStart"));
        Harness.Run(0.5f);
        Assert.True(Shown(w, "GoOn"));
        Assert.Equal(-282f, w.Find("Img_AvatarL").localPosition.x, 1);
        Harness.Press(KeyCode.Return);
        Assert.Null(Open("UI_wait1"));
        Assert.NotNull(Open("UI_Fight"));
        Assert.True(Harness.Logged("GameStart"));
    }

    [Fact]
    public void PreMatchScreensOfTheOtherModesShowTheirFighters()
    {
        Fight(GameModel.P1vsP2, p2: "Uncle");
        Transform w = Open("UI_wait1");
        Assert.Equal("风墨离", Text(w, "Img_AvatarR/Text_NameR"));
        Assert.Equal("2p", Text(w, "Img_AvatarR/Text_NameR/Com"));
        Assert.True(Shown(w, "Img_AvatarR/Uncle") && Shown(w, "duikang"));
        Assert.False(Shown(w, "Img_AvatarR/Lad") || Shown(w, "text"));

        Fight(GameModel.P1orP2vsPC);
        w = Open("UI_wait2");
        Assert.Equal(new[] { "绘梨衣", "姬玉露", "池    助", "风墨离" },
            new[] { Text(w, "Img_AvatarL/Text_NameL"), Text(w, "Img_AvatarL2/Text_NameL2"), Text(w, "Img_AvatarR/Text_NameR"), Text(w, "Img_AvatarR2/Text_NameR2") });
        Assert.True(Shown(w, "Img_AvatarL/Girl") && Shown(w, "Img_AvatarL2/Sister") && Shown(w, "Img_AvatarR/Lad") && Shown(w, "Img_AvatarR2/Uncle"));
        Assert.False(Shown(w, "Img_AvatarL2/Girl") || Shown(w, "Img_AvatarR2/Lad"));
        Harness.Run(1f);
        Harness.Press(KeyCode.Return);
        Assert.Null(Open("UI_wait2"));
        Assert.NotNull(Open("UI_Fight"));
    }

    [Fact]
    public void EscapeOnThePreMatchScreenAsksToReturnToMain()
    {
        Fight(GameModel.P1vsPC);
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Harness.Run(0.5f);
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Open("UI_Notice"));
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Assert.NotNull(Open("UI_wait1"));
        Harness.Press(KeyCode.Return);
        Assert.True(Harness.Logged("GameStart"));
        Assert.False(Harness.Logged("Scene loaded: Main"));
    }

    [Fact]
    public void ReturnOnTheNoticeLeavesThePreMatchScreenForMain()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.Null(Open("UI_wait1"));
        Assert.NotNull(Open("UI_Loading"));
        Harness.Run(1f);
        Assert.True(Harness.Logged("Scene loaded: Main"));
        Assert.False(Harness.Logged("GameStart"));
    }

    [Fact]
    public void EscapeInAMatchPausesAndReturnGoesToMain()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        Harness.Run(0.5f);
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Open("UI_Notice"));
        Assert.Equal(0f, Time.timeScale);
        float t = Time.time;
        Harness.Run(1f);
        Assert.Equal(t, Time.time);
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Open("UI_Fight"));
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Open("UI_Fight"));
        Harness.Run(1f);
        Assert.True(Harness.Logged("Scene loaded: Main"));
    }

    [Fact]
    public void ZResultScratch()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        GameMgr.instance.rivalScore = 10;
        Harness.Run(1.6f);
        Harness.Press(KeyCode.Return);
        for (int i = 0; i < 60 * 30 && Open("UI_Resaultone") == null; i++) Engine.Frame();
        Harness.Run(0.2f);
        System.IO.File.WriteAllLines("/tmp/fs_log.txt", Harness.Log.FindAll(l => !l.StartsWith("Sound: Step")));
        Assert.NotNull(Open("UI_Resaultone"));
    }
}
