/*
 * Lets the player choose an input device, remote control or Kinect, and reacts to Kinect
 * connection events. Start subscribes ConnectKinect and NoConnectionKinect to LianJieAndroid.yes
 * and no, which toggle the Kinect and NoKinect groups, and switches keyMgr to P1vsP2 mode. Down
 * marks the button under the cursor as the choice and sets isSelect; Up clears the choice and
 * returns focus to that button. Ok does nothing until a choice is marked, then opens the begin
 * screen for the chosen device, switches keyMgr back to normal and unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///选择游戏模式
/// </summary>
public class UI_SelectGameModel : BaseUI
{
	
	 
		/// <summary>
		/// The chosen device button. It starts as RemoteControl and is updated by Down.
		/// </summary>
		private Button lastButton;
		
		private bool isSelect = false;
        private Transform kinect;
        private Transform noKinect;

        /// <summary>
        /// Counts yes events and increments only while the count is at most 3, so it stops at 4.
        /// Starting from 0, five yes events leave it at 4. NoConnectionKinect resets it to 0.
        /// </summary>
        private int connectionCount;
		
		//关闭ui
		public static void ShowOrHide(bool flag) {
			ShowOrHide("UI_SelectGameModel", flag);
		}
		//获得自己
		public static UI_SelectGameModel GetMe() {
			return (UI_SelectGameModel)getMe("UI_SelectGameModel");
		}

		public override bool onBack() {
			ExitGame();
			// Returns true, unlike the other back handlers here. The notice gets no No callback.
			return true;
		}

		private void ExitGame() {
			MessageTip tip = new MessageTip();
			tip.Msg = "要退出游戏吗?";
			tip.Ok = () => {
				Application.Quit();
			};
			UI_Notice.ShowOrHide(true, tip);
		}



        /// <summary>
        /// 连接kinect
        /// </summary>
        public void ConnectKinect()
        {
            if (connectionCount <= 3)
            {
                connectionCount++;
            }
            kinect.gameObject.SetActive(true);
            noKinect.gameObject.SetActive(false);
        }

        /// <summary>
        /// 没有连接kinect
        /// </summary>
        public void NoConnectionKinect()
        {
            // Only after at least one connection event does a disconnect clear the choice and move
            // the cursor back to RemoteControl.
            if (connectionCount >= 1)
            {
                isSelect = false;
                connectionCount = 0;
                m_key.setCurKey("RemoteControl");
            }
            kinect.gameObject.SetActive(false);
            // The Kinect button's Select marker is hidden as well as the group.
            kinect.Find("Select").gameObject.SetActive(false);
            noKinect.gameObject.SetActive(true);
           
        }

        private void RegisterAction()
        {
            LianJieAndroid.yes += ConnectKinect;//连接
            LianJieAndroid.no += NoConnectionKinect;//没有连接			
        }

        private void DeleteAction()
        {
            // Called only from Ok.
            LianJieAndroid.yes -= ConnectKinect;//连接
            LianJieAndroid.no -= NoConnectionKinect;//没有连接		
        }
        
		public override void Start()
		{
			base.Start();
			lastButton = FindButtonByName("Content/RemoteControl");
            kinect=transform.Find("Content/Kinect");
            noKinect = transform.Find("Content/NoKinect");
            kinect.gameObject.SetActive(false);
            noKinect.gameObject.SetActive(true);
            RegisterAction();
            // keyMgr stays in P1vsP2 mode while this screen is active; Ok sets it back to normal.
            Singleton<keyMgr>.instance.ChangeGameMode(GameModel.P1vsP2);
		}
		
		//确定按钮
		public override bool Ok()
		{
            if (isSelect == false) return false;
			// A button name other than these two opens no screen, but the mode reset and
			// unsubscription below still run.
			if (lastButton.name.Equals("RemoteControl"))
				RemoteControl();
			else if (lastButton.name.Equals("Kinect"))
				Kinect();
            Singleton<keyMgr>.instance.ChangeGameMode(GameModel.normal);
            DeleteAction();
			return false;
		}

		//手机遥控器
		private void RemoteControl()
		{
			ShowOrHide(false);
            Singleton<keyMgr>.instance.gamepadType = GamepadType.PC;
            UI_Begin_RC.ShowOrHide(true);
		}

		//Kinect
		private void Kinect()
		{
			ShowOrHide(false);
            Singleton<keyMgr>.instance.gamepadType = GamepadType.Kinect;
			UI_Begin.ShowOrHide(true);
		    // The returned GamepadBatteryLevel instance is discarded.
		    Singleton<GamepadBatteryLevel>.getMe();
		}
		
		
		public override bool Up()
		{
			isSelect = false;
			
			// Returns focus to the chosen button and hides its marker. base.Up is not called.
			m_key.setCurKey(lastButton);
			lastButton.transform.Find("Select").gameObject.SetActive(false);
			return false;
		}
		
		public override bool Down()
		{
			isSelect = true;
            // When the cursor is on OK, isSelect is still set to true, but lastButton stays
            // unchanged and the cursor does not move.
            if (GetCurButton().name.Equals("OK")) return false;
			lastButton = GetCurButton();
			GetCurButton().transform.Find("Select").gameObject.SetActive(true);
			// The current button is recorded and marked before base.Down moves the cursor away.
			base.Down();
			return false;
		}
}
