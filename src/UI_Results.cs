/*
 * Shows the overall match summary: the left and right totals, a win/lose marker pair chosen by
 * GameMgr.currBoutWin, role icons in a single or double layout depending on game mode, and the
 * mode title. A 0.5-second DOTween delayed call reveals GoOn and sets isOk. Confirm is ignored
 * before that and while the return-to-main notice is open; after that it hides this UI and calls
 * GoPodium and then ResetGameStart. Back always opens the notice, whose Ok loads the Main scene
 * and whose No closes it and clears isOnBack.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 *  总结果，成绩
 */
public class UI_Results : BaseUI {
		private bool isOnBack = false;

		private Transform score;//总比分

		private Transform roleInfo;//角色信息

		private Transform boutCount;//总局数

		private Transform killCount;//KO击倒数

		private Transform jumpKillCount;//点杀击倒数

		private Transform replyJumpKillCount;//水波击倒数

		private Transform ok;
		
		private Text modelName;//模式名称

		/// <summary>
		/// Confirm gate opened by the delayed call in Start.
		/// </summary>
		private bool isOk=false;

		//关闭ui
		public static void ShowOrHide(bool flag) {
			ShowOrHide("UI_Results",flag);
		}
		//获得自己
		public static UI_Results GetMe() {
			return (UI_Results)getMe("UI_Results");
		}
		
		public override void Start () {
			Singleton<musicMgr>.getMe().PlayMusic("bgm_Results", SceneType.bgm, true, 1f);
			score = transform.Find("Content/Score");

			roleInfo = transform.Find("Content/RoleInfo");

			boutCount = transform.Find("Content/BoutCount");

			killCount = transform.Find("Content/KillCount");

			jumpKillCount = transform.Find("Content/JumpKillCount");

			replyJumpKillCount = transform.Find("Content/ReplyJumpKillCount");
			modelName =  transform.Find("Content/Title/ModelName").GetComponent<Text>();

			ok = transform.Find("GoOn");
			ok.gameObject.SetActive(false);
			isOk=false;
			// Unlike the 2-second delay on the ready screen, this delay is half a second. The
			// prompt and the gate change together.
			DOVirtual.DelayedCall(0.5f, () => { isOk=true;ok.gameObject.SetActive(true);});
			base.Start();
			Display();
		}
		
		public override bool Ok(){
			// One combined guard covers both the startup delay and the open notice.
			if (!isOk||isOnBack) { return false; }
			ShowOrHide(false);
			
			Singleton<GameMgr>.instance.GoPodium();
			Singleton<GameMgr>.instance.ResetGameStart();//开始选人，方向，一切的开始
			return false;
		}

		/// <summary>
		/// This method has no isOnBack check, so pressing back while the notice is open runs
		/// ExitGame again.
		/// </summary>
		public override bool onBack(){
			ExitGame();

			return false;
		}

		private void ExitGame(){
			isOnBack = true;
			MessageTip tip = new MessageTip();
			tip.Msg = "要返回主界面吗?";
			tip.Ok = () => {
				SceneManager.LoadScene("Main");
			};
			
			tip.No = () => {
				UI_Notice.ShowOrHide(false);
				isOnBack = false;
			};
			UI_Notice.ShowOrHide(true, tip);
		}

	

		//截获场内需要的信息
		private void Display(){
			//总比分
			score.Find("Left").GetComponent<Text>().text=Singleton<GameMgr>.instance.PlayerScore.ToString();
			// Markers are mirrored: a player win shows Win on the left and Lose on the right. If
			// currBoutWin is neither value, no marker is enabled.
			if (GameMgr.currBoutWin==CurrBoutWin.player) {
				score.Find("LeftWinOrLose/Win").gameObject.SetActive(true);
				score.Find("RightWinOrLose/Lose").gameObject.SetActive(true);
			}
			else if (GameMgr.currBoutWin==CurrBoutWin.rival) {
				score.Find("LeftWinOrLose/Lose").gameObject.SetActive(true);
				score.Find("RightWinOrLose/Win").gameObject.SetActive(true);
			}
			
			// Both two-party modes share the Single layout. P1vsP2 puts p2Name and the RightP2
			// marker on the right; P1vsPC puts pc1Name and the RightPC1 marker there.
			if (GameMgr.gameModel==GameModel.P1vsP2||GameMgr.gameModel==GameModel.P1vsPC) {
				roleInfo.Find("Single").gameObject.SetActive(true);
				roleInfo.Find("Single/LeftIcon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.p1Name);
				if (GameMgr.gameModel==GameModel.P1vsP2) {
					roleInfo.Find("Single/RightIcon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.p2Name);
					roleInfo.Find("Single/RightP2").gameObject.SetActive(true);
					modelName.text = "对战模式";
				}
				else {
					roleInfo.Find("Single/RightIcon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc1Name);
					roleInfo.Find("Single/RightPC1").gameObject.SetActive(true);
					modelName.text = "单人模式";
				}
				
			}
			else if (GameMgr.gameModel==GameModel.P1orP2vsPC) {
				// The Double layout sets four icons and toggles no side markers.
				roleInfo.Find("Double").gameObject.SetActive(true);
				roleInfo.Find("Double/LeftP1Icon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.p1Name);
				roleInfo.Find("Double/LeftP2Icon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.p2Name);
				roleInfo.Find("Double/RightPC1Icon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc1Name);
				roleInfo.Find("Double/RightPC2Icon").GetComponent<Image>().sprite=Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc2Name);
				modelName.text = "双打模式";
			}
			
			// The right total is written last, after the role layout. A missing child in the
			// lookups above would stop execution before this line.
			score.Find("Right").GetComponent<Text>().text=Singleton<GameMgr>.instance.RivalScore.ToString();
		}

}
