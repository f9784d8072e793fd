/*
 * Shows a centred Cancel/Ok confirmation dialog. Cancel returns to the main menu, and Ok asks the
 * MenuStart component on the "MenuPrincipale" object to start the "quit" level. Update turns
 * keyboard and joystick input into a focus target and a pending action. DrawContent carries out
 * that action on its next call, then draws the buttons and moves keyboard focus to match
 * currentFocus.
 */
using UnityEngine;

public class MenuExit : MenuBase
{
	/// <summary>
	/// Pending command, set by Update or by the Ok button. The start of the next DrawContent runs
	/// it and clears it; an empty string means nothing to do.
	/// </summary>
	string action = string.Empty;
	string currentFocus = "btnOk";

	protected override void DrawContent(float ContentWidth, float ContentHeight)
   	{
		if(!string.IsNullOrEmpty(action))
		{
			switch(action)
			{
				case "btnCancel":
					ActivateMenu("MenuPrincipale");
					action = string.Empty;
				break;

				case "btnOk":
					GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("quit");
					action = string.Empty;
				break;
			}
		}

		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUI.SetNextControlName("btnCancel");
		if(GUILayout.Button("Cancel"))
		{
			ActivateMenu("MenuPrincipale");
		}

		GUI.SetNextControlName("btnOk");
		if(GUILayout.Button("Ok"))
		{
			action = "btnOk";
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		// Focus is pushed only on non-Layout events, and only when the focused control's name
		// differs from currentFocus.
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
		{
		   GUI.FocusControl(currentFocus);
		}
   }

	protected override void OnShow()
	{
		base.OnShow();
		// Each time the dialog is shown, focus starts on Ok again.
		currentFocus = "btnOk";
	}

	protected override void Update()
	{
		base.Update();

		if(WindowState != eMenuWindowState.Active) return;
		
		// With only two buttons, Right and Left both just swap focus between them.
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			switch(GUI.GetNameOfFocusedControl())
			{
				case "btnCancel":
					currentFocus = "btnOk";
				break;
				
				case "btnOk":
					currentFocus = "btnCancel";
				break;
			}
		}
		else if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			switch(GUI.GetNameOfFocusedControl())
			{
				case "btnCancel":
					currentFocus = "btnOk";
				break;
				
				case "btnOk":
					currentFocus = "btnCancel";
				break;
			}
		}
		else if((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown("joystick button 3")))
		{
			action = "btnCancel";
		}
		else if((Input.GetKeyDown(KeyCode.Return)) || (Input.GetKeyDown("joystick button 0")) || (Input.GetKeyDown(KeyCode.Pause)))
		{
			switch(currentFocus)
			{
				case "btnCancel":
					action = "btnCancel";
				break;

				case "btnOk":
					action = "btnOk";
				break;
			}
		}
	}
}
