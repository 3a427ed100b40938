// The Fight scene as the game joins it: the pre-match screen, matches in the three modes played
// through the remote or the motion gamepad's swing notices, pause, result, rematch and leaving;
// then the rules the match rests on.
using System.Reflection;
using com.holyblade.CyberSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the Fight scene through the Harness. Each test boots the game, sets the mode and the
/// fighter names, loads Fight, then drives it with remote keys or with DeviceMessage key and swing
/// notices. Play steps frames and feeds a swing to P1, and to P2 if there is one, whenever that
/// fighter may serve or the ball comes near it, so whole matches run to "GameOver" without scripted
/// rallies. State reads a controller's private state machine by reflection, so a test can check
/// which state a swing or a bout's end left a fighter in. The later tests set scores and call
/// GameMgr and BallController methods directly, to pin down the scoring, serving, landing and
/// energy rules.
/// </summary>
public class FightTests
{
    /// <summary>
    /// Each use reads GameMgr.instance anew, so after a reload of Fight these properties point at
    /// the new manager and its fighters.
    /// </summary>
    static GameMgr Gm => GameMgr.instance;
    static BallController Ball => GameMgr.Ball;
    static P1Controller P1 => Gm.P1.GetComponent<P1Controller>();

    /// <summary>Boots, picks the fighters and loads Fight; the pre-match screen waits its second.</summary>
    static void Load(GameModel model, GamepadType pad)
    {
        // Boot resets every static to its first value, so the mode and names below must be written
        // after it and before LoadScene.
        Harness.Boot(gamepad: pad);
        Harness.Run(2.1f);
        GameMgr.gameModel = model;
        GameMgr.p1Name = "Girl"; GameMgr.p2Name = "Uncle"; GameMgr.pc1Name = "Lad"; GameMgr.pc2Name = "Sister";
        SceneManager.LoadScene("Fight");
        Harness.Run(1.2f);
    }

    /// <summary>Return on the remote, A on the motion gamepad.</summary>
    static void Ok(bool pad = false) { if (pad) { DeviceMessage.m_instance.Key(1, 130, true); Harness.Run(0.1f); } else Harness.Press(KeyCode.Return); }

    /// <summary>
    /// Only the Kinect type confirms with the A notice; every other type, PC included, confirms
    /// with Return.
    /// </summary>
    static void StartMatch(GameModel model, GamepadType pad) { Load(model, pad); Ok(pad == GamepadType.Kinect); }

    /// <summary>
    /// A wrong path or a screen without that child throws here, which fails the test.
    /// </summary>
    static string Text(BaseUI ui, string path) => ui.transform.Find(path).GetComponent<Text>().text;

    static object State(MonoBehaviour c)
    {
        // Reads the private _stateMachine field and then its m_currentState; the state object
        // returned is what the tests check with Assert.IsType.
        object sm = c.GetType().GetField("_stateMachine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
        return sm.GetType().GetField("m_currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sm);
    }

    static bool Near(Transform who, CurServerType from)
    {
        Vector3 d = Ball.transform.position - who.position;
        // True only while the ball moves and was last hit by `from`. Example: a fighter at z -6
        // and the ball at z -4.8, 1.5 high, with |dx| 1: 1.2 ≤ 1.4 passes, while the ball at z
        // -4.5 gives 1.5 and fails.
        return Ball.IsMove && Ball.CurServer == from && Mathf.Abs(d.z) <= 1.4f && Mathf.Abs(d.x) <= 1.5f && Ball.transform.position.y <= 1.9f;
    }

    /// <summary>Plays the people: each serves when it may and swings (Return on the remote) when
    /// the ball comes near, until the match is over, `until` holds or the time is up.</summary>
    static void Play(float seconds, System.Func<bool> until = null)
    {
        // With the PC type P1 swings by holding Return; with any other type P1 also swings through
        // a DeviceMessage notice.
        bool keys = Singleton<keyMgr>.instance.gamepadType == GamepadType.PC;
        // wait1 and wait2 are per-fighter frame cooldowns; `from` marks where this call's log
        // lines begin, so a GameOver logged earlier does not stop it.
        int wait1 = 0, wait2 = 0, from = Harness.Log.Count;
        until ??= () => Harness.Log.FindIndex(from, l => l == "GameOver") >= 0;
        // Caps the loop at seconds × 60 frames, so Play(400) allows at most 24000 frames.
        for (int i = 0; i < seconds * 60 && !until(); i++)
        {
            Engine.Frame();
            // Return is pressed when wait1 becomes 30 and released once it has counted down to 28,
            // so it stays held through three engine frames.
            if (keys && wait1 == 28) Input.Release(KeyCode.Return);
            if (wait1 > 0) wait1--;
            if (wait2 > 0) wait2--;
            // P1 acts when its cooldown is over and it is either ready to serve or the ball, last
            // hit by the rival side, is near it.
            if (wait1 == 0 && (P1.isReadyFaQiuState || Near(Gm.P1, CurServerType.rival)))
            {
                // The 30-frame cooldown keeps one approach of the ball from drawing several
                // swings.
                wait1 = 30;
                if (keys) Input.Press(KeyCode.Return);
                else DeviceMessage.m_instance.Swing(false, Ball.transform.position.x < Gm.P1.position.x, 40);
            }
            // Gm.P2 can be absent; then only P1 is played.
            P2Controller p2 = Gm.P2 ? Gm.P2.GetComponent<P2Controller>() : null;
            // In P1vsP2 the second person receives balls last hit by the player side; in the other
            // modes P2 receives balls last hit by the rival side, like P1.
            var p2From = GameMgr.gameModel == GameModel.P1vsP2 ? CurServerType.player : CurServerType.rival;
            if (p2 != null && wait2 == 0 && (p2.isReadyFaQiuState || Near(Gm.P2, p2From)))
            {
                wait2 = 30;
                // P2 swings only through the notice, whatever the gamepad type. The second
                // argument is whether the ball is at lower x than the fighter, and 40 is the
                // energy the notice carries.
                DeviceMessage.m_instance.Swing(true, Ball.transform.position.x < Gm.P2.position.x, 40);
            }
        }
    }

    /// <summary>The match ended by the rule, and after the close-up the result screen shows it.</summary>
    static void AssertFinished()
    {
        int hi = Mathf.Max(Gm.PlayerScore, Gm.RivalScore), lo = Mathf.Min(Gm.PlayerScore, Gm.RivalScore);
        // Example: 12-10 passes and 11-10 fails; the message shows the score that failed.
        Assert.True(hi >= 11 && hi - lo >= 2, Gm.PlayerScore + "-" + Gm.RivalScore);
        // After 3.2 s the fight HUD must be closed and UI_Resaultone open.
        Harness.Run(3.2f);
        UI_Resultdan result = Harness.Screen<UI_Resultdan>("UI_Resaultone");
        Assert.Null(Harness.Screen<UI_Fight>("UI_Fight"));
        Assert.Equal(Gm.PlayerScore.ToString(), Text(result, "LeftScore"));
        Assert.Equal(Gm.RivalScore.ToString(), Text(result, "RightScore"));
        Assert.True(result.transform.Find(Gm.PlayerScore > Gm.RivalScore ? "Resault/LeftWin" : "Resault/LeftLose").gameObject.activeSelf);
        // Log holds every line since Boot, so an exception anywhere in the test fails it.
        Assert.False(Harness.Logged("Exception"));
    }

    [Fact]
    public void OnePlayerBeatsOrLosesToTheComputerWithTheRemote()
    {
        StartMatch(GameModel.P1vsPC, GamepadType.PC);
        // P1vsPC shows its own model camera and not the opening camera.
        Assert.False(GameObject.Find("CameraMgr/OpeningCamera"));
        Assert.True(GameObject.Find("CameraMgr/P1vsPCModelCamera"));
        Harness.Press(KeyCode.Return);   // too early: serving opens at 1.5 s
        Harness.Run(1.3f);
        // 1.3 s after the early press P1 is ready to serve, and a second Return starts the serve
        // at once.
        Assert.IsType<P1ReadyFaQiuState>(State(P1));
        Harness.Press(KeyCode.Return);
        Assert.IsType<P1FaQiuState>(State(P1));
        // The ball leaves between 0.35 and 0.55 s after the serve press.
        Harness.Run(0.35f);
        Assert.False(Ball.IsMove);
        Harness.Run(0.2f);
        Assert.True(Ball.IsMove);
        Assert.Equal(CurServerType.player, Ball.CurServer);
        // Placement is the predicted landing point: the far half in z and negative x.
        Assert.InRange(Ball.Placement.z, 0f, 9f);
        Assert.InRange(Ball.Placement.x, -4.1f, 0f);   // served from the right, across the court
        Play(400);
        // At least one point to each side shows the computer returned the ball.
        Assert.InRange(Mathf.Min(Gm.PlayerScore, Gm.RivalScore), 1, 20);   // the computer won points too
        Assert.True(Harness.Logged("Sound: rivalJiQiu"));
        Assert.True(Harness.Logged("Sound: jumpKill"));
        Assert.True(GameMgr.isshowedMatchPoint);
        Assert.True(Harness.Logged("GameOver"));
        AssertFinished();
    }

    [Theory]
    [InlineData(GameModel.P1vsP2)]
    [InlineData(GameModel.P1orP2vsPC)]
    public void TwoPlayersSwingTheMotionGamepad(GameModel model)
    {
        Load(model, GamepadType.Kinect);
        // P1vsP2 waits on UI_wait1, and the two-on-two mode waits on UI_wait2.
        Assert.NotNull(model == GameModel.P1vsP2 ? Harness.Screen<UI_wait1>("UI_wait1") : Harness.Screen<UI_wait2>("UI_wait2"));
        Harness.Press(KeyCode.Return);   // the remote's keys do nothing with the motion gamepad
        Assert.Null(Harness.Screen<UI_Fight>("UI_Fight"));
        Ok(true);
        Assert.NotNull(Harness.Screen<UI_Fight>("UI_Fight"));
        Harness.Run(1.6f);
        // A swing notice after 1.6 s serves the ball, and the 45 it carries is stored as the left
        // energy value.
        DeviceMessage.m_instance.Swing(false, true, 45);
        Harness.Run(0.8f);
        Assert.True(Ball.IsMove);
        Assert.Equal(CurServerType.player, Ball.CurServer);
        Assert.Equal(45, GamePadMgr.LeftEnergyValue);
        // Starting at 9-9 keeps the match short: it ends at 11-9, or it goes on until someone
        // leads by two.
        Gm.playerScore = Gm.rivalScore = 9;
        Play(400);
        Assert.True(Harness.Logged("GameOver"));
        AssertFinished();
    }

    [Fact]
    public void EscapePausesTheMatchAndReturnLeavesForMain()
    {
        StartMatch(GameModel.P1vsPC, GamepadType.PC);
        Play(5);
        Vector3 at = Ball.transform.position;
        // Escape opens the notice and stops time, so the ball stays put through the next second.
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(Harness.Screen<UI_Notice>("UI_Notice"));
        Assert.Equal(0, Time.timeScale);
        Harness.Run(1);
        Assert.Equal(at, Ball.transform.position);
        // A second Escape closes the notice and restores time, and the ball moves again.
        Harness.Press(KeyCode.Escape);
        Assert.Null(Harness.Screen<UI_Notice>("UI_Notice"));
        Assert.Equal(1, Time.timeScale);
        Harness.Run(0.5f);
        Assert.NotEqual(at, Ball.transform.position);
        // Escape and then Return choose to leave; time must be back at 1 for the loading screen to
        // run.
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Harness.Screen<UI_Loading>("UI_Loading"));
        Harness.Run(12);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ASecondMatchAfterReturningToMainStartsClean()
    {
        Load(GameModel.P1vsPC, GamepadType.PC);
        // The first manager is kept so the reloaded scene can be checked for a new one.
        GameMgr first = Gm;
        Harness.Press(KeyCode.Escape);
        Harness.Press(KeyCode.Return);
        Harness.Run(12);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Only the mode changes; the fighter names set by Load survive because statics are not
        // reset again.
        GameMgr.gameModel = GameModel.P1orP2vsPC;
        SceneManager.LoadScene("Fight");
        Harness.Run(1.2f);
        Assert.NotNull(Harness.Screen<UI_wait2>("UI_wait2"));
        Harness.Press(KeyCode.Return);
        Assert.NotSame(first, Gm);
        // idle and curBoutEnd are static delegates that outlive the scene; four handlers each
        // shows the reload did not add to those of the first match.
        Assert.Equal(4, GameMgr.idle.GetInvocationList().Length);
        Assert.Equal(4, GameMgr.curBoutEnd.GetInvocationList().Length);
        Play(30);
        Assert.True(Gm.PlayerScore + Gm.RivalScore > 0);
        Assert.False(Harness.Logged("Exception"));
    }

    // The rules the match rests on.

    [Theory]
    [InlineData(10, 9, CurrBoutWin.player, CurrBoutWin.player)]   // 11-9
    [InlineData(9, 10, CurrBoutWin.rival, CurrBoutWin.rival)]   // 9-11
    [InlineData(10, 10, CurrBoutWin.player, CurrBoutWin.normal)]   // 11-10 goes on
    [InlineData(12, 11, CurrBoutWin.rival, CurrBoutWin.normal)]   // 12-12 goes on
    [InlineData(13, 12, CurrBoutWin.player, CurrBoutWin.player)]   // 14-12
    public void TheMatchEndsAtTheTargetWithATwoPointLead(int player, int rival, CurrBoutWin bout, CurrBoutWin winner)
    {
        StartMatch(GameModel.P1vsPC, GamepadType.PC);
        // Scores start one bout short, and UpdateCurrBoutWin with CurrBoutEnd adds that bout.
        // Example: 12-11 with a rival bout makes 12-12, which goes on.
        Gm.playerScore = player;
        Gm.rivalScore = rival;
        Gm.UpdateCurrBoutWin(bout);
        Gm.CurrBoutEnd();
        // 2.1 s lets the bout end either log GameOver or place the next server.
        Harness.Run(2.1f);
        Assert.Equal(winner != CurrBoutWin.normal, Harness.Logged("GameOver"));
        if (winner != CurrBoutWin.normal) Assert.Equal(winner, GameMgr.gameOverWin);
        else if (bout == CurrBoutWin.player) Assert.Equal(GameMgr.PlayerLeftFaQiuPoint, Gm.P1.position);   // 11, odd: from the left
        else Assert.Equal(GameMgr.RivalRightFaQiuPoint, Gm.PC1.position);   // 12, even: from the right
    }

    [Fact]
    public void TheServeGoesToTheBoutsWinnerFromTheSideOfItsScoreAndStreaksSwapPartners()
    {
        StartMatch(GameModel.P1orP2vsPC, GamepadType.Kinect);
        // Kept as locals so the checks follow each computer fighter when the partners trade
        // places.
        Transform pc1 = Gm.PC1, pc2 = Gm.PC2;
        // At 0-0 the player side serves from the right, with P1 ready to serve.
        Assert.Equal(GameMgr.PlayerRightFaQiuPoint, Gm.P1.position);
        Assert.IsType<P1ReadyFaQiuState>(State(P1));
        // Each bout runs 2.7 s so the fighters reach their new spots before the checks.
        void Bout(CurrBoutWin winner) { Gm.UpdateCurrBoutWin(winner); Gm.CurrBoutEnd(); Harness.Run(2.7f); }
        Bout(CurrBoutWin.rival);   // 0-1, odd: the left rival serves; no streak
        Assert.Equal(GameMgr.RivalLeftFaQiuPoint, pc2.position);
        Assert.IsType<PC2ReadyFaQiuState>(State(pc2.GetComponent<PC2Controller>()));
        Assert.Equal(GameMgr.RivalRightFaQiuPoint, pc1.position);
        Bout(CurrBoutWin.rival);   // 0-2, even, a streak: the partners swap and pc2 serves from the right
        Assert.Equal(GameMgr.RivalRightFaQiuPoint, pc2.position);
        Assert.IsType<PC2ReadyFaQiuState>(State(pc2.GetComponent<PC2Controller>()));
        Assert.Equal(GameMgr.RivalLeftFaQiuPoint, pc1.position);
        Bout(CurrBoutWin.player);   // 1-2, odd: the player on the left serves
        Assert.Equal(GameMgr.PlayerLeftFaQiuPoint, Gm.P2.position);
        Assert.IsType<P2ReadyFaQiuState>(State(Gm.P2.GetComponent<P2Controller>()));
        // After the player side wins a bout P2 serves, P1 waits to receive and faces right.
        Assert.IsType<P1ReadyJieQiuState>(State(P1));
        Assert.Equal(Orientation.right, GameMgr.p1Orientation);
    }

    [Theory]
    [InlineData("PlayerLeftJiQiu", 0, -6, 20, CurrBoutWin.player)]   // lands in on the far side
    [InlineData("PlayerLeftJiQiu", 3.5f, -6, 45, CurrBoutWin.rival)]   // predicted beyond |x| 4.1
    [InlineData("PlayerKill", 0, -9, 20, CurrBoutWin.rival)]   // lands on the striker's side
    [InlineData("RivalKill", 0, 9, 20, CurrBoutWin.player)]
    [InlineData("RivalKill", 0, 5, 20, CurrBoutWin.rival)]
    public void TheBallLandsWhereItsFlightWasPredictedAndTheLandingDecidesTheBout(string hit, float x, float z, float energy, CurrBoutWin winner)
    {
        StartMatch(GameModel.P1vsP2, GamepadType.Kinect);
        // The ball is placed and marked as moving before the hit, as it would be in flight.
        Ball.transform.position = new Vector3(x, 1.5f, z);
        Ball.ChangeIsMove(true);
        // The hit method is looked up by its name from the test data and called with a target
        // point and an energy.
        typeof(BallController).GetMethod(hit).Invoke(Ball, new object[] { new Vector3(x, 0, z), energy });
        // The prediction is read right after the hit and compared with where the ball stops.
        Vector3 predicted = Ball.Placement;
        while (Ball.IsMove) Engine.Frame();
        Assert.Equal(predicted.x, Ball.transform.position.x, 0.3f);
        Assert.Equal(predicted.z, Ball.transform.position.z, 0.3f);
        Assert.Equal(winner, GameMgr.currBoutWin);
        // The score follows the winner 0.1 s later, so exactly one side has one point.
        Harness.Run(0.1f);
        Assert.Equal(winner == CurrBoutWin.player ? 1 : 0, Gm.PlayerScore);
        Assert.Equal(winner == CurrBoutWin.rival ? 1 : 0, Gm.RivalScore);
    }

    [Fact]
    public void TheSwingPicksTheHitFromWhereTheBallIs()
    {
        StartMatch(GameModel.P1vsP2, GamepadType.Kinect);
        P1Controller p1 = P1;
        // Places the ball relative to P1 while a rival shot is in flight, sets the swing side and
        // whether the bar is full, then swings and returns the state chosen.
        object Swing(float dx, float y, float dz, bool left, bool full)
        {
            Ball.RivalLeftJiQiu(new Vector3(0, 0, 6), 30);
            Ball.transform.position = Gm.P1.position + new Vector3(dx, y, dz);
            p1.isYou = left;
            // This flag lets JiQiu move P1 into a hitting state.
            p1.isChangeMoveToJieQiuState = true;
            Gm.UpdateIsEnergyBarFull(full, RoleType.p1);
            p1.JiQiu();
            return State(p1);
        }
        // With dz 2 a full bar still gives only a kill.
        Assert.IsType<P1KillState>(Swing(0, 1.5f, 2, true, true));   // too far in depth
        // A close, high ball with a full bar gives a jump kill, and the same ball with no full bar
        // gives a kill.
        Assert.IsType<P1JumpKillState>(Swing(0.5f, 1.5f, 0.5f, true, true));
        Assert.IsType<P1KillState>(Swing(0.5f, 1.5f, 0.5f, true, false));
        // A low ball 2 to the side gives a dive only when the swing side matches it, otherwise a
        // lift, as does a low ball close by.
        Assert.IsType<P1PuQiuLeftState>(Swing(-2, 0.5f, 0.5f, true, false));
        Assert.IsType<P1PuQiuRightState>(Swing(2, 0.5f, 0.5f, false, false));
        Assert.IsType<P1LiftState>(Swing(2, 0.5f, 0.5f, true, false));   // the dive goes only the swing's way
        Assert.IsType<P1LiftState>(Swing(0.5f, 0.5f, 0.5f, false, false));
    }

    [Fact]
    public void AReturnMadeWhileASkillShotRunsTakesTheBallOver()
    {
        StartMatch(GameModel.P1vsPC, GamepadType.PC);
        Harness.Run(1.3f);
        // Serves, then gives the player a jump kill while the ball is in flight.
        Harness.Press(KeyCode.Return);
        Harness.Run(0.3f);
        Ball.PlayerJumpKill(SkillType.Girl);
        Harness.Run(0.2f);
        // Forcing PC1 into its jump kill makes it catch the ball at its JumpKillBallPoint, as the
        // next check shows.
        Gm.PC1.GetComponent<PC1Controller>().StateMachine.ChangeState(PC1JumpKillState.Instance);
        Harness.Run(0.5f);
        Assert.Equal(Gm.PC1.Find("JumpKillBallPoint").position, Ball.transform.position);
        Harness.Run(5);
        // The computer's shot takes the point: 0-1.
        Assert.Equal(0, Gm.PlayerScore);
        Assert.Equal(1, Gm.RivalScore);   // the computer's shot lands on the player's side
    }

    [Fact]
    public void APendingReturnToTheRestSpotRunsWhileTheBallIsAtRest()
    {
        StartMatch(GameModel.P1vsP2, GamepadType.Kinect);
        P2Controller p2 = Gm.P2.GetComponent<P2Controller>();
        // The distance from the rest spot is taken while the ball is at rest.
        float before = Vector3.Distance(Gm.P2.position, GameMgr.RivalIdlePoint);
        Assert.False(Ball.IsMove);
        // With the flag set, the idle state walks P2 back; in 0.3 s it closes by more than one
        // unit.
        p2.isChangeMoveState = true;
        p2.StateMachine.ChangeState(P2IdleState.Instance);
        Harness.Run(0.3f);
        Assert.True(Vector3.Distance(Gm.P2.position, GameMgr.RivalIdlePoint) < before - 1);
    }

    [Fact]
    public void HitsFillTheEnergyBarAndAFullBarIsSpentOnAJumpKill()
    {
        StartMatch(GameModel.P1vsPC, GamepadType.PC);
        Image bar = Harness.Screen<UI_Fight>("UI_Fight").transform.Find("FightContent/PlayerDownEnergyBar/EnergyBar/Bar").GetComponent<Image>();
        // Three hits fill 0.75 of the bar, a quarter each, and do not fill it.
        for (int i = 0; i < 3; i++) P1.UpdateP1EnergyBar();
        Harness.Run(0.4f);
        Assert.False(Gm.IsP1EnergyBarFull);
        Assert.Equal(0.75f, bar.fillAmount, 0.01f);
        // After five calls the bar is full and p1Energy is 1.
        P1.UpdateP1EnergyBar();
        P1.UpdateP1EnergyBar();
        Assert.True(Gm.IsP1EnergyBarFull);
        Assert.Equal(1, GameMgr.p1Energy);
        GameObject skillCamera = GameObject.Find("CameraMgr").transform.Find("RoleJumpKillCamera").gameObject;
        // Plays only until the skill camera turns on.
        Play(60, () => skillCamera.activeSelf);
        Assert.IsType<P1JumpKillState>(State(P1));
        // At that point P1 is in the jump kill and the ball is held still.
        Assert.False(Ball.IsMove);
        Harness.Run(1.8f);   // the jump kill event, 0.53 s into the clip played at 0.3 speed
        // The jump kill spends the bar and marks the ball as a skill shot with the girl's effect.
        Assert.Equal(0, GameMgr.p1Energy);
        Assert.False(Gm.IsP1EnergyBarFull);
        Assert.True(Ball.IsJumpSkill);
        Assert.True(Ball.transform.Find("BallEffactGirl").gameObject.activeSelf);
        int score = Gm.PlayerScore;
        Harness.Run(3.5f);
        Assert.False(skillCamera.activeSelf);
        // The skill shot scores for the player and lands at SkillPoint2's z.
        Assert.Equal(score + 1, Gm.PlayerScore);
        Assert.Equal(GameMgr.SkillPoint2.z, Ball.Placement.z);
    }
}

