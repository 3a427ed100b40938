// The UI framework under the real screens: keys reach only the top screen, the cursor moves by
// position, closed screens are gone; and AnimatorExtend's end-of-animation callbacks.
using RENLENIX.Extend.AnimatorOverCall;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UiFrameworkTests
{
    /// <summary>
    /// Reads the highlighted button of a screen looked up by name, so each check sees that screen's
    /// cursor even when another screen is on top.
    /// </summary>
    static string Cur(string screen) => BaseUI.getMe(screen).GetCurButton().name;

    [Fact]
    public void KeysGoOnlyToTheLastOpenedScreenAndAClosedScreenIsGone()
    {
        Harness.Boot();
        Harness.Run(1.1f);
        Harness.Press(KeyCode.Escape);
        Assert.NotNull(UI_Notice.GetMe());
        // With the notice on top, this arrow must leave the selection screen's cursor where it
        // was.
        Harness.Press(KeyCode.RightArrow);
        Assert.Equal("RemoteControl", Cur("UI_SelectGameModel"));
        Harness.Press(KeyCode.Escape);
        Assert.Null(UI_Notice.GetMe());
        // Once the notice is closed, the same key reaches the selection screen again and moves its
        // cursor.
        Harness.Press(KeyCode.RightArrow);
        Assert.Equal("Kinect", Cur("UI_SelectGameModel"));
    }

    [Fact]
    public void CursorMovesToTheNearestButtonByPositionAndStaysAtAnEdge()
    {
        Harness.Boot(gamepad: GamepadType.PC);
        SceneManager.LoadScene("Main");
        Harness.Run(0.1f);
        // Pairs with keys by index: the first Left, the third Right and the second Down keep the
        // previous name, showing the cursor stays put at an edge.
        string[] expected = { "Btn_P1vsPC", "Btn_P1vsP2", "Btn_P1orP2vsPC", "Btn_P1orP2vsPC", "Btn_Buy", "Btn_Buy", "Btn_P1orP2vsPC" };
        KeyCode[] keys = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.UpArrow };
        for (int i = 0; i < keys.Length; i++)
        {
            Harness.Press(keys[i]);
            Assert.Equal(expected[i], Cur("UI_Main_RC"));
        }
    }

    [Fact]
    public void AnimatorExtendRunsTheActionOnceWhenItsAnimationEnds()
    {
        Harness.Boot();
        Animator anim = Object.Instantiate(Resources.Load<GameObject>("Role/Lad")).GetComponent<Animator>();
        int runs = 0;
        anim.Play("faqiu", () => runs++);
        // The action has not run after 1.2 s and has run by 1.4 s, bracketing the end of the clip.
        Harness.Run(1.2f);
        Assert.Equal(0, runs);
        Harness.Run(0.2f);
        Assert.Equal(1, runs);
        // Replaying without an action must not rerun the earlier one.
        anim.Play("faqiu");
        Harness.Run(1.5f);
        Assert.Equal(1, runs);
        anim.Play("nosuchstate", () => runs++);
        // The unknown state only logs; the count of 2 below shows its action never ran.
        Assert.True(Harness.Logged("没有：nosuchstateState"));
        anim.SetTrigger("jumpKill", () => runs++);    // a parameter: its clip is named jumpkill
        Harness.Run(1.3f);
        Assert.Equal(2, runs);
        GameObject select = Object.Instantiate(Resources.Load<GameObject>("UI/UI_P1vsPCModel"));
        select.GetComponent<UI_P1vsPCModel>().enabled = false;   // the panel alone, no show moves
        Animator panel = select.transform.Find("Content/About/Lad_About").GetComponent<Animator>();
        panel.gameObject.SetActive(true);
        // Setting a bool parameter also fires its action when the resulting animation ends.
        panel.SetBool("isWin", true, () => runs++);
        Harness.Run(1.6f);
        Assert.Equal(3, runs);
    }
}
