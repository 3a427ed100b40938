/*
 * Shows the result of a single bout. It picks the continue prompt for the active gamepad type,
 * opens the win or lose panel according to GameMgr.gameOverWin, enables the player labels and
 * avatars that match GameMgr.gameModel, and prints both scores. Confirm calls GoPodium and then
 * ResetGameStart. Back opens a notice whose Ok hides this UI and shows the loading UI with
 * argument 1. isOnBack blocks both inputs until the notice's No callback clears it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 *	单局比赛成绩
 */
public class UI_Resultdan : BaseUI
{
	private Transform leftWin;//左方胜利
	private Transform leftLose;//左方失败
	private Transform img_AvatarL;
	private Transform img_AvatarL2;
	private Transform img_AvatarR;
	private Transform img_AvatarR2;
	private Transform leftScore;//左方比分
	private Transform rightScore;//右方比分

	public Sprite[] score;

	private bool isOnBack = false;

	/// <summary>
	/// ShowOrHide registers and looks up this UI by this string, not by the class name.
	/// </summary>
	public static string UI_CurName = "UI_Resaultone";

	public static void ShowOrHide(bool flag)
	{
		ShowOrHide(UI_CurName, flag);
	}

	public override void Start()
	{
		// Kinect shows GoOn and PC shows GoOn_RC. Any other gamepad type leaves both prompts in
		// their prefab state.
		if (Singleton<keyMgr>.instance.gamepadType == GamepadType.Kinect)
		{
			transform.Find("GoOn").gameObject.SetActive(true);
			transform.Find("GoOn_RC").gameObject.SetActive(false);
		}
		else if (Singleton<keyMgr>.instance.gamepadType == GamepadType.PC)
		{
			transform.Find("GoOn").gameObject.SetActive(false);
			transform.Find("GoOn_RC").gameObject.SetActive(true);
		}
		base.Start();
		Singleton<musicMgr>.getMe().PlayMusic("bgm_Results", SceneType.bgm, true, 1f);
		leftWin = transform.Find("Resault/LeftWin");
		leftLose = transform.Find("Resault/LeftLose");
		img_AvatarL = transform.Find("Img_AvatarL");
		img_AvatarR = transform.Find("Img_AvatarR");
		img_AvatarL2 = transform.Find("Img_AvatarL2");
		img_AvatarR2 = transform.Find("Img_AvatarR2");
		leftScore = transform.Find("LeftScore");
		rightScore = transform.Find("RightScore");
		// Both panels are hidden first, so at most one of them ends up visible.
		leftWin.gameObject.SetActive(false);
		leftLose.gameObject.SetActive(false);

		//胜负面板
		Transform resultPanel = leftWin;
		// resultPanel defaults to leftWin. If gameOverWin is neither player nor rival, no panel is
		// shown, but the labels below are still enabled inside the hidden LeftWin.
		if (GameMgr.gameOverWin == CurrBoutWin.player)
		{
			leftWin.gameObject.SetActive(true);
		}
		else if (GameMgr.gameOverWin == CurrBoutWin.rival)
		{
			leftLose.gameObject.SetActive(true);
			resultPanel = leftLose;
		}

		// Avatars are children named exactly after the role. If p1Name has no matching child under
		// Img_AvatarL, Find returns null and SetActive throws.
		if (GameMgr.gameModel == GameModel.P1vsPC)
		{
			resultPanel.Find("P1").gameObject.SetActive(true);
			resultPanel.Find("COM1").gameObject.SetActive(true);
			img_AvatarL.Find(GameMgr.p1Name).gameObject.SetActive(true);
			img_AvatarR.Find(GameMgr.pc1Name).gameObject.SetActive(true);
		}
		else if (GameMgr.gameModel == GameModel.P1vsP2)
		{
			resultPanel.Find("P1").gameObject.SetActive(true);
			resultPanel.Find("RivalP2").gameObject.SetActive(true);
			img_AvatarL.Find(GameMgr.p1Name).gameObject.SetActive(true);
			img_AvatarR.Find(GameMgr.p2Name).gameObject.SetActive(true);
		}
		else if (GameMgr.gameModel == GameModel.P1orP2vsPC)
		{
			// In doubles, the left side uses Img_AvatarL and Img_AvatarL2 for the two humans, and
			// the right side uses R and R2 for the two computers.
			resultPanel.Find("P1").gameObject.SetActive(true);
			resultPanel.Find("P2").gameObject.SetActive(true);
			resultPanel.Find("COM1").gameObject.SetActive(true);
			resultPanel.Find("COM2").gameObject.SetActive(true);
			img_AvatarL.Find(GameMgr.p1Name).gameObject.SetActive(true);
			img_AvatarL2.Find(GameMgr.p2Name).gameObject.SetActive(true);
			img_AvatarR.Find(GameMgr.pc1Name).gameObject.SetActive(true);
			img_AvatarR2.Find(GameMgr.pc2Name).gameObject.SetActive(true);
		}

		// The left text shows PlayerScore and the right text shows RivalScore, both converted with
		// a plain ToString.
		leftScore.GetComponent<Text>().text = Singleton<GameMgr>.getMe().PlayerScore.ToString();
		rightScore.GetComponent<Text>().text = Singleton<GameMgr>.getMe().RivalScore.ToString();
	}

	public override bool Ok()
	{
		// Only the open notice gates confirm; this screen has no startup delay.
		if (isOnBack) { return false; }
		ShowOrHide(false);
		Singleton<GameMgr>.instance.GoPodium();
		Singleton<GameMgr>.instance.ResetGameStart();
		// Unlike the other screens in this set, Ok returns true here.
		return true;
	}

	public override bool onBack()
	{
		// Repeated back presses are ignored while the notice is open.
		if (isOnBack) { return false; }
		ExitGame();
		return false;
	}

	private void ExitGame()
	{
		isOnBack = true;
		MessageTip tip = new MessageTip();
		tip.Msg = "要返回主界面吗?";
		tip.Ok = () =>
		{
			// Instead of loading a scene directly, this hides the result UI and shows the loading
			// UI with 1. isOnBack stays true.
			ShowOrHide(false);
			UI_Loading.ShowOrHide(true, 1);
		};

		tip.No = () =>
		{
			UI_Notice.ShowOrHide(false);
			isOnBack = false;
		};
		UI_Notice.ShowOrHide(true, tip);
	}

}
