/*
 * Shows the pre-fight roster board. On start it plays the fight music, fills one to four player
 * slots with role icons and translated names according to GameMgr.gameModel, and sets the mode
 * title. Confirm and back are ignored until a 2-second DOTween delayed call reveals the GoOn
 * prompt and sets isOK. After that, confirm hides this UI and calls GameMgr.GameStart. Back opens
 * a notice offering a return to the Main scene, and isOnBack blocks confirm while that notice is
 * open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/**
 * 准备战斗
 */
public class UI_ReadyFight : BaseUI
{
		/// <summary>
		/// True while the return-to-main notice is open. ExitGame sets it, and only the notice's No
		/// callback clears it.
		/// </summary>
		private bool isOnBack = false;

		//排行信息
		private Transform rankingBoard;
		//p1信息
		private Transform p1Info;
		//p2信息
		private Transform p2Info;
		//p3信息
		private Transform p3Info;
		//p4信息
		private Transform p4Info;

		/// <summary>
		/// Continue prompt under RankingBoard. It is hidden in Start and shown by the same delayed
		/// call that sets isOK.
		/// </summary>
		private Transform goOn;


		private Text modelName;//模式名称

		/// <summary>
		/// Input gate for Ok and onBack; stays false until the 2-second delay has elapsed.
		/// </summary>
		private bool isOK=false;

		//关闭ui
		public static void ShowOrHide(bool flag)
		{
				BaseUI.ShowOrHide("UI_ReadyFight",flag);
		}
		//获得自己
		public static UI_ReadyFight GetMe()
        {
		    // The object registered under this name is cast directly, so a registered object of
		    // another type makes the cast throw InvalidCastException.
		    return (UI_ReadyFight)getMe("UI_ReadyFight");
        }

		public override void Start()
		{
			Singleton<musicMgr>.getMe().PlayMusic("bgm_Fight", SceneType.bgm, true, 0.7f);
			// Every slot path is relative to RankingBoard. Transform.Find returns null for a
			// missing path, so a renamed child makes the later SetActive or GetComponent calls
			// throw NullReferenceException.
			rankingBoard = transform.Find("RankingBoard");
			p1Info = rankingBoard.Find("Content/Athletes/Result_1P");

			p2Info = rankingBoard.Find("Content/Athletes/Result_2P");
			p3Info = rankingBoard.Find("Content/Athletes/Result_3P");
			p4Info = rankingBoard.Find("Content/Athletes/Result_4P");
			modelName =  rankingBoard.Find("Content/Title/ModelName").GetComponent<Text>();
			goOn =  rankingBoard.Find("GoOn");

			goOn.gameObject.SetActive(false);


			base.Start();
			// One callback both shows the prompt and opens the input gate, so the visible prompt
			// and accepted input always change together.
			DOVirtual.DelayedCall(2f, () => { goOn.gameObject.SetActive(true);isOK=true;});
			// DisplayRoleInfo only activates slots. Slots the mode does not use keep the active
			// state they had in the prefab.
			DisplayRoleInfo();//展示选手信息
		}

	


		public override bool Ok()
		{
			// The first guard covers the 2-second startup delay; the second covers the time the
			// notice is open.
			if (!isOK) return false;
			if (isOnBack) { return false; }
            ShowOrHide(false);
            // This UI is hidden before GameStart runs. Every path through Ok returns false.
            Singleton<GameMgr>.instance.GameStart();//开始选人，方向，一切的开始
			return false;
		}
		public override bool onBack()
		{
			logMgr.log("onBack");
			// Unlike Ok, this method has no isOnBack check, so a second back press while the
			// notice is up runs ExitGame again.
			if (!isOK) { return false; }
			ExitGame();
			return false;
		}

		private void ExitGame()
		{
			// Set before the notice is shown, so Ok is already blocked while the dialog is
			// visible.
			isOnBack = true;
			MessageTip tip = new MessageTip();
			tip.Msg = "要返回主界面吗?";
			tip.Ok = () =>
			{
				// Loads the Main scene directly without clearing isOnBack.
				SceneManager.LoadScene("Main");
			};

			tip.No = () =>
			{
				// Hides the notice and reopens confirm input.
				UI_Notice.ShowOrHide(false);
				isOnBack = false;
			};
			UI_Notice.ShowOrHide(true, tip);
		}



		//展示选手信息
		private void DisplayRoleInfo()
		{
			// A mode not listed below activates no slot and leaves the title text unchanged.
			switch (GameMgr.gameModel )
			{
					 
				// Each slot's icon comes from Resources at "Role/Icon/" plus the role name, and
				// its name text comes from RoleNameTranslator. For example, if p1Name is "X", the
				// sprite path is Role/Icon/X. If no sprite exists there, Resources.Load returns
				// null and the Image gets no sprite.
				case GameModel.P1vsPC:
					p1Info.gameObject.SetActive(true);//1P
				
					// In single-player mode slot 2 is the computer opponent, marked by ImgPC1 and
					// filled from pc1Name.
					p2Info.Find("ImgPC1").gameObject.SetActive(true);//COMP
					p2Info.gameObject.SetActive(true);
					
					//1PP
					p1Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.p1Name);
					p1Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.p1Name);
					//COMP
					p2Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc1Name);
					p2Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.pc1Name);
					
					modelName.text = "单人模式";
					break;
				case GameModel.P1vsP2:
					p1Info.gameObject.SetActive(true);//1P
					// In versus mode slot 2 is the second human, marked by Img2P and filled from
					// p2Name.
					p2Info.Find("Img2P").gameObject.SetActive(true);//2PP
					p2Info.gameObject.SetActive(true);
	
					
					//1PP
					p1Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.p1Name);
					p1Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.p1Name);
					//2PP
					p2Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.p2Name);
					p2Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.p2Name);
					
					
					modelName.text = "对站模式";
					break;
				// In doubles mode all four slots are used: humans in 1 and 2, computers from
				// pc1Name and pc2Name in 3 and 4. Slots 3 and 4 get no marker toggled here.
				case GameModel.P1orP2vsPC:
					p1Info.gameObject.SetActive(true);//1P
					p2Info.gameObject.SetActive(true);
					p2Info.Find("Img2P").gameObject.SetActive(true);//2P
					p3Info.gameObject.SetActive(true);
					p4Info.gameObject.SetActive(true);
					//1PP
					p1Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.p1Name);
					p1Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.p1Name);
					//2PP
					p2Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.p2Name);
					p2Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.p2Name);

					//COMP1PP
					p3Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc1Name);
					p3Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.pc1Name);
					//COMP2PP
					p4Info.Find("Icon").GetComponent<Image>().sprite =Resources.Load<Sprite>("Role/Icon/"+GameMgr.pc2Name);
					p4Info.Find("Name").GetComponent<Text>().text =Singleton<GameMgr>.instance.RoleNameTranslator(GameMgr.pc2Name);
					modelName.text = "双打模式";
					break;
			}
		}
}
