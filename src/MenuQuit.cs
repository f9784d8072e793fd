/*
 * Shows an in-game quit confirmation with Cancel and Ok buttons, using the same pattern as the
 * pause panel. Update turns left, right, escape and confirm keys into a new currentFocus or a
 * queued action, and DrawContent carries out the action and pins GUI focus. Cancel returns to the
 * pause panel and Ok calls Application.Quit; OnShow and OnHide pause and unpause the game the same
 * way MenuPause does.
 */
using UnityEngine;

public class MenuQuit : ViewBase
{
	private string action = string.Empty;
	/// <summary>
	/// Focus starts on Ok, so a confirm key pressed right after the dialog opens quits the game.
	/// </summary>
	private string currentFocus = "btnOk";

	protected override void DrawContent (float ContentWidth, float ContentHeight)
	{
		if(!string.IsNullOrEmpty(this.action)) {

			switch(this.action) {

			case "btnCancel":
				this.Hide(false);
				// The pause panel is enabled after this view is hidden, which undoes the MenuPause
				// disable in OnHide below if Hide runs it.
				this.gameObject.GetComponent<MenuPause>().enabled = true;
				this.gameObject.GetComponent<MenuPause>().Show(false);
				this.action = string.Empty;
				break;
			case "btnOk":			
				// action is still cleared afterwards; Application.Quit is ignored when running
				// inside the editor.
				Application.Quit();
				this.action = string.Empty;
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
			this.Hide(false);
			this.gameObject.GetComponent<MenuPause>().enabled = true;
			this.gameObject.GetComponent<MenuPause>().Show(false);
		}
		
		GUI.SetNextControlName("btnOk");
		if(GUILayout.Button("Ok"))
		{
			Application.Quit();		
		}
		
		GUILayout.FlexibleSpace();		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		if (Event.current.type != EventType.Layout)
		{
			if (GUI.GetNameOfFocusedControl() != this.currentFocus)
			{
				GUI.FocusControl(this.currentFocus);
			}
		}
	}

	protected override void Update()
	{
		base.Update();

		switch(this.WindowState)
		{
			case eMenuWindowState.Active:
				
				// With only two buttons, Right and Left both swap focus between Cancel and Ok.
				if(Input.GetKeyDown(KeyCode.RightArrow))
				{
					switch (GUI.GetNameOfFocusedControl())
					{
					case "btnCancel":
						this.currentFocus = "btnOk";
						break;
					case "btnOk":
						this.currentFocus = "btnCancel";
						break;
					}
				}
				else if (Input.GetKeyDown(KeyCode.LeftArrow))
				{
					switch (GUI.GetNameOfFocusedControl())
					{
					case "btnCancel":
						this.currentFocus = "btnOk";
						break;
					case "btnOk":
						this.currentFocus = "btnCancel";
						break;
					}
				}
				else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
				{
					this.action = "btnCancel";
				}
				else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
				{
					switch (this.currentFocus)
					{
					case "btnCancel":
						this.action = "btnCancel";
						break;
					case "btnOk":
						this.action = "btnOk";
						break;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Keeps the game paused while the dialog is open and puts focus back on Ok; any enabled
	/// message components are switched off and on again as in MenuPause.
	/// </summary>
	protected override void OnShow ()
	{
		Master.Paused = true;
		this.currentFocus = "btnOk";

		// Ne pas cacher les messages importants
		if(Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled)
		{
			Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled = false;
			Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled = true;
		}
		
		if(Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled)
		{
			Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled = false;
			Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled = true;
		}
		
		if(Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled)
		{
			Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled = false;
			Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled = true;
		}
	}
	
	/// <summary>
	/// Same teardown as the pause panel: it closes in-game options and calibration, unpauses the
	/// game and disables MenuPause.
	/// </summary>
	protected override void OnHide ()
	{
		this.gameObject.GetComponent<MenuOptionsInGame>().Hide(false);
		this.gameObject.GetComponent<MenuCalibrateInGame>().Hide(false);
		Master.Paused = false;
		this.gameObject.GetComponent<MenuPause>().enabled = false;
	}
}
