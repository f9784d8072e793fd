/*
 * Shows the free-flight menu, whose three stacked buttons start the "FreeFlight" or
 * "FreeFlightCarrier" level through the MenuStart component on "MenuPrincipale", or open
 * "MenuFFSettings". Mouse clicks act at once. Keyboard and joystick input goes through Update,
 * which moves currentFocus or queues an action string that DrawContent runs and clears on its next
 * call. Two invisible buttons on the left, over the logo and under the back arrow, return to the
 * main menu. DrawContent ends by moving GUI focus to currentFocus so the highlighted button
 * follows the arrow keys.
 */
using UnityEngine;

public class MenuFreeFlight : MenuBase
{
	public Texture Logo;
	public Texture TextureBack;
   	string action = string.Empty;
	/// <summary>
	/// Must match one of the names given to SetNextControlName below, or the focus push and the
	/// confirm switch find no button.
	/// </summary>
	string currentFocus = "btnAirbase";

	protected override void DrawContent(float ContentWidth, float ContentHeight)
   	{
		// Runs the action queued by Update, then clears it so it fires once.
		if(!string.IsNullOrEmpty(action))
		{
			switch(action)
			{
				case "MenuPrincipale":
					ActivateMenu("MenuPrincipale");
					action = string.Empty;
				break;

				case "btnAirbase":
					GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeFlight");
					action = string.Empty;
				break;
				case "btnCarrier":
					GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeFlightCarrier");
					action = string.Empty;
				break;

				case "btnSettings":
					ActivateMenu("MenuFFSettings");
					action = string.Empty;
				break;
			}			
		}

		if(Logo != null)
		{
			GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);

			// An invisible square over the top-left corner, IconSize * 4 on each side. With
			// IconSize 32 it covers 0..128 in both directions, and a click returns to the main
			// menu.
			if(GUI.Button(new Rect(0.0f, 0.0f, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
		}

		// The back arrow is one icon square, with its bottom edge at half the content height.
		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, (ContentHeight / 2.0f) - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);

		// An invisible strip in the left column, from just below the logo button to the bottom of
		// the screen. With IconSize 32 and Screen.height 720 it starts at y 128 and is 592 high.
		if(GUI.Button(new Rect(0.0f, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
		{
			ActivateMenu("MenuPrincipale");
		}

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Space(30);
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUI.SetNextControlName("btnAirbase");
		// Clicks start the level directly rather than through action.
		if(GUILayout.Button("Airbase"))
		{
			GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeFlight");
		}
		GUI.SetNextControlName("btnCarrier");
		if(GUILayout.Button("Carrier"))
		{
			GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeFlightCarrier");
		}
		GUI.SetNextControlName("btnSettings");
		if(GUILayout.Button("Settings"))
		{
			ActivateMenu("MenuFFSettings");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		// The right-hand column holds only flexible space and no controls.
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		// Focus is pushed only on non-Layout events, and only when it differs from currentFocus.
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
		{
		   GUI.FocusControl(currentFocus);
		}
   }

	protected override void Update()
	{
		base.Update();

		if(WindowState != eMenuWindowState.Active) return;
		
		// Down and Up cycle the three buttons with wrap-around: Down goes Airbase, Carrier,
		// Settings, then back to Airbase, and Up goes the other way.
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			switch(currentFocus)
			{
				case "btnAirbase":
					currentFocus = "btnCarrier";
				break;
				case "btnCarrier":
					currentFocus = "btnSettings";
				break;
				case "btnSettings":
					currentFocus = "btnAirbase";
				break;
			}
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			switch(currentFocus)
			{
				case "btnAirbase":
					currentFocus = "btnSettings";
				break;
				case "btnCarrier":
					currentFocus = "btnAirbase";
				break;
				case "btnSettings":
					currentFocus = "btnCarrier";
				break;
			}
		}
		else if((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown("joystick button 3")))
		{
			// Escape or joystick button 3 queue a return to the main menu.
			action = "MenuPrincipale";
		}
		else if((Input.GetKeyDown(KeyCode.Return)) || (Input.GetKeyDown("joystick button 0")) || (Input.GetKeyDown(KeyCode.Pause)))
		{
			// Confirm keys queue the action of the focused button.
			switch(currentFocus)
			{
				case "btnAirbase":
					action = "btnAirbase";
				break;
				case "btnCarrier":
					action = "btnCarrier";
				break;
				case "btnSettings":
					action = "btnSettings";
				break;
			}
		}
	}

	protected override void OnShow()
	{
		// Each time the menu is shown, focus starts on Airbase.
		currentFocus = "btnAirbase";
	}
}
