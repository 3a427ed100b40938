// The screens only a call opens (UI_ReadyFight, UI_Results, UI_ShowTip, UI_Explain(_RC), UI_Role)
// and the library parts no scene places (MyFramwork, Mono, UIDescription, SmoothFollow, scaleBone),
// each driven from its public call in a running game.
using System.Collections.Generic;
using MyFramwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact boots a game through Harness, opens one screen through its static ShowOrHide (or
/// builds one component by hand), drives it with Harness.Press and Harness.Run, then reads the
/// screen's hierarchy by child path.
/// </summary>
public class CallOnlyTests
{
    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child counts as shown even while a parent is
    /// hidden; a wrong path makes Find return null and the lookup throws, failing the fact.
    /// </summary>
    static bool Shown(BaseUI ui, string path) => ui.transform.Find(path).gameObject.activeSelf;
    /// <summary>
    /// The path must end at an object carrying a Text component, otherwise GetComponent yields null
    /// and reading text throws.
    /// </summary>
    static string TextAt(BaseUI ui, string path) => ui.transform.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// A screen counts as open while BaseUI.getMe finds it by name, so after a close this returns
    /// false.
    /// </summary>
    static bool Open(string name) => BaseUI.getMe(name) != null;

    /// <summary>Boots to the Begin scene's first screen, sets the game's state, then opens the screen on top.</summary>
    static void BootAndOpen(System.Action<bool> showOrHide, GamepadType gamepad, System.Action setup = null)
    {
        Harness.Boot(gamepad: gamepad);
        // The optional setup runs after boot and before the screen opens, so values it sets (mode,
        // battery levels, key mode) are already in place when ShowOrHide(true) reads them.
        setup?.Invoke();
        Harness.Run(0.1f);
        showOrHide(true);
        // Gives the freshly opened screen 0.1 s of frames so its children are filled in before the
        // caller asserts.
        Harness.Run(0.1f);
    }

    /// <summary>Boots, goes to the Fight scene in the given mode with the given fighters and lets it settle.</summary>
    static void BootFight(GameModel model, string p1, string p2, string pc1, string pc2)
    {
        Harness.Boot(gamepad: GamepadType.PC);
        Harness.Run(2.1f);                  // past the Begin scene's splash
        // The mode and the four fighter names are static GameMgr fields, set before LoadScene so
        // the Fight scene finds them as it starts.
        GameMgr.gameModel = model;
        GameMgr.p1Name = p1; GameMgr.p2Name = p2; GameMgr.pc1Name = pc1; GameMgr.pc2Name = pc2;
        SceneManager.LoadScene("Fight");
        Harness.Run(0.5f);
    }

    // ---- UI_ReadyFight ----

    [Fact]
    public void ReadyFightShowsTheLineUpThenStartsTheMatchAfterTwoSeconds()
    {
        // Single mode uses only p1 and pc1; the null second names are never read here.
        BootFight(GameModel.P1vsPC, "Girl", null, "Uncle", null);
        UI_ReadyFight.ShowOrHide(true);
        Harness.Run(0.1f);
        var ui = UI_ReadyFight.GetMe();
        Assert.Equal("单人模式", TextAt(ui, "RankingBoard/Content/Title/ModelName"));
        // The slots show display names, while the icon sprite at the line below carries the
        // fighter's own name, here pc1 "Uncle".
        Assert.Equal("绘梨衣", TextAt(ui, "RankingBoard/Content/Athletes/Result_1P/Name"));
        Assert.Equal("风墨离", TextAt(ui, "RankingBoard/Content/Athletes/Result_2P/Name"));
        Assert.Equal("Uncle", ui.transform.Find("RankingBoard/Content/Athletes/Result_2P/Icon").GetComponent<Image>().sprite.name);
        Assert.True(Shown(ui, "RankingBoard/Content/Athletes/Result_2P/ImgPC1"));
        // The 2P badge and the third slot belong to doubles and stay hidden in single mode.
        Assert.False(Shown(ui, "RankingBoard/Content/Athletes/Result_2P/Img2P") || Shown(ui, "RankingBoard/Content/Athletes/Result_3P"));
        Assert.False(Shown(ui, "RankingBoard/GoOn"));
        Harness.Press(KeyCode.Escape);      // both keys are ignored for 2 s
        Harness.Press(KeyCode.Return);
        // Both early keys were dropped: the waiting screen is still up, and neither the return
        // prompt nor the fight screen opened.
        Assert.True(Open("UI_ReadyFight"));
        Assert.False(Open("UI_Notice") || Open("UI_Fight"));
        // Added to the earlier 0.1 s, this carries the screen past its 2 s lock, after which the
        // GoOn prompt appears and Return is taken.
        Harness.Run(1.8f);
        Assert.True(Shown(ui, "RankingBoard/GoOn"));
        Harness.Press(KeyCode.Return);
        Assert.False(Open("UI_ReadyFight"));
        Assert.True(Open("UI_Fight"));      // GameMgr.GameStart
        // The match start brings P1 into the active hierarchy.
        Assert.True(GameMgr.instance.P1.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ReadyFightFillsFourSlotsForDoublesAndEscapeAsksToReturn()
    {
        // Doubles uses all four names: p1 and p2 fill slots 1 and 2, pc1 and pc2 fill slots 3 and
        // 4.
        BootFight(GameModel.P1orP2vsPC, "Lad", "Sister", "Girl", "Uncle");
        UI_ReadyFight.ShowOrHide(true);
        // 2.1 s is past the 2 s lock, so the Escape below acts at once.
        Harness.Run(2.1f);
        var ui = UI_ReadyFight.GetMe();
        Assert.Equal("双打模式", TextAt(ui, "RankingBoard/Content/Title/ModelName"));
        // Doubles shows the 2P badge on slot 2 and opens a fourth slot.
        Assert.True(Shown(ui, "RankingBoard/Content/Athletes/Result_2P/Img2P") && Shown(ui, "RankingBoard/Content/Athletes/Result_4P"));
        Assert.Equal("池    助", TextAt(ui, "RankingBoard/Content/Athletes/Result_1P/Name"));
        Assert.Equal("姬玉露", TextAt(ui, "RankingBoard/Content/Athletes/Result_2P/Name"));
        Assert.Equal("绘梨衣", TextAt(ui, "RankingBoard/Content/Athletes/Result_3P/Name"));
        Assert.Equal("风墨离", TextAt(ui, "RankingBoard/Content/Athletes/Result_4P/Name"));
        // Escape opens UI_Notice with the return prompt rather than leaving directly.
        Harness.Press(KeyCode.Escape);
        Assert.Equal("要返回主界面吗?", TextAt(UI_Notice.GetMe(), "BG/Text"));
        Harness.Press(KeyCode.Return);      // the prompt's yes
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    // ---- UI_Results ----

    /// <summary>A match in the Fight scene, started from its waiting screen, with the given totals.</summary>
    static void PlayedMatch(GameModel model, int player, int rival, CurrBoutWin last)
    {
        // Every mode gets the same four names, so the doubles fact below can read pc2 "Uncle" off
        // the right side.
        BootFight(model, "Lad", "Girl", "Sister", "Uncle");
        // With the 0.5 s from BootFight this passes the waiting screen's 1 s lock, so the Return
        // starts the match.
        Harness.Run(0.6f);
        Harness.Press(KeyCode.Return);
        Harness.Run(1f);
        // The totals and the last bout's winner are written after the start, so the results screen
        // reads exactly these values.
        GameMgr.instance.playerScore = player;
        GameMgr.instance.rivalScore = rival;
        GameMgr.currBoutWin = last;
    }

    [Fact]
    public void ResultsShowTheTotalsThenReturnGoesToThePodiumAndARematch()
    {
        // 11 to 7 with the player taking the last bout: the left side should win.
        PlayedMatch(GameModel.P1vsP2, 11, 7, CurrBoutWin.player);
        UI_Results.ShowOrHide(true);
        // One frame lets the screen copy the totals into its texts.
        Harness.Run(Engine.FrameTime);
        var ui = UI_Results.GetMe();
        Assert.Equal("11", TextAt(ui, "Content/Score/Left"));
        Assert.Equal("7", TextAt(ui, "Content/Score/Right"));
        // The badges follow currBoutWin: player puts Win on the left and Lose on the right, rival
        // swaps them.
        Assert.True(Shown(ui, "Content/Score/LeftWinOrLose/Win") && Shown(ui, "Content/Score/RightWinOrLose/Lose"));
        Assert.False(Shown(ui, "Content/Score/LeftWinOrLose/Lose") || Shown(ui, "Content/Score/RightWinOrLose/Win"));
        Assert.Equal("对战模式", TextAt(ui, "Content/Title/ModelName"));
        // P1vsP2 uses the Single layout with the RightP2 badge; its right icon is p2Name, "Girl".
        Assert.True(Shown(ui, "Content/RoleInfo/Single") && Shown(ui, "Content/RoleInfo/Single/RightP2"));
        Assert.Equal("Girl", ui.transform.Find("Content/RoleInfo/Single/RightIcon").GetComponent<Image>().sprite.name);
        Assert.False(Shown(ui, "Content/RoleInfo/Double") || Shown(ui, "Content/RoleInfo/Single/RightPC1"));
        Harness.Press(KeyCode.Return);      // ignored for 0.5 s
        Assert.True(Open("UI_Results"));
        // With the frame and the press before it, this passes the 0.5 s lock, so GoOn shows.
        Harness.Run(0.4f);
        Assert.True(Shown(ui, "GoOn"));
        Harness.Press(KeyCode.Return);
        Assert.False(Open("UI_Results"));
        Assert.True(Harness.Logged("GoPodium"));
        // After GoPodium, P1 sits at a height of 100, and PlayerScore already reads 0 for the
        // rematch.
        Assert.Equal(100f, GameMgr.instance.P1.position.y, 2);   // off court until the rematch begins
        Assert.Equal(0, GameMgr.instance.PlayerScore);
        // The rematch goes back through UI_wait1; 1.1 s passes its 1 s lock before Return.
        Assert.True(Open("UI_wait1"));
        Harness.Run(1.1f);
        Harness.Press(KeyCode.Return);
        Assert.False(Open("UI_wait1"));
        // One GameStart for the first match and one for the rematch.
        Assert.Equal(2, Harness.Log.FindAll(l => l == "GameStart").Count);
    }

    [Fact]
    public void ResultsMarkTheRivalsWinInDoublesAndEscapeAsksAtOnce()
    {
        // 4 to 11 with the rival taking the last bout: the badges swap sides.
        PlayedMatch(GameModel.P1orP2vsPC, 4, 11, CurrBoutWin.rival);
        UI_Results.ShowOrHide(true);
        Harness.Run(Engine.FrameTime);
        var ui = UI_Results.GetMe();
        Assert.True(Shown(ui, "Content/Score/LeftWinOrLose/Lose") && Shown(ui, "Content/Score/RightWinOrLose/Win"));
        Assert.Equal("双打模式", TextAt(ui, "Content/Title/ModelName"));
        Assert.True(Shown(ui, "Content/RoleInfo/Double"));
        Assert.False(Shown(ui, "Content/RoleInfo/Single"));
        // Doubles puts pc2's icon in the RightPC2Icon slot, so the sprite is named "Uncle".
        Assert.Equal("Uncle", ui.transform.Find("Content/RoleInfo/Double/RightPC2Icon").GetComponent<Image>().sprite.name);
        Harness.Press(KeyCode.Escape);      // no delay on the way out
        Assert.True(Open("UI_Notice"));
        Harness.Press(KeyCode.Escape);      // the prompt's no
        Assert.False(Open("UI_Notice"));
        // The prompt can be reopened; confirming it this time loads Main.
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    // ---- UI_ShowTip ----

    [Fact]
    public void ShowTipPicksTheTipByModeAndReturnLoadsTheFight()
    {
        // P1vsP2 selects the TipDuizhan panel and hides TipSingle.
        BootAndOpen(UI_ShowTip.ShowOrHide, GamepadType.PC, () => GameMgr.gameModel = GameModel.P1vsP2);
        BaseUI ui = BaseUI.getMe("UI_ShowTip");
        Assert.True(Shown(ui, "TipDuizhan"));
        Assert.False(Shown(ui, "TipSingle"));
        // The tip is chosen when the screen opens, so the mode is changed between a hide and a
        // fresh show.
        UI_ShowTip.ShowOrHide(false);
        GameMgr.gameModel = GameModel.P1vsPC;
        UI_ShowTip.ShowOrHide(true);
        Harness.Run(0.1f);
        // Fetched again because reopening may hand back a different instance.
        ui = BaseUI.getMe("UI_ShowTip");
        Assert.True(Shown(ui, "TipSingle"));
        Assert.False(Shown(ui, "TipDuizhan"));
        Harness.Press(KeyCode.Escape);
        Assert.Equal("要返回主界面吗?", TextAt(UI_Notice.GetMe(), "BG/Text"));
        Harness.Press(KeyCode.Escape);      // no: the prompt closes, the tip stays
        Assert.False(Open("UI_Notice"));
        Assert.True(Open("UI_ShowTip"));
        // The fight scene reads these names as it loads, so they are set before Return loads it.
        GameMgr.p1Name = "Lad"; GameMgr.pc1Name = "Girl";
        Harness.Press(KeyCode.Return);
        Assert.Equal("Fight", SceneManager.GetActiveScene().name);
    }

    // ---- UI_Explain / UI_Explain_RC ----

    [Fact]
    public void ExplainWalksTheStepsThenPagesAndShowsTheCharge()
    {
        // The battery levels are set before opening so the screen reads them when it shows.
        BootAndOpen(UI_Explain.ShowOrHide, GamepadType.PC, () => { ShouBingSDK.leftGamepadBatteryLevel = 75; ShouBingSDK.rightGamepadBatteryLevel = 40; });
        var ui = UI_Explain.GetMe();
        Assert.Equal("75%", TextAt(ui, "Content/LeftBatteryLevel/TexDianLiang"));
        Assert.Equal("40%", TextAt(ui, "Content/RightBatteryLevel/TexDianLiang"));
        // The fill follows the level as a fraction of 100: 40 gives 0.4.
        Assert.Equal(0.4f, ui.transform.Find("Content/RightBatteryLevel/BatteryLevel/Dianliang").GetComponent<Image>().fillAmount, 3);
        // The first step, XvLi, lights three places at once: its About panel, its hint image and
        // the glow on its step button.
        Assert.True(Shown(ui, "Content/About/XvLi") && Shown(ui, "Content/HintImage/XvLi") && Shown(ui, "Content/Introduction/Step/Btn_XvLi/ui_texiao"));
        Harness.Press(KeyCode.LeftArrow);   // paging is locked until the last step
        Harness.Press(KeyCode.RightArrow);
        Assert.True(Shown(ui, "Content/About/XvLi"));
        Assert.False(Shown(ui, "Content/Introduction/LeftMove"));
        // Each Return moves one step: XvLi to FalseStart, then JiaSu, then UseSkill.
        foreach (string step in new[] { "FalseStart", "JiaSu", "UseSkill" })
        {
            Harness.Press(KeyCode.Return);
            Assert.True(Shown(ui, "Content/About/" + step) && Shown(ui, "Content/HintImage/" + step) && Shown(ui, "Content/Introduction/Step/Btn_" + step + "/ui_texiao"));
        }
        // Only the current step's About panel stays shown; the earlier ones are hidden.
        Assert.False(Shown(ui, "Content/About/JiaSu") || Shown(ui, "Content/About/XvLi") || Shown(ui, "Content/About/FalseStart"));
        // On the last step the OK button's label changes, and the next Return closes the screen.
        Assert.Equal("退出", TextAt(ui, "Content/OK/Text"));
        Assert.True(Shown(ui, "Content/Introduction/LeftMove") && Shown(ui, "Content/Introduction/RightMove"));
        Harness.Press(KeyCode.RightArrow);  // no step after the last
        Assert.True(Shown(ui, "Content/About/UseSkill"));
        // Left moves back one step, from UseSkill to JiaSu, and hides UseSkill.
        Harness.Press(KeyCode.LeftArrow);
        Assert.True(Shown(ui, "Content/About/JiaSu"));
        Assert.False(Shown(ui, "Content/About/UseSkill"));
        Harness.Press(KeyCode.Return);
        Assert.False(Open("UI_Explain"));
    }

    [Fact]
    public void ExplainPagesWithArrowsOnlyOnTheRemoteButTheRcVariantAlways()
    {
        // With GamepadType.None, after the three steps the Left arrow leaves UseSkill shown, and
        // Escape closes the screen.
        BootAndOpen(UI_Explain.ShowOrHide, GamepadType.None);
        var ui = UI_Explain.GetMe();
        for (int i = 0; i < 3; i++) Harness.Press(KeyCode.Return);
        Harness.Press(KeyCode.LeftArrow);
        Assert.True(Shown(ui, "Content/About/UseSkill"));
        Harness.Press(KeyCode.Escape);
        Assert.False(Open("UI_Explain"));

        // The RC variant is opened on its own after UI_Explain has closed.
        UI_Explain_RC.ShowOrHide(true);
        Harness.Run(0.1f);
        BaseUI rc = BaseUI.getMe("UI_Explain_RC");
        // Before the last step is reached, Right leaves the first step, XvLi, in place.
        Harness.Press(KeyCode.RightArrow);
        Assert.True(Shown(rc, "Content/About/XvLi"));
        for (int i = 0; i < 3; i++) Harness.Press(KeyCode.Return);
        Assert.Equal("退出", TextAt(rc, "Content/OK/Text"));
        // From the last step, four Lefts walk back over three steps and the fourth is dropped at
        // the first.
        for (int i = 0; i < 4; i++) Harness.Press(KeyCode.LeftArrow);  // stops at the first step
        Assert.True(Shown(rc, "Content/About/XvLi"));
        Assert.False(Shown(rc, "Content/About/FalseStart"));
        // Once the last step has been reached, Right pages forward again, from XvLi to FalseStart.
        Harness.Press(KeyCode.RightArrow);
        Assert.True(Shown(rc, "Content/About/FalseStart"));
        Harness.Press(KeyCode.Escape);
        Assert.False(Open("UI_Explain_RC"));
    }

    /// <summary>
    /// Sends a key-down for the given device through the DeviceMessage singleton, then runs 0.1 s
    /// so the handlers fire; device 1 is the right hand and device 2 the left.
    /// </summary>
    static void Pad(int device, int keyCode)
    {
        com.holyblade.CyberSdk.DeviceMessage.m_instance.Key(device, keyCode, true);
        Harness.Run(0.1f);
    }

    [Fact]
    public void ExplainOnTheGamepadPagesWithTheTriggersAndDropsThemOnClose()
    {
        // The Kinect gamepad with P1vsP2 set through keyMgr puts the screen on the triggers and
        // the A and B keys.
        BootAndOpen(UI_Explain.ShowOrHide, GamepadType.Kinect, () => Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2));
        var ui = UI_Explain.GetMe();
        Pad(1, 127);                        // R2: locked until the last step
        Assert.True(Shown(ui, "Content/About/XvLi"));
        // Three A presses walk the steps to UseSkill, which unlocks the triggers.
        for (int i = 0; i < 3; i++) Pad(1, 130);    // A
        Assert.True(Shown(ui, "Content/About/UseSkill"));
        // The left hand's L2 steps back to JiaSu, and the right hand's R2 then steps forward
        // again.
        Pad(2, 126);                        // L2
        Assert.True(Shown(ui, "Content/About/JiaSu"));
        Pad(1, 127);
        Assert.True(Shown(ui, "Content/About/UseSkill"));
        Pad(2, 131);                        // B closes
        Assert.False(Open("UI_Explain"));
        // Closing must unhook the screen from keyMgr's trigger actions; the empty-array fallback
        // covers an action left null once every handler is gone.
        Assert.DoesNotContain(keyMgr.rightGamepadR2KeyDownAction?.GetInvocationList() ?? new System.Delegate[0], d => d.Target is UI_Explain);
        Assert.DoesNotContain(keyMgr.leftGamepadL2KeyDownAction?.GetInvocationList() ?? new System.Delegate[0], d => d.Target is UI_Explain);
    }

    // ---- UI_Role ----

    [Fact]
    public void RoleShowsThePanelOfTheFighterUnderTheCursor()
    {
        BootAndOpen(UI_Role.ShowOrHide, GamepadType.PC);
        var ui = UI_Role.GetMe();
        // The cursor starts on Lad, and Lad's About panel is shown.
        Assert.True(Shown(ui, "Content/About/Lad_About"));
        // Each Right moves the cursor one fighter, and the shown panel follows it; only one panel
        // is shown at a time.
        foreach (string role in new[] { "Girl", "Uncle", "Sister" })
        {
            Harness.Press(KeyCode.RightArrow);
            Assert.Equal(role, ui.GetCurButton().name);
            Assert.True(Shown(ui, "Content/About/" + role + "_About"));
        }
        Assert.False(Shown(ui, "Content/About/Lad_About") || Shown(ui, "Content/About/Girl_About") || Shown(ui, "Content/About/Uncle_About"));
        Harness.Press(KeyCode.RightArrow);   // at the edge nothing changes
        // Up changes nothing in this row; Sister's panel stays.
        Harness.Press(KeyCode.UpArrow);
        Assert.True(Shown(ui, "Content/About/Sister_About"));
        Harness.Press(KeyCode.Escape);
        Assert.False(Open("UI_Role"));
    }

    // ---- MyFramwork and the unplaced components ----

    [Fact]
    public void PoolHandsBackTheOldestPushedObjectThenInstantiatesByResourceName()
    {
        Harness.Boot();
        PoolManager pool = PoolManager.Getinstance();
        GameObject a = new GameObject("a"), b = new GameObject("b");
        // Pushing deactivates each object and keeps it under the key; two pushes queue a then b.
        pool.PushPool("UI/UI_ShowTip", a);
        pool.PushPool("UI/UI_ShowTip", b);
        Assert.False(a.activeSelf || b.activeSelf);
        // GetObj hands back the oldest pushed object first and activates it again.
        Assert.Same(a, pool.GetObj("UI/UI_ShowTip"));
        Assert.True(a.activeSelf);
        Assert.Same(b, pool.GetObj("UI/UI_ShowTip"));
        // With the list empty, GetObj instantiates the resource of that name; the new object
        // carries the key as its name.
        GameObject fresh = pool.GetObj("UI/UI_ShowTip");
        Assert.NotSame(a, fresh); Assert.NotSame(b, fresh);
        Assert.Equal("UI/UI_ShowTip", fresh.name);
        Assert.NotNull(fresh.GetComponent<UI_ShowTip>());
        pool.PushPool(fresh.name, fresh);    // the name leads back to the same list
        Assert.Same(fresh, pool.GetObj("UI/UI_ShowTip"));
        pool.PushPool(fresh.name, fresh);
        SceneManager.LoadScene("Begin");     // destroys the stored object
        Harness.Run(0.05f);
        // Unity's != treats a destroyed object as null, so this checks that GetObj still returns a
        // live object after the stored one was destroyed.
        Assert.True(pool.GetObj("UI/UI_ShowTip") != null);
    }

    [Fact]
    public void MonoRunsAddedActionsEveryFrameUntilRemovedAcrossSceneLoads()
    {
        Harness.Boot();
        Mono mono = new GameObject("Mono").AddComponent<Mono>();
        int count = 0;
        UnityEngine.Events.UnityAction tick = () => count++;
        // The action is called from the component's Update, once a frame.
        mono.AddUpdateAction(tick);
        Harness.Run(10 * Engine.FrameTime);
        Assert.InRange(count, 9, 10);       // Update starts the frame after Start
        SceneManager.LoadScene("Begin");
        Harness.Run(10 * Engine.FrameTime);
        // Unity's bool conversion is false for a destroyed object, so the Mono survived the load
        // and kept ticking.
        Assert.True(mono);
        Assert.InRange(count, 19, 20);
        // Once the action is removed, the count stays put through the next 0.2 s.
        mono.RemoveUpdateAction(tick);
        int before = count;
        Harness.Run(0.2f);
        Assert.Equal(before, count);
    }

    [Fact]
    public void ScenesManagerLoadsByNameAndCallsBack()
    {
        Harness.Boot();
        string activeAtCallback = null;
        // The callback runs inside the call, before the load takes effect, so it records the scene
        // that was active then.
        ScenesManager.Getinstance().LoadScene("Main", () => activeAtCallback = SceneManager.GetActiveScene().name);
        Assert.Equal("Begin", activeAtCallback);  // the load happens at the end of the frame
        Harness.Run(Engine.FrameTime);
        // After one frame Main is active.
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AsyncLoadRaisesProgressUpToOneBeforeTheCallback()
    {
        Harness.Boot();
        var progress = new List<float>();
        int eventsAtCallback = -1;
        string sceneAtCallback = null;
        // The loader reports its progress through the "UpdateProgress" event, which this listener
        // collects.
        EventManager.Getinstance().AddEventListener<float>("UpdateProgress", v => progress.Add(v));
        ScenesManager.Getinstance().LoadSceneAsyn("Main", () => { eventsAtCallback = progress.Count; sceneAtCallback = SceneManager.GetActiveScene().name; });
        // After 3 s the load has not finished: the callback has not run and Begin is still active.
        Harness.Run(3f);
        Assert.Equal(-1, eventsAtCallback);        // 0.001 a frame after the first half
        Assert.Equal("Begin", SceneManager.GetActiveScene().name);
        Harness.Run(8f);
        Assert.Equal("Main", sceneAtCallback);
        // The callback sees every progress event already raised, so the last one, 1, comes before
        // it.
        Assert.Equal(progress.Count, eventsAtCallback);
        Assert.Equal(1f, progress[progress.Count - 1]);
        // The first reported value is 0.005.
        Assert.Equal(0.005f, progress[0], 4);
        for (int i = 1; i < progress.Count; i++) Assert.True(progress[i] >= progress[i - 1] - 1e-3f);  // climbs (last steps may overshoot 1 by a rounding)

        progress.Clear();
        eventsAtCallback = -1;
        // Scene index 0 loads Begin again; at 0.05 a frame it reaches 1 in 20 frames, within the
        // 0.5 s run.
        ScenesManager.Getinstance().LoadSceneAsyn(0, () => eventsAtCallback = progress.Count);  // by index: 0.05 a frame
        Harness.Run(0.5f);
        Assert.Equal("Begin", SceneManager.GetActiveScene().name);
        Assert.Equal(progress.Count, eventsAtCallback);
        Assert.Equal(1f, progress[progress.Count - 1]);
    }

    [Fact]
    public void EventManagerAddsInvokesAndRemovesListeners()
    {
        Harness.Boot();
        EventManager ev = EventManager.Getinstance();
        int plain = 0, sum = 0;
        UnityEngine.Events.UnityAction a = () => plain++, b = () => plain += 10;
        UnityEngine.Events.UnityAction<int> add = v => sum += v;
        // Two listeners on one name are combined, so one InvokeEvent calls both: 1 + 10 gives 11.
        ev.AddEventListener("Hit", a);
        ev.AddEventListener("Hit", b);
        ev.AddEventListener<int>("Score", add);
        ev.InvokeEvent("Hit");
        ev.InvokeEvent("Score", 3);
        ev.InvokeEvent("Nobody");           // an unknown name does nothing
        Assert.Equal(11, plain); Assert.Equal(3, sum);
        // Removing b leaves a alone on "Hit", so the next call adds 1 (12), while "Score" with no
        // listener leaves sum at 3.
        ev.RemoveEventListener("Hit", b);
        ev.RemoveEventListener<int>("Score", add);
        ev.InvokeEvent("Hit");
        ev.InvokeEvent("Score", 3);         // emptied names stay and invoke nothing
        Assert.Equal(12, plain); Assert.Equal(3, sum);
        // A name keeps the form of its first registration; the other form finds no wrapper.
        Assert.Throws<System.NullReferenceException>(() => ev.AddEventListener<int>("Hit", add));
        Assert.Throws<System.NullReferenceException>(() => ev.InvokeEvent("Score"));
        // The failed calls leave "Hit" working: 12 + 1 gives 13.
        ev.InvokeEvent("Hit");
        Assert.Equal(13, plain);
        // ClearEvent drops every name, so invoking "Hit" afterwards adds nothing.
        ev.ClearEvent();
        ev.InvokeEvent("Hit");
        Assert.Equal(13, plain);
    }

    [Fact]
    public void UIDescriptionSmoothFollowAndScaleBoneDoTheirJobs()
    {
        Harness.Boot();
        var desc = new GameObject("Desc").AddComponent<UIDescription>();
        // The component writes to its children found by name: "Text", plus "TextSingleDouble" for
        // the double form.
        Text text = new GameObject("Text").AddComponent<Text>(), twin = new GameObject("TextSingleDouble").AddComponent<Text>();
        text.transform.SetParent(desc.transform); twin.transform.SetParent(desc.transform);
        // SetText fills only "Text"; SetTextDouble fills both.
        desc.SetText("one");
        Assert.Equal("one", text.text); Assert.Equal("", twin.text);
        desc.SetTextDouble("two");
        Assert.Equal("two", text.text); Assert.Equal("two", twin.text);

        Transform target = new GameObject("Target").transform;
        // The expected rest point is derived from this position: x 2, y 1 + 5 = 6, z 3 − 10 = −7.
        target.position = new Vector3(2, 1, 3);
        var follow = new GameObject("Cam").AddComponent<SmoothFollow>();
        follow.target = target;
        // 4 s gives the damped movement time to settle before the position is checked.
        Harness.Run(4f);
        Vector3 p = follow.transform.position;
        Assert.Equal(2f, p.x, 2); Assert.Equal(6f, p.y, 1); Assert.Equal(-7f, p.z, 2);   // distance 10 behind, height 5 up
        Vector3 look = (target.position - p).normalized;
        // A dot product above 0.999 means the camera points at the target.
        Assert.True(Vector3.Dot(follow.transform.forward, look) > 0.999f);
        // Turning the target 90° about y moves "behind" from −z to −x: x 2 − 10 = −8, z stays 3.
        target.eulerAngles = new Vector3(0, 90, 0);    // the yaw follows, damped
        Harness.Run(4f);
        Assert.Equal(-8f, follow.transform.position.x, 1); Assert.Equal(3f, follow.transform.position.z, 1);

        var bone = new GameObject("Bone").AddComponent<scaleBone>();
        // After one frame the component has replaced the scale of 2 with 0.7.
        bone.transform.localScale = new Vector3(2, 2, 2);
        Harness.Run(Engine.FrameTime);
        Assert.Equal(0.7f, bone.transform.localScale.y, 4);
        // The reset to one is also overwritten with 0.7, since the component resets the scale
        // every frame.
        bone.transform.localScale = Vector3.one;
        Harness.Run(Engine.FrameTime);
        Assert.Equal(0.7f, bone.transform.localScale.x, 4);
    }
}
