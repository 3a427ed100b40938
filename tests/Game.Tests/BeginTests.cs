// The Begin scene: start-up, the controller choice, pairing, the start screens, loading
// into Main, the gamepad notices; and the rules they rest on (keyMgr, ShouBingSDK, LianJieAndroid,
// DataMgr).
using System;
using System.IO;
using System.Linq;
using com.holyblade.CyberSdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BeginTests
{
    /// <summary>
    /// Keys, stick touches, connection, battery and mode changes in these tests all go through this
    /// one instance.
    /// </summary>
    static DeviceMessage Pad => DeviceMessage.m_instance;

    static void Boot(bool firstLoad = true, GamepadType gamepad = GamepadType.None) => Harness.Boot(firstLoad, gamepad);

    static BaseUI Open(string name) => Harness.Screen<BaseUI>(name);
    /// <summary>
    /// Part, Shown and Fill dereference what Open returns, so they work only while that screen is
    /// open. On a closed screen they throw instead of failing an assertion.
    /// </summary>
    static Transform Part(string screen, string path) => Open(screen).transform.Find(path);
    /// <summary>
    /// Shown reads activeSelf, so a part counts as shown even when one of its parents is hidden.
    /// </summary>
    static bool Shown(string screen, string path) => Part(screen, path).gameObject.activeSelf;
    static float Fill(string screen, string path) => Part(screen, path).GetComponent<Image>().fillAmount;
    static string Cursor(string screen) => Open(screen).GetCurButton().name;
    /// <summary>
    /// Counts every log line that contains the text, not only exact matches.
    /// </summary>
    static int Count(string text) => Harness.Log.Count(l => l.Contains(text));

    /// <summary>
    /// After each pad key or stick touch, 0.05 s is run so the input is handled before the next
    /// assertion. A pad key is a press by default; passing false sends a release.
    /// </summary>
    static void PadKey(int device, int code, bool down = true) { Pad.Key(device, code, down); Harness.Run(0.05f); }
    static void Stick(int device, int x, int y) { Pad.Touch(device, x, y); Harness.Run(0.05f); }

    /// <summary>From the start: waits for the gamepad, then marks and confirms one controller.</summary>
    static void Choose(bool kinect)
    {
        // 1.1 s is the wait the choice test needs before the Kinect button appears, since it is
        // still hidden at 0.5 s. The cursor starts on RemoteControl, so Right is pressed only to
        // pick Kinect. Down marks the button under the cursor and moves to OK, where Return
        // confirms it.
        Harness.Run(1.1f);
        if (kinect) Harness.Press(KeyCode.RightArrow);
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.Return);
    }

    /// <summary>Loads Main; the scene may not be written yet, in which case its load is still requested and logged.</summary>
    static void RunIntoMain(float seconds)
    {
        // Existence is checked first, so the filter swallows a missing-file error only when
        // Main.scene really is absent; any other failure still fails the test. The log check holds
        // even then, because SceneManager.LoadNow logs the scene name before it reads the file.
        bool mainExists = File.Exists(Path.Combine(Engine.DataRoot, "Scenes", "Main.scene"));
        try { Harness.Run(seconds); }
        catch (FileNotFoundException) when (!mainExists) { }
        Assert.True(Harness.Logged("Scene loaded: Main"));
    }

    /// <summary>
    /// The save is deleted first, so its existence afterwards proves start-up wrote it. The timings
    /// pin the order: the save, ball config, analytics and choice screen are all done by 0.9 s. The
    /// Java lianjie call comes between 0.9 s and 1.1 s, and HideSplash between 1.1 s and 2.1 s,
    /// with the Begin music logged by then.
    /// </summary>
    [Fact]
    public void StartSetsUpSaveConfigAnalyticsAndGamepadThenOpensTheChoice()
    {
        string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "Save", "GameData.json");
        if (File.Exists(save)) File.Delete(save);
        Boot();
        Harness.Run(0.9f);
        Assert.True(File.Exists(save));
        Assert.Equal(11, DataMgr.GetMe().GetBallConf().ballWinMaxCount);
        Assert.True(Harness.Logged("Umeng start") && Harness.Logged("Umeng event GameStart"));
        Assert.NotNull(Open("UI_SelectGameModel"));
        Assert.False(Harness.Logged("Java: lianjie"));
        Harness.Run(0.2f);
        Assert.True(Harness.Logged("Java: lianjie"));
        Assert.False(Harness.Logged("HideSplash"));
        Harness.Run(1f);
        Assert.True(Harness.Logged("HideSplash") && Harness.Logged("Sound: bgm_Begin"));
    }

    /// <summary>
    /// The Kinect button shows once the gamepad is seen, between 0.5 s and 1.1 s after boot, and
    /// NoKinect is hidden while it does. After the gamepad drops, 2.1 s is enough for NoKinect to
    /// return. After it comes back, 0.1 s is enough to choose Kinect, which closes the choice,
    /// opens UI_Begin and sets the keyMgr gamepad type.
    /// </summary>
    [Fact]
    public void ChoiceMovesMarksFollowsTheGamepadAndConfirmsKinect()
    {
        Boot();
        Harness.Run(0.5f);
        Assert.False(Shown("UI_SelectGameModel", "Content/Kinect"));
        Harness.Run(0.6f);
        Assert.True(Shown("UI_SelectGameModel", "Content/Kinect"));
        Assert.False(Shown("UI_SelectGameModel", "Content/NoKinect"));
        Harness.Press(KeyCode.RightArrow);
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Harness.Press(KeyCode.LeftArrow);
        Harness.Press(KeyCode.DownArrow);
        Assert.True(Shown("UI_SelectGameModel", "Content/RemoteControl/Select"));
        Assert.Equal("OK", Cursor("UI_SelectGameModel"));
        Harness.Press(KeyCode.UpArrow);
        Assert.False(Shown("UI_SelectGameModel", "Content/RemoteControl/Select"));
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Pad.SetConnected(false);
        Harness.Run(2.1f);
        Assert.False(Shown("UI_SelectGameModel", "Content/Kinect"));
        Assert.True(Shown("UI_SelectGameModel", "Content/NoKinect"));
        Pad.SetConnected(true);
        Harness.Run(0.1f);
        Harness.Press(KeyCode.RightArrow);
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.Return);
        Assert.Null(Open("UI_SelectGameModel"));
        Assert.NotNull(Open("UI_Begin"));
        Assert.Equal(GamepadType.Kinect, Singleton<keyMgr>.instance.gamepadType);
    }

    /// <summary>
    /// The first Escape opens the quit notice, and a second closes it, leaving the choice open.
    /// Escape followed by Return confirms and requests quitting.
    /// </summary>
    [Fact]
    public void ChoiceEscapeAsksToQuit()
    {
        Boot();
        Harness.Press(KeyCode.Escape);
        Assert.Equal("要退出游戏吗?", Part("UI_Notice", "BG/Text").GetComponent<Text>().text);
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_Notice"));
        Assert.NotNull(Open("UI_SelectGameModel"));
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// Choosing the remote sets the PC gamepad type and opens UI_Begin_RC, whose quit notice shows
    /// But_yesRC instead of But_yes. After Return starts the game, the loading screen is still
    /// closed at 1.2 s and open by 1.4 s. 0.1 s later its text ends in % and the slider has moved,
    /// and the text reads exactly 100.0% once Main is loaded.
    /// </summary>
    [Fact]
    public void RemoteStartPlaysTheAnimationThenLoadsMain()
    {
        Boot();
        Choose(kinect: false);
        Assert.NotNull(Open("UI_Begin_RC"));
        Assert.Equal(GamepadType.PC, Singleton<keyMgr>.instance.gamepadType);
        Harness.Press(KeyCode.Escape);
        Assert.True(Shown("UI_Notice", "BG/But_yesRC") && !Shown("UI_Notice", "BG/But_yes"));
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.True(Harness.Logged("Sound: gameStart"));
        Assert.True(Part("UI_Begin_RC", "BG/Begin/Image").GetComponent<Animator>().enabled);
        Harness.Run(1.2f);
        Assert.Null(Open("UI_Loading"));
        Harness.Run(0.2f);
        Assert.NotNull(Open("UI_Loading"));
        Harness.Run(0.1f);
        Text text = Part("UI_Loading", "LoadText").GetComponent<Text>();
        Slider slider = Part("UI_Loading", "Slider").GetComponent<Slider>();
        Assert.EndsWith("%", text.text);
        Assert.True(slider.value > 0);
        RunIntoMain(1f);
        Assert.Equal("100.0%", text.text);
    }

    /// <summary>
    /// Device 2 is the left hand and device 1 the right. Key 126 from device 2 and 127 from device
    /// 1 pair each side, and after pairing they start the game only once both have been pressed. A
    /// disconnect empties the left fill within 2.1 s and shows UNconnect by 2.6 s. Once both sides
    /// pair, ConnectionSuccess shows within 0.9 s and the screen closes 0.1 s later.
    /// </summary>
    [Fact]
    public void MotionStartPairsOnceThenBothTriggersStartTheGame()
    {
        Boot();
        Choose(kinect: true);
        Assert.NotNull(Open("UI_Begin"));
        Assert.True(Shown("UI_ConnectionGamepad", "BG/Connection") && !Shown("UI_ConnectionGamepad", "BG/UNconnect"));
        PadKey(2, 126);
        Harness.Run(1f);
        Assert.Equal(1f, Fill("UI_ConnectionGamepad", "BG/LeftGamepad/Success"));
        Pad.SetConnected(false);
        Harness.Run(2.1f);
        Assert.Equal(0f, Fill("UI_ConnectionGamepad", "BG/LeftGamepad/Success"));
        Harness.Run(0.5f);
        Assert.True(Shown("UI_ConnectionGamepad", "BG/UNconnect"));   // until the gamepad is back
        Pad.SetConnected(true);
        PadKey(2, 126);
        PadKey(1, 127);
        Harness.Run(0.9f);
        Assert.True(Shown("UI_ConnectionGamepad", "BG/ConnectionSuccess"));
        Assert.True(Fill("UI_ConnectionGamepad", "BG/RightGamepad/Success") > 0.9f);
        Harness.Run(0.1f);
        Assert.Null(Open("UI_ConnectionGamepad"));
        Assert.False(Harness.Logged("Sound: gameStart"));   // pairing presses don't count toward starting
        PadKey(1, 131);                                      // B: Escape
        Assert.NotNull(Open("UI_Notice"));
        Assert.True(Shown("UI_Notice", "BG/But_yes") && !Shown("UI_Notice", "BG/But_yesRC"));
        PadKey(2, 131);
        Assert.Null(Open("UI_Notice"));
        PadKey(2, 126);
        Assert.False(Harness.Logged("Sound: gameStart"));
        PadKey(1, 127);
        Assert.True(Harness.Logged("Sound: gameStart"));
        Harness.Run(1.4f);
        Assert.Null(Open("UI_Begin"));
        Assert.NotNull(Open("UI_Loading"));
    }

    /// <summary>
    /// On the pairing screen Escape opens UI_QuitGame, unlike UI_Notice on the choice and start
    /// screens. There Escape closes it and Return quits.
    /// </summary>
    [Fact]
    public void PairingEscapeWhileUnconnectedOpensTheQuitPrompt()
    {
        Boot();
        Choose(kinect: true);
        OpenQuitPrompt();
        Assert.NotNull(Open("UI_QuitGame"));
        Harness.Press(KeyCode.Escape);
        Assert.Null(Open("UI_QuitGame"));
        OpenQuitPrompt();
        Harness.Press(KeyCode.Return);
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>Escape is held until the disconnect notice leaves the pairing screen unconnected, and
    /// released so that it comes up on the next frame, the only one it stays unconnected.</summary>
    static void OpenQuitPrompt()
    {
        // Frames are stepped one at a time, so the loop stops on the first frame that shows
        // UNconnect. The 200-frame cap ends the loop if that never happens. Reconnecting at the
        // end keeps later steps from seeing a lost gamepad.
        Pad.SetConnected(false);
        Input.Press(KeyCode.Escape);
        for (int i = 0; i < 200 && !Shown("UI_ConnectionGamepad", "BG/UNconnect"); i++) Engine.Frame();
        Input.Release(KeyCode.Escape);
        Harness.Run(0.1f);
        Pad.SetConnected(true);
    }

    /// <summary>
    /// The battery level is set before choosing, and device 1 is the right hand, hence RightHint
    /// with 20 in its text. Module 2 opens the toggle notice and module 0 returns from it. Its OK
    /// fill passes 0.9 within 0.95 s, and the notice closes 0.2 s later. The battery notice then
    /// counts down once a second from 5 and is gone within 3.9 s of showing 4.
    /// </summary>
    [Fact]
    public void GamepadModeAndLowBatteryNotices()
    {
        Boot();
        Pad.Battery(1, 20);
        Choose(kinect: true);
        Pad.Module(2);
        Harness.Run(0.05f);
        Assert.NotNull(Open("UI_GamepadToggle"));
        Pad.Module(0);
        Harness.Run(0.05f);
        Assert.False(Shown("UI_GamepadToggle", "Content/Success"));
        Harness.Run(0.9f);
        Assert.True(Fill("UI_GamepadToggle", "Content/OK") > 0.9f);
        Harness.Run(0.2f);
        Assert.Null(Open("UI_GamepadToggle"));
        Harness.Run(1f);
        Assert.NotNull(Open("UI_BatteryLevel"));
        Assert.True(Shown("UI_BatteryLevel", "Content/RightHint") && !Shown("UI_BatteryLevel", "Content/LeftHint"));
        Assert.Equal("手柄仅剩20%电量\n请及时充电", Part("UI_BatteryLevel", "Content/RightHint/Text").GetComponent<Text>().text);
        Text time = Part("UI_BatteryLevel", "Content/Time").GetComponent<Text>();
        Assert.Equal("5", time.text);
        Harness.Run(1f);
        Assert.Equal("4", time.text);
        Harness.Run(3.9f);
        Assert.Null(Open("UI_BatteryLevel"));
    }

    /// <summary>
    /// Once Kinect has been chosen, reloading Begin opens UI_Begin directly and skips the choice
    /// and pairing screens. A later boot that is not the first load opens the start screen for the
    /// given type: UI_Begin_RC for PC, and no screen at all for None.
    /// </summary>
    [Fact]
    public void ReturningToBeginOpensTheChosenStartScreen()
    {
        Boot();
        Choose(kinect: true);
        Harness.Run(1.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Begin");
        Harness.Run(0.1f);
        Assert.NotNull(Open("UI_Begin"));
        Assert.Null(Open("UI_ConnectionGamepad"));
        Assert.Null(Open("UI_SelectGameModel"));
        Boot(firstLoad: false, GamepadType.PC);
        Harness.Run(0.1f);
        Assert.NotNull(Open("UI_Begin_RC"));
        Boot(firstLoad: false, GamepadType.None);
        Harness.Run(0.1f);
        Assert.DoesNotContain(uiMgr.getMe().uiList, ui => ui != null);
    }

    // Rules: keyMgr
    [Fact]
    public void PadKeysAndSticksMapToMenuKeys()
    {
        // The stick values trace the edges. On the left stick, x = 200 counts as right, y = 60 as
        // up and y = 250 as down. On the right stick, x = 30 is no move, x = 0 is left and y = 200
        // is down. The last down push on the left stick marks RemoteControl, and A confirms it.
        Boot();
        Harness.Run(1.1f);
        PadKey(1, 130, false);                  // releases of A/B and unmapped pairs do nothing
        PadKey(2, 127);
        PadKey(1, 126);
        Assert.DoesNotContain(Harness.Log, l => l.Contains("按下"));
        Stick(2, 200, 130);                     // left stick: edges 60 and 200
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Stick(1, 30, 100);                      // right stick: left only at x <= 0
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Stick(1, 0, 100);
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Stick(1, 100, 200);                     // down marks and moves to OK
        Assert.Equal("OK", Cursor("UI_SelectGameModel"));
        Stick(2, 130, 60);                      // up clears
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        PadKey(1, 131);                         // B on either hand: Escape
        Assert.NotNull(Open("UI_Notice"));
        PadKey(2, 131);
        Assert.Null(Open("UI_Notice"));
        Stick(2, 130, 250);
        PadKey(2, 130);                         // A: Return
        Assert.NotNull(Open("UI_Begin_RC"));
    }

    /// <summary>
    /// The two sticks cool down separately: the right stick's left push 0.05 s after the left
    /// stick's right push still moves the cursor. A left-stick left push at time T fires, and the
    /// same push at T + 0.1 s is ignored. At T + 0.4 s, past the 0.3 s cooldown, it fires again.
    /// The diagonal comes 0.05 s after that, so it is still cooling down and no up move is logged.
    /// </summary>
    [Fact]
    public void EachStickSideCoolsDownAlone()
    {
        Boot();
        Harness.Run(1.1f);
        Stick(2, 250, 130);
        Stick(1, -10, 100);
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Stick(2, 250, 130);                     // left stick right again within 0.3 s
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Stick(2, 0, 130);                       // a new direction fires at once and restarts the cooldown
        Stick(1, 250, 100);
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Stick(2, 0, 130);
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Harness.Run(0.25f);
        Stick(2, 0, 130);
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Stick(2, 30, 30);                       // a diagonal push cools down as its sideways move
        Assert.Equal(0, Count("左手上移动"));
    }

    /// <summary>
    /// After the choice screen's P1vsP2, calling ChangeGameMode with it again leaves a single
    /// handler on each list. P1vsPC keeps the left A handler and clears the right A. Normal clears
    /// the left A, and P1orP2vsPC sets the left Left and the right B. With the PC gamepad type,
    /// normal keeps the right B.
    /// </summary>
    [Fact]
    public void ChangeGameModeSubscribesTheHandSets()
    {
        Boot();
        Harness.Run(0.1f);
        keyMgr k = Singleton<keyMgr>.instance;
        k.ChangeGameMode(GameModel.P1vsP2);     // the choice screen already did: no second handler
        Assert.Single(keyMgr.leftGamepadAKeyDownAction.GetInvocationList());
        Assert.Single(keyMgr.rightGamepadDownAction.GetInvocationList());
        k.ChangeGameMode(GameModel.P1vsPC);
        Assert.NotNull(keyMgr.leftGamepadAKeyDownAction);
        Assert.Null(keyMgr.rightGamepadAKeyDownAction);
        k.ChangeGameMode(GameModel.normal);
        Assert.Null(keyMgr.leftGamepadAKeyDownAction);
        k.ChangeGameMode(GameModel.P1orP2vsPC);
        Assert.NotNull(keyMgr.leftGamepadLeftKeyDownAction);
        Assert.NotNull(keyMgr.rightGamepadBKeyDownAction);
        k.gamepadType = GamepadType.PC;
        k.ChangeGameMode(GameModel.normal);
        Assert.NotNull(keyMgr.rightGamepadBKeyDownAction);
    }

    // Rules: the choice screen
    [Fact]
    public void ChoiceConfirmsOnlyAMarkedButton()
    {
        // Return does nothing until a button is marked, and Up after Down clears the mark again.
        // The later 2.1 s without the gamepad covers the two seconds before a loss is reported.
        // After it, Return on the unmarked RemoteControl still does nothing, while Down then
        // Return confirms the remote.
        Boot();
        Harness.Run(1.1f);
        Harness.Press(KeyCode.Return);
        Harness.Press(KeyCode.RightArrow);
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.UpArrow);
        Harness.Press(KeyCode.Return);
        Assert.NotNull(Open("UI_SelectGameModel"));
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.DownArrow);       // Down on OK keeps the mark on Kinect
        Assert.Equal("OK", Cursor("UI_SelectGameModel"));
        Assert.True(Shown("UI_SelectGameModel", "Content/Kinect/Select"));
        Pad.SetConnected(false);                // losing the gamepad clears the mark and returns to RemoteControl
        Harness.Run(2.1f);
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        Assert.False(Shown("UI_SelectGameModel", "Content/Kinect/Select"));
        Harness.Press(KeyCode.Return);
        Assert.NotNull(Open("UI_SelectGameModel"));
        Harness.Press(KeyCode.DownArrow);
        Harness.Press(KeyCode.Return);
        Assert.NotNull(Open("UI_Begin_RC"));
        Assert.Null(Open("UI_Begin"));
    }

    // Rules: DataMgr
    [Fact]
    public void SaveIsCreatedReadBackAndReplacedWhenBroken()
    {
        // Nulling the cached g_itemData forces GetGameData to read the file again, and the empty
        // log shows a good file is read without complaint. A broken file logs the load error and
        // is overwritten with an empty GameData object.
        string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "Save", "GameData.json");
        Boot();
        Harness.Run(0.05f);
        Assert.Contains("GameData", File.ReadAllText(save));
        Harness.SetStatic(typeof(DataMgr), "g_itemData", null);
        Harness.Log.Clear();
        Assert.NotNull(DataMgr.GetMe().GetGameData());
        Assert.Empty(Harness.Log);
        File.WriteAllText(save, "not json");
        Harness.SetStatic(typeof(DataMgr), "g_itemData", null);
        Assert.NotNull(DataMgr.GetMe().GetGameData());
        Assert.True(Harness.Logged("加载游戏数据出现异常"));
        Assert.Equal("{\"GameData\":{}}", File.ReadAllText(save));
    }

    // Rules: ShouBingSDK and LianJieAndroid (the gamepad's start-up)
    [Fact]
    public void SdkPassesQueuedEventsOnlyInMotionModeAndStoresBattery()
    {
        // With gamepadMode 2 the stick push is held back. Switching to 0 lets it through with no
        // new push, moving the cursor to Kinect. A battery reading of 0 keeps the left level at
        // 100, while device 1's 40 becomes the right level. Once the type is PC, a left push still
        // has no effect after 0.5 s.
        Boot();
        Harness.Run(1.1f);
        ShouBingSDK.gamepadMode = 2;            // normal mode holds input back
        Pad.Touch(2, 250, 130);
        Harness.Run(0.1f);
        Assert.Equal("RemoteControl", Cursor("UI_SelectGameModel"));
        ShouBingSDK.gamepadMode = 0;
        Harness.Run(0.1f);
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
        Pad.Battery(1, 40);
        Pad.Battery(2, 0);                      // 0: not ready, the level is kept
        ShouBingSDK.getbattery();
        Assert.Equal(40, ShouBingSDK.rightGamepadBatteryLevel);
        Assert.Equal(100, ShouBingSDK.leftGamepadBatteryLevel);
        Singleton<keyMgr>.instance.gamepadType = GamepadType.PC;   // the phone remote ignores the gamepad
        Pad.Touch(2, 0, 130);
        Harness.Run(0.5f);
        Assert.Equal("Kinect", Cursor("UI_SelectGameModel"));
    }

    /// <summary>
    /// A lost gamepad is reported only after two seconds without it. A 1 s loss followed by a
    /// reconnect reports nothing, and so does 1.9 s of a second loss. At 2.1 s there is exactly one
    /// report.
    /// </summary>
    [Fact]
    public void FailureIsReportedOnlyWithoutSuccessWithinTwoSeconds()
    {
        Boot();
        Harness.Run(1.1f);
        Pad.SetConnected(false);
        Harness.Run(1f);
        Pad.SetConnected(true);
        Harness.Run(1.5f);
        Assert.Equal(0, Count("GamepadIsNoLianJie"));
        Pad.SetConnected(false);
        Harness.Run(1.9f);
        Assert.Equal(0, Count("GamepadIsNoLianJie"));
        Harness.Run(0.2f);
        Assert.Equal(1, Count("GamepadIsNoLianJie"));
    }
}
