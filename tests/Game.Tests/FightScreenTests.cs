// The match screens in the Fight scene: the pre-match screens (UI_wait1, UI_wait2), pausing in a
// match (UI_Fight) and the result screen (UI_Resaultone). Matches and scoring: FightTests.
using com.holyblade.CyberSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact enters the Fight scene, drives its screens with keyboard keys or the motion gamepad's
/// keys sent through DeviceMessage, and checks screen children by path and Harness log entries.
/// </summary>
public class FightScreenTests
{
    /// <summary>Boots, then enters the Fight scene with the fighters chosen as the Main screens leave them.</summary>
    static void Fight(GameModel mode, GamepadType pad = GamepadType.PC, string p2 = "Sister")
    {
        Harness.Boot(gamepad: pad);
        // 2.2 s passes the Begin scene's splash before the Fight scene is loaded.
        Harness.Run(2.2f);
        GameMgr.gameModel = mode;
        GameMgr.p1Name = "Girl"; GameMgr.p2Name = p2; GameMgr.pc1Name = "Lad"; GameMgr.pc2Name = "Uncle";
        // The log is cleared before each load, so Logged and NoErrors see only this scene's
        // entries, even when one fact calls Fight twice.
        Harness.Log.Clear();
        SceneManager.LoadScene("Fight");
        Harness.Run(0.5f);
    }

    /// <summary>The motion gamepad's A key of the left hand (P1): Return for the screens.</summary>
    static void PadA()
    {
        // Device 2, key 130 pressed down; 0.1 s lets the screens handle it.
        DeviceMessage.m_instance.Key(2, 130, true);
        Harness.Run(0.1f);
    }

    /// <summary>
    /// The null-conditional yields null once a screen has closed, which the facts check with Null
    /// and NotNull.
    /// </summary>
    static Transform Open(string name) => BaseUI.getMe(name)?.transform;
    static string Text(Transform t, string path) => t.Find(path).GetComponent<Text>().text;
    static bool Shown(Transform t, string path) => t.Find(path).gameObject.activeSelf;
    /// <summary>No script (the screens' lookups included) threw along the way.</summary>
    static void NoErrors() => Assert.DoesNotContain(Harness.Log, l => l.StartsWith("Exception"));

    [Fact]
    public void PreMatchShowsTheFightersAndReturnAfterOneSecondStartsTheMatch()
    {
        Fight(GameModel.P1vsPC);
        Transform w = Open("UI_wait1");
        // Left shows p1 "Girl" and right shows pc1 "Lad"; each avatar holds one child per fighter
        // and only the chosen one is shown.
        Assert.Equal("绘梨衣", Text(w, "Img_AvatarL/Text_NameL"));
        Assert.Equal("池    助", Text(w, "Img_AvatarR/Text_NameR"));
        Assert.True(Shown(w, "Img_AvatarL/Girl") && Shown(w, "Img_AvatarR/Lad"));
        // The duikang element is hidden in single mode and shown in P1vsP2.
        Assert.False(Shown(w, "Img_AvatarL/Lad") || Shown(w, "Img_AvatarR/Girl") || Shown(w, "duikang"));
        // Too early, so it is ignored; 0.5 s more makes a full second since the scene loaded.
        Harness.Press(KeyCode.Return);
        Assert.NotNull(Open("UI_wait1"));
        Harness.Run(0.5f);
        Assert.True(Shown(w, "GoOn_RC") && !Shown(w, "GoOn"));   // the remote's prompt alone
        // The left avatar has come to rest at x 678.
        Assert.Equal(678f, w.Find("Img_AvatarL").position.x, 1);
        Harness.Press(KeyCode.Return);
        Assert.Null(Open("UI_wait1"));
        Assert.NotNull(Open("UI_Fight"));
        Assert.True(Harness.Logged("GameStart"));
        // The match starts with P1 at the right serve point.
        Assert.Equal(GameMgr.PlayerRightFaQiuPoint, GameMgr.instance.P1.position);
        NoErrors();
    }

    [Fact]
    public void PreMatchScreensOfTheOtherModesShowTheirFighters()
    {
        Fight(GameModel.P1vsP2, GamepadType.Kinect, p2: "Uncle");
        Transform w = Open("UI_wait1");
        // In P1vsP2 the right side shows p2 ("Uncle") instead of pc1, tagged "2p".
        Assert.Equal("风墨离", Text(w, "Img_AvatarR/Text_NameR"));
        Assert.Equal("2p", Text(w, "Img_AvatarR/Text_NameR/Com"));
        Assert.True(Shown(w, "Img_AvatarR/Uncle") && Shown(w, "duikang"));
        Assert.False(Shown(w, "Img_AvatarR/Lad") || Shown(w, "text"));

        Fight(GameModel.P1orP2vsPC, GamepadType.Kinect);
        // Doubles uses UI_wait2, filled left, left 2, right, right 2 from p1, p2, pc1, pc2.
        w = Open("UI_wait2");
        Assert.Equal(new[] { "绘梨衣", "姬玉露", "池    助", "风墨离" },
            new[] { Text(w, "Img_AvatarL/Text_NameL"), Text(w, "Img_AvatarL2/Text_NameL2"), Text(w, "Img_AvatarR/Text_NameR"), Text(w, "Img_AvatarR2/Text_NameR2") });
        Assert.True(Shown(w, "Img_AvatarL/Girl") && Shown(w, "Img_AvatarL2/Sister") && Shown(w, "Img_AvatarR/Lad") && Shown(w, "Img_AvatarR2/Uncle"));
        Assert.False(Shown(w, "Img_AvatarL2/Girl") || Shown(w, "Img_AvatarR2/Lad"));
        // The first A comes within the 1 s lock and is ignored; after 1 s the second one starts
        // the match.
        PadA();
        Assert.NotNull(Open("UI_wait2"));
        Harness.Run(1f);
        PadA();
        Assert.Null(Open("UI_wait2"));
        Assert.NotNull(Open("UI_Fight"));
        NoErrors();
    }

    [Fact]
    public void EscapeOnThePreMatchScreenAsksToReturnToMain()
    {
        Fight(GameModel.P1vsPC);
        // Escape is dropped within the screen's first moments as well; after 0.5 s more it opens
        // the prompt.
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Harness.Run(0.5f);
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);   // answered by the notice, not the screen beneath
        // Confirming goes through UI_Loading; the waiting screen closes without starting a match,
        // and Main loads within 1 s.
        Assert.NotNull(Open("UI_Loading"));
        Assert.Null(Open("UI_wait1"));
        Assert.False(Harness.Logged("GameStart"));
        Harness.Run(1f);
        Assert.True(Harness.Logged("Scene loaded: Main"));

        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Open("UI_Notice"));
        // Declining closes only the prompt, so the Return that follows starts the match and Main
        // never loads.
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Harness.Press(KeyCode.Return);
        Assert.True(Harness.Logged("GameStart"));
        Assert.False(Harness.Logged("Scene loaded: Main"));
    }

    [Fact]
    public void ResultReturnGoesToThePodiumAndStartsARematch()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        GameMgr gm = GameMgr.instance;
        // Ten points for the player: one more point can end the match.
        gm.playerScore = 10;
        // P1 serves whenever ready until the match ends (at 11-0 if the serve wins, later if not).
        for (int i = 0; i < 60 * 120 && Open("UI_Resaultone") == null; i++)
        {
            // One frame at a time, pressing Return whenever P1 is ready to serve; the loop stops
            // after 7200 frames or once the result screen opens.
            Engine.Frame();
            if (gm.P1.GetComponent<P1Controller>().isReadyFaQiuState) Harness.Press(KeyCode.Return);
        }
        Harness.Run(0.1f);
        Transform r = Open("UI_Resaultone");
        Assert.Null(Open("UI_Fight"));
        // The winner is read back from gameOverWin and must agree with the totals and with the
        // panel shown.
        bool won = GameMgr.gameOverWin == CurrBoutWin.player;
        Assert.Equal(won, gm.PlayerScore > gm.RivalScore);
        Assert.Equal(won, Shown(r, "Resault/LeftWin"));
        Assert.Equal(!won, Shown(r, "Resault/LeftLose"));
        string panel = won ? "Resault/LeftWin/" : "Resault/LeftLose/";
        // Single mode shows P1 against COM1, never RivalP2.
        Assert.True(Shown(r, panel + "P1") && Shown(r, panel + "COM1") && !Shown(r, panel + "RivalP2"));
        Assert.True(Shown(r, "Img_AvatarL/Girl") && Shown(r, "Img_AvatarR/Lad") && !Shown(r, "Img_AvatarR/Girl"));
        Assert.Equal(gm.PlayerScore.ToString(), Text(r, "LeftScore"));
        Assert.Equal(gm.RivalScore.ToString(), Text(r, "RightScore"));
        // The result screen plays the results music.
        Assert.True(Harness.Logged("Sound: bgm_Results"));

        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Open("UI_Notice"));
        // Declining the prompt leaves the result screen open.
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Open("UI_Resaultone"));
        Harness.Press(KeyCode.Return);
        Assert.True(Harness.Logged("GoPodium"));
        Assert.Null(Open("UI_Resaultone"));
        Assert.NotNull(Open("UI_wait1"));
        // The rematch starts from zero scores and zero energy on both sides.
        Assert.Equal((0, 0, 0f, 0f), (gm.PlayerScore, gm.RivalScore, GameMgr.p1Energy, GameMgr.pc1Energy));
        Harness.Run(1f);
        Harness.Press(KeyCode.Return);
        Transform f = Open("UI_Fight");
        // Both score displays on the fight screen begin at 0.
        Assert.Equal(("0", "0"), (Text(f, "FightContent/SingleScore/PlayerScore/Score"), Text(f, "Scoreboard/OneSelf")));
        Assert.Equal(2, Harness.Log.FindAll(l => l == "GameStart").Count);
        NoErrors();
    }

    /// <summary>Starts the match with the left hand's A, then ends a bout won by this side as a landing does, one point before the end.</summary>
    static Transform EndAt(int player, int rival, CurrBoutWin win)
    {
        Harness.Run(0.6f);
        PadA();
        GameMgr gm = GameMgr.instance;
        (gm.playerScore, gm.rivalScore) = (player, rival);
        // Sets the bout's winner, then ends the bout; CurrBoutEnd adds the point, so 5–10 won by
        // the rival becomes 5–11, and 11–10 won by the player becomes 12–10.
        gm.UpdateCurrBoutWin(win);
        gm.CurrBoutEnd();
        // Waits up to 600 frames for the result screen.
        for (int i = 0; i < 60 * 10 && Open("UI_Resaultone") == null; i++) Engine.Frame();
        Harness.Run(0.1f);
        return Open("UI_Resaultone");
    }

    [Fact]
    public void ResultShowsTheSidesOfEachMode()
    {
        Fight(GameModel.P1vsP2, GamepadType.Kinect, p2: "Uncle");
        Transform r = EndAt(5, 10, CurrBoutWin.rival);
        Assert.True(Shown(r, "Resault/LeftLose") && !Shown(r, "Resault/LeftWin"));
        // P1vsP2 pairs P1 with RivalP2 and hides COM1.
        Assert.True(Shown(r, "Resault/LeftLose/P1") && Shown(r, "Resault/LeftLose/RivalP2") && !Shown(r, "Resault/LeftLose/COM1"));
        Assert.True(Shown(r, "Img_AvatarR/Uncle") && !Shown(r, "Img_AvatarR/Lad"));
        Assert.Equal(("5", "11"), (Text(r, "LeftScore"), Text(r, "RightScore")));

        Fight(GameModel.P1orP2vsPC, GamepadType.Kinect);
        r = EndAt(11, 10, CurrBoutWin.player);
        Assert.True(Shown(r, "Resault/LeftWin") && !Shown(r, "Resault/LeftLose"));
        // Doubles shows all four badges on the winning panel.
        foreach (string side in new[] { "P1", "P2", "COM1", "COM2" }) Assert.True(Shown(r, "Resault/LeftWin/" + side));
        Assert.Equal(("12", "10"), (Text(r, "LeftScore"), Text(r, "RightScore")));
        Assert.True(Shown(r, "Img_AvatarL/Girl") && Shown(r, "Img_AvatarL2/Sister") && Shown(r, "Img_AvatarR/Lad") && Shown(r, "Img_AvatarR2/Uncle"));
        // A on the result screen leads doubles back to UI_wait2.
        PadA();
        Assert.NotNull(Open("UI_wait2"));
        NoErrors();
    }

    [Fact]
    public void ScoreboardFlashesOnlyTheSideThatScored()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        Transform f = Open("UI_Fight");
        // The scoreboard stays hidden until a point is scored.
        Assert.False(Shown(f, "Scoreboard"));
        GameMgr.instance.UpdateCurrBoutWin(CurrBoutWin.rival);
        GameMgr.instance.CurrBoutEnd();
        // The in-match score updates at once; the scoreboard's own numbers follow later.
        Assert.Equal(("0", "1"), (Text(f, "FightContent/SingleScore/PlayerScore/Score"), Text(f, "FightContent/SingleScore/RivalScore/Score")));
        // Only the scorer's mask is shown: Maskduifang for the rival's point.
        Assert.True(Shown(f, "Scoreboard") && Shown(f, "Scoreboard/Maskduifang") && !Shown(f, "Scoreboard/Maskwofang"));
        // Still the old 0 at this moment; after 0.25 s it reads 1.
        Assert.Equal("0", Text(f, "Scoreboard/Competitor"));
        Harness.Run(0.25f);
        Assert.Equal(("0", "1"), (Text(f, "Scoreboard/OneSelf"), Text(f, "Scoreboard/Competitor")));
        Harness.Run(0.3f);
        // About 0.55 s in, the mask is gone, and when the next bout starts the scoreboard hides.
        Assert.False(Shown(f, "Scoreboard/Maskduifang"));
        Harness.Run(1.6f);   // the next bout
        Assert.False(Shown(f, "Scoreboard"));
        NoErrors();
    }

    [Fact]
    public void EnergyBarTakesTheColourOfItsQuarterAndDrainsWhenSpent()
    {
        Fight(GameModel.P1vsPC);
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        UI_Fight ui = UI_Fight.GetMe();
        Image bar = ui.transform.Find("FightContent/PlayerDownEnergyBar/EnergyBar/Bar").GetComponent<Image>();
        var seen = new System.Collections.Generic.List<Color>();
        // Four values giving four distinct colours; 1 is not coloured like 0.99.
        foreach (float e in new[] { 0.2f, 0.3f, 0.99f, 1f })
        {
            GameMgr.p1Energy = e;
            ui.DisplayP1EnergyBar();
            // 0.35 s lets the fill reach the new value.
            Harness.Run(0.35f);
            Assert.Equal(e, bar.fillAmount, 3);
            Assert.DoesNotContain(bar.color, seen);
            seen.Add(bar.color);
        }
        GameMgr.p1Energy = 0.4f;
        // The colour changes as soon as the bar is redrawn: 0.4 takes the colour 0.3 got, before
        // the fill has moved.
        ui.DisplayP1EnergyBar();
        Assert.Equal(seen[1], bar.color);
        Harness.Run(0.35f);
        // Spending P1's energy drains the bar to 0 within 0.55 s.
        GameMgr.instance.UserEnergy(RoleType.p1);
        Harness.Run(0.55f);
        Assert.Equal(0f, bar.fillAmount);
    }
}
