/*
 * Shows a tip before the fight: TipSingle for P1vsPC, and TipDuizhan for any other mode. Confirm
 * loads the Fight scene. Back opens a return-to-main notice, and isOnBack blocks both inputs until
 * the notice's No callback clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.SceneManagement;

/**
 * 提示
 * 
 */
public class UI_ShowTip : BaseUI {

		private bool isOnBack = false;

		private Transform Tip;//单人提示
		
		private Transform TipDouble;//对战提示

		//关闭ui
		public static string UI_CurName = "UI_ShowTip";
		public static void ShowOrHide(bool flag) {
			ShowOrHide(UI_CurName, flag);
		}
		
		public override void Start(){
			Tip = transform.Find("TipSingle");
			TipDouble = transform.Find("TipDuizhan");
			// Only the chosen tip is activated; the other keeps its prefab state.
			if (GameMgr.gameModel==GameModel.P1vsPC) {
				Tip.gameObject.SetActive(true);
			}
			else {
				TipDouble.gameObject.SetActive(true);
			}
			base.Start();
			
		}

		public override bool Ok(){
			if (isOnBack) { return false; }
			// Loads the Fight scene directly, with no startup delay gate.
			SceneManager.LoadScene("Fight");
			return false;
		}

		public override bool onBack(){
			if (isOnBack) { return false; }
			ExitGame();
			return false;
		}

		private void Update(){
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
}
