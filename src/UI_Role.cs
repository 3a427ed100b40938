/*
 * Role selection screen that shows a description panel for the role button under the cursor. Each
 * directional override first lets BaseUI handle the move, then compares the current button name
 * with currentCursor and redraws only when it has changed. DisplayRoleAbout maps that name to a
 * child of Content/About, hides the previously shown panel and shows the new one.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///选角色
/// </summary>
public class UI_Role : BaseUI {
	private Transform roleAbout;
		private Transform lastRoleAbout;
		
		/// <summary>
		/// Name of the button whose panel is currently shown. Only DisplayRoleAbout sets it.
		/// </summary>
		private string currentCursor;
		
		public static void ShowOrHide(bool flag){
			ShowOrHide("UI_Role",flag);
		}
		
		public static UI_Role GetMe(){
			return ((UI_Role)getMe("UI_Role"));
		}
		
		public override void Start(){
			roleAbout = transform.Find("Content/About");
			
			base.Start();
			DisplayRoleAbout();
		}
		
		public override bool Ok(){
			 return base.Ok();
		}
		
		public override bool onBack() {
			ShowOrHide(false);
			return base.onBack();
		}

		public override bool Up(){
			base.Up();
			
			// If the cursor did not move, for example at the edge of the grid, the panel is not
			// redrawn.
			if (currentCursor == GetCurButton().name) return false;
			DisplayRoleAbout();
			return false;
		}
		
		public override bool Down(){
			base.Down();
			
			if (currentCursor == GetCurButton().name) return false;
			DisplayRoleAbout();
			return false;
		}

		public override bool Left(){
			base.Left();
			
			if (currentCursor == GetCurButton().name) return false;
			DisplayRoleAbout();
			return false;
		}

		public override bool Right(){
			base.Right();
			if (currentCursor == GetCurButton().name) return false;
			DisplayRoleAbout();
			return false;
		}
		
		private void DisplayRoleAbout(){
			currentCursor = GetCurButton().name;
			// Lad_About is the fallback, so any button name outside the four cases shows the Lad
			// panel.
			Transform t = roleAbout.Find("Lad_About");
			switch(currentCursor){
				case "Lad"  			: 	t = roleAbout.Find("Lad_About"); break;
				case "Girl"  			: 	t = roleAbout.Find("Girl_About"); break;
				case "Uncle"  			: 	t = roleAbout.Find("Uncle_About"); break;
				case "Sister"  			: 	t = roleAbout.Find("Sister_About"); break;
			}
			
			// lastRoleAbout is null on the first call, so nothing is hidden then. If t is the same
			// panel as before, it is hidden and shown again and stays visible.
			if (lastRoleAbout != null) lastRoleAbout.gameObject.SetActive(false);
			t.gameObject.SetActive(true);
			lastRoleAbout = t;
	
	}
	

}
