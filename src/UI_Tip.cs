/*
 * Shows the tip for the current GameMgr.gameModel. On confirm it hides itself and opens the setup
 * UI that matches that mode. Back does nothing and returns false.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 模式提示
 */
public class UI_Tip : BaseUI {

		private Transform SingleTip;//单人提示

		private Transform DoubleTip;//双人提示

		//关闭ui
		public static void ShowOrHide(bool flag) {
			ShowOrHide("UI_Tip", flag);
		}

		public override void Start(){
			SingleTip = transform.Find("SingleTip");
			DoubleTip = transform.Find("DoubleTip");
			// Here both tips are set explicitly. A mode not listed leaves both in their prefab
			// state.
			switch (GameMgr.gameModel) {
				case GameModel.P1vsPC:
					SingleTip.gameObject.SetActive(true);
					DoubleTip.gameObject.SetActive(false);
					break;
				case GameModel.P1vsP2:
				case GameModel.P1orP2vsPC:
					SingleTip.gameObject.SetActive(false);
					DoubleTip.gameObject.SetActive(true);
					break;
			}
			base.Start();
		}

		public override bool Ok(){
			// For a mode not listed, Ok does nothing and this UI stays shown.
			switch (GameMgr.gameModel) {
				case GameModel.P1vsPC:
					ShowOrHide(false);
					UI_P1vsPCModel.ShowOrHide(true);
					break;
				case GameModel.P1vsP2:
					ShowOrHide(false);
					UI_P1vsP2Model.ShowOrHide(true);
					break;
				case GameModel.P1orP2vsPC:
					ShowOrHide(false);
					UI_P1orP2vsPCModel.ShowOrHide(true);
					break;
			}
			return false;
		}

		public override bool onBack(){
			return false;
		}
}
