// The Main scene: the two main menus, the mode tip, the buy screen and the three select screens,
// driven by the remote's keys or the motion gamepad's pad and sticks.
using System.Linq;
using com.holyblade.CyberSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the Main scene's menus and select screens in two ways: Harness key presses for the remote
/// (PC type), and DeviceMessage key and touch notices for the motion gamepad (Kinect type). After
/// ToMain boots, the tests read the focused button with Cur, the active children of a panel with
/// Shown, and whether a screen is open with Open, all through BaseUI.getMe. The select tests end in
/// RunUntilFight, which steps frames until the engine logs that Fight has loaded. Cur, Part and
/// Shown throw when the screen is closed, but Open does not.
/// </summary>
public class MainTests
{
    /// <summary>
    /// Used only as the set of the four names, in the rival check.
    /// </summary>
    static readonly string[] Fighters = { "Lad", "Girl", "Uncle", "Sister" };
    // Motion gamepad: device 2 is the left hand (P1), 1 the right (P2); key 130 is A, 131 is B.
    const int Left = 2, Right = 1, A = 130, B = 131, Lo = 0, Mid = 130, Hi = 230;
    /// <summary>
    /// Read on each use, because Boot replaces DeviceMessage.m_instance.
    /// </summary>
    static DeviceMessage Pad => DeviceMessage.m_instance;

    /// <summary>Boots (the first start sets up the gamepad SDK), then loads Main for this controller.</summary>
    static void ToMain(GamepadType type)
    {
        // Boot resets the statics and makes a new DeviceMessage before any notice is sent.
        Harness.Boot(gamepad: type);
        SceneManager.LoadScene("Main");
        Harness.Run(0.1f);
    }

    static void PadKey(int device, int code)
    {
        // Sends a key-down notice, then gives the menu 0.1 s to act on it.
        Pad.Key(device, code, true);
        Harness.Run(0.1f);
    }

    /// <summary>A stick push, then the 0.3 s a repeat of the same direction waits for.</summary>
    static void Stick(int device, int x, int y)
    {
        Pad.Touch(device, x, y);
        Harness.Run(0.4f);
    }

    /// <summary>
    /// The name of the button that has the focus on that screen.
    /// </summary>
    static string Cur(string screen) => BaseUI.getMe(screen).GetCurButton().name;

    static GameObject Part(string screen, string path) => BaseUI.getMe(screen).transform.Find(path).gameObject;

    /// <summary>The names of the active children under path: the panel shown.</summary>
    static string Shown(string screen, string path) =>
        string.Join(",", Part(screen, path).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

    static bool Open(string screen) => BaseUI.getMe(screen) != null;

    /// <summary>Runs until the loading screen has the engine load Fight.</summary>
    static void RunUntilFight()
    {
        // Up to 300 frames.
        for (int i = 0; i < 300 && !Harness.Logged("Scene loaded: Fight"); i++) Engine.Frame();
        Assert.True(Harness.Logged("Scene loaded: Fight"));
    }

    [Fact]
    public void MotionMenuMovesOpensBuyAndPlaysTheBurstBeforeTheModesTip()
    {
        ToMain(GamepadType.Kinect);
        Assert.True(Harness.Logged("Sound: bgm_Begin"));
        Assert.Equal("Btn_P1vsPC", Cur("UI_Main"));
        // Two pushes at Hi on x move the focus from Btn_P1vsPC to Btn_P1orP2vsPC; the second
        // counts only because Stick waits out the repeat delay.
        Stick(Left, Hi, Mid);
        Stick(Left, Hi, Mid);
        Assert.Equal("Btn_P1orP2vsPC", Cur("UI_Main"));
        // A push at Hi on y moves the focus to Btn_Buy.
        Stick(Left, Mid, Hi);
        Assert.Equal("Btn_Buy", Cur("UI_Main"));
        PadKey(Left, A);
        Harness.Run(0.2f);
        Assert.True(Open("UI_Buy"));
        // B closes the buy screen.
        PadKey(Left, B);
        Assert.False(Open("UI_Buy"));
        // A push at Lo on y brings the focus back to Btn_P1orP2vsPC.
        Stick(Left, Mid, Lo);
        PadKey(Right, A);   // either hand drives the menu
        GameObject burst = Part("UI_Main", "Btn_P1orP2vsPC/ui_afterimage");
        // The burst plays first, and the tip opens only once it has ended, 0.2 s later.
        Assert.True(burst.activeSelf);
        Assert.False(Open("UI_Tip"));
        Harness.Run(0.2f);
        Assert.False(burst.activeSelf);
        Assert.Equal(GameModel.P1orP2vsPC, GameMgr.gameModel);
        // The two-on-two mode shows the double tip.
        Assert.Equal((false, true), (Part("UI_Tip", "SingleTip").activeSelf, Part("UI_Tip", "DoubleTip").activeSelf));
    }

    [Fact]
    public void RemoteMenuOpensSinglePlayerSelectDirectlyAndLockedModesOnlyBlink()
    {
        ToMain(GamepadType.PC);
        // The focus moves to Btn_P1vsP2, whose Return only blinks the hint.
        Harness.Press(KeyCode.RightArrow);
        Image hint = Part("UI_Main_RC", "Btn_P1vsP2/ui_texiao/Hint").GetComponent<Image>();
        Harness.Press(KeyCode.Return);
        // Counts the times the hint's alpha drops below 0.01 over 45 frames.
        int dims = 0;
        for (float last = hint.color.a, i = 0; i < 45; i++, last = hint.color.a)
        {
            Engine.Frame();
            if (hint.color.a < 0.01f && last >= 0.01f) dims++;
        }
        Assert.Equal(2, dims);   // out, in, out, then back in
        // The blink ends at full alpha and opens no screen.
        Assert.Equal(1f, hint.color.a, 3);
        Assert.Equal("UI_Main_RC", uiMgr.getMe().GetTopUI().name);
        Harness.Press(KeyCode.LeftArrow);
        // On the remote, P1vsPC opens its select screen with no tip.
        Harness.Press(KeyCode.Return);
        Harness.Run(0.2f);
        Assert.True(Open("UI_P1vsPCModel"));
        Assert.False(Open("UI_Tip"));
    }

    [Fact]
    public void TipShowsTheSingleTipAndOnlyReturnLeavesItForTheSelect()
    {
        ToMain(GamepadType.Kinect);
        // A on the first button opens the tip with the single tip shown.
        PadKey(Left, A);
        Harness.Run(0.2f);
        Assert.Equal((true, false), (Part("UI_Tip", "SingleTip").activeSelf, Part("UI_Tip", "DoubleTip").activeSelf));
        // B leaves the tip open; A leaves it for the select screen.
        PadKey(Left, B);
        Assert.True(Open("UI_Tip"));
        PadKey(Left, A);
        Assert.False(Open("UI_Tip"));
        Assert.True(Open("UI_P1vsPCModel"));
    }

    [Fact]
    public void SinglePlayerSelectShowsEachFighterThenPicksAndLoadsFight()
    {
        ToMain(GamepadType.PC);
        // Return opens the select screen and Escape closes it again.
        Harness.Press(KeyCode.Return);
        Harness.Run(0.2f);
        Harness.Press(KeyCode.Escape);
        Assert.False(Open("UI_P1vsPCModel"));
        Harness.Press(KeyCode.Return);
        Harness.Run(0.2f);
        // The select screen opens on the Lad panel, and moving the cursor plays the voice of the
        // fighter reached.
        Assert.Equal("Lad_About", Shown("UI_P1vsPCModel", "Content/About"));
        Harness.Press(KeyCode.RightArrow);
        Assert.Equal("Girl_About", Shown("UI_P1vsPCModel", "Content/About"));
        Assert.True(Harness.Logged("Sound: Girl_Sound"));
        Harness.Press(KeyCode.RightArrow);
        Harness.Press(KeyCode.LeftArrow);   // back on a panel shown before
        Harness.Run(0.5f);                  // the five sound sources free up for the voice
        // Return picks the fighter shown, and the rival's name is drawn from the other three.
        Harness.Press(KeyCode.Return);
        Assert.Equal("Girl", GameMgr.p1Name);
        Assert.Contains(GameMgr.pc1Name, Fighters.Where(n => n != "Girl"));
        // The pick shows the Select mark, plays the win animation and plays the select voice.
        Assert.True(Part("UI_P1vsPCModel", "Girl/Select").activeSelf);
        Animator model = Part("UI_P1vsPCModel", "Content/About/Girl_About").GetComponent<Animator>();
        Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("win"));
        Assert.True(Harness.Logged("Sound: Girl_select_"));
        Harness.Press(KeyCode.Escape);   // picked: no way back
        // The screen stays for 2.2 s, and the loading screen opens within 0.3 s more.
        Harness.Run(2.2f);
        Assert.True(Open("UI_P1vsPCModel"));
        Harness.Run(0.3f);
        Assert.True(Open("UI_Loading"));
        RunUntilFight();
    }

    [Fact]
    public void SinglePlayerRivalIsDrawnFromTheThreeNamesLeft()
    {
        ToMain(GamepadType.PC);
        var rivals = new System.Collections.Generic.HashSet<string>();
        // Reopens the screen and picks Lad at once, twelve times.
        for (int i = 0; i < 12; i++)
        {
            UI_P1vsPCModel.ShowOrHide(false);
            UI_P1vsPCModel.ShowOrHide(true);
            Engine.Frame();
            Harness.Press(KeyCode.Return);
            Assert.Equal("Lad", GameMgr.p1Name);
            rivals.Add(GameMgr.pc1Name);
        }
        // Boot seeds Random with 7, so the twelve draws repeat from run to run and cover all three
        // other names.
        Assert.Equal(new[] { "Girl", "Sister", "Uncle" }, rivals.OrderBy(n => n));
    }

    [Fact]
    public void TwoPlayerGamepadsPickAndLoadFightAfterBothConfirm()
    {
        ToMain(GamepadType.Kinect);
        // One push on x reaches Btn_P1vsP2; A opens the tip and A again opens the two-player
        // select.
        Stick(Left, Hi, Mid);
        PadKey(Left, A);
        Harness.Run(0.2f);
        PadKey(Left, A);
        // P1 starts on Lad and P2 on Girl.
        Assert.Equal("Lad_About", Shown("UI_P1vsP2Model", "Content/P1About"));
        Assert.Equal("Girl_About", Shown("UI_P1vsP2Model", "Content/P2About"));
        // Each hand moves only its own cursor.
        Stick(Left, Mid, Hi);
        Stick(Right, Mid, Hi);
        Assert.Equal("Sister_About", Shown("UI_P1vsP2Model", "Content/P1About"));
        Assert.Equal("Uncle_About", Shown("UI_P1vsP2Model", "Content/P2About"));
        // The left A confirms P1 only.
        PadKey(Left, A);
        Assert.Equal("Sister", GameMgr.p1Name);
        Assert.True(Part("UI_P1vsP2Model", "Content/RoleSelect/Sister/Select").activeSelf);
        // With only P1 confirmed, no loading screen opens.
        Harness.Run(2.6f);
        Assert.False(Open("UI_Loading"));   // P2 has not confirmed
        PadKey(Right, A);
        Assert.Equal("Uncle", GameMgr.p2Name);
        // The loading screen opens between 2.3 and 2.5 s after the second confirm.
        Harness.Run(2.3f);
        Assert.False(Open("UI_Loading"));
        Harness.Run(0.2f);
        Assert.True(Open("UI_Loading"));
        RunUntilFight();
    }

    [Fact]
    public void TwoPlayerCursorsSkipEachOtherAndStayPutAtTheEdges()
    {
        ToMain(GamepadType.PC);
        // Opens the screen directly. The arrows move P1 and W and S move P2; Return confirms P1
        // and Space confirms P2.
        UI_P1vsP2Model.ShowOrHide(true);
        Harness.Run(0.1f);
        string P1() => Shown("UI_P1vsP2Model", "Content/P1About");
        string P2() => Shown("UI_P1vsP2Model", "Content/P2About");
        Harness.Press(KeyCode.UpArrow);   // P1 on the first fighter
        Harness.Press(KeyCode.W);         // P2 would skip P1 off the top
        Assert.Equal(("Lad_About", "Girl_About"), (P1(), P2()));
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.S);
        Assert.Equal(("Sister_About", "Uncle_About"), (P1(), P2()));
        Harness.Press(KeyCode.DownArrow); // would skip P2 off the bottom
        Harness.Press(KeyCode.S);         // P2 on the last fighter
        Assert.Equal(("Sister_About", "Uncle_About"), (P1(), P2()));
        Harness.Press(KeyCode.UpArrow);
        Harness.Press(KeyCode.W);
        // Up on each moves both cursors, and now neither is stopped by the other.
        Assert.Equal(("Girl_About", "Sister_About"), (P1(), P2()));
        Harness.Press(KeyCode.Return);
        Harness.Press(KeyCode.DownArrow); // P1 is locked in
        Harness.Press(KeyCode.Space);
        Assert.Equal(("Girl", "Sister"), (GameMgr.p1Name, GameMgr.p2Name));
        Assert.Equal("Girl_About", P1());
    }

    [Fact]
    public void TwoPlayerBackClosesOnlyBeforeBothConfirm()
    {
        ToMain(GamepadType.Kinect);
        UI_P1vsP2Model.ShowOrHide(true);
        Harness.Run(0.1f);
        // The left A confirms P1, but B on the right still closes the screen, as only one has
        // confirmed.
        PadKey(Left, A);
        PadKey(Right, B);
        Assert.False(Open("UI_P1vsP2Model"));
        Stick(Right, Hi, Mid);   // the menu has the gamepads back
        Assert.Equal("Btn_P1vsP2", Cur("UI_Main"));
        UI_P1vsP2Model.ShowOrHide(true);
        Harness.Run(0.1f);
        // Once both have confirmed, B no longer closes the screen.
        PadKey(Right, A);
        PadKey(Left, A);
        PadKey(Left, B);
        Assert.True(Open("UI_P1vsP2Model"));
    }

    [Fact]
    public void TwoOnTwoGamepadsPickAndTheComputerGetsTheOtherTwo()
    {
        ToMain(GamepadType.Kinect);
        // Two pushes on x reach Btn_P1orP2vsPC; A opens the tip, then the select.
        Stick(Left, Hi, Mid);
        Stick(Left, Hi, Mid);
        PadKey(Left, A);
        Harness.Run(0.2f);
        PadKey(Left, A);
        // The right hand moves P2 to Sister.
        Stick(Right, Mid, Hi);
        // The computer names are cleared so that the draw can be seen.
        GameMgr.pc1Name = GameMgr.pc2Name = null;
        PadKey(Right, A);
        Assert.True(Harness.Logged("Sound: Sister_select_"));
        Assert.Null(GameMgr.pc1Name);   // drawn once both have picked
        PadKey(Left, A);
        // The computer gets the two names left, Girl and Uncle.
        Assert.Equal(("Lad", "Sister"), (GameMgr.p1Name, GameMgr.p2Name));
        Assert.Equal(new[] { "Girl", "Uncle" }, new[] { GameMgr.pc1Name, GameMgr.pc2Name }.OrderBy(n => n));
        // The loading screen is open 2.5 s after the second pick.
        Harness.Run(2.5f);
        Assert.True(Open("UI_Loading"));
        RunUntilFight();
    }

    [Fact]
    public void BackPromptEscapeJustClosesAndReturnGoesBackToBegin()
    {
        ToMain(GamepadType.PC);
        // Escape opens the back prompt, whose text must match this string.
        Harness.Press(KeyCode.Escape);
        Assert.Equal("要返回游戏首页吗?", Part("UI_Notice", "BG/Text").GetComponent<Text>().text);
        // Escape closes the prompt only, and the remote menu is on top again.
        Harness.Press(KeyCode.Escape);
        Assert.False(Open("UI_Notice"));
        Assert.Equal("UI_Main_RC", uiMgr.getMe().GetTopUI().name);
        // Escape and then Return on the prompt load Begin and show its remote screen.
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.True(Harness.Logged("Scene loaded: Begin"));
        Assert.True(Open("UI_Begin_RC"));
    }
}
