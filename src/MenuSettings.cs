/*
 * Edits the free-landing session settings and starts the level. Update reads arrow keys, Escape,
 * Enter and joystick buttons. It moves a named focus among six controls, changes the shared Master
 * settings, or records an activation in action. DrawContent applies and clears that action on its
 * next pass, then lays out the time button, four sliders and a start button. The names passed to
 * GUI.SetNextControlName must match the strings stored in currentFocus, because DrawContent forces
 * GUI focus to that name after layout. Starting goes through the MenuStart component on the
 * MenuPrincipale object.
 */
using UnityEngine;

public class MenuSettings : MenuBase
{
	public Texture Logo;
	public Texture TextureBack;
	
	/// <summary>
	/// Pending command set by Update and consumed once by DrawContent, which resets it to empty
	/// after handling it; empty means nothing is pending.
	/// </summary>
	private string action = string.Empty;
	/// <summary>
	/// Name of the control that keyboard and joystick input target. It must equal one of the names
	/// given to GUI.SetNextControlName below, and OnShow resets it to btnTime.
	/// </summary>
	private string currentFocus = "btnTime";
	
	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		// Element activated by the user notify as an "action"
		if (!string.IsNullOrEmpty(action)) 
		{
			switch (action) 
			{
				case "btnTime":
					// Cycles DAY, DAWN, CLOUDY, NIGHT and back to DAY; any other value, including
					// empty, becomes DAY. The same cycle runs when the button is clicked, so both
					// switches must change together.
					switch (Master.SettingsTime)
					{
						case "DAY":
							Master.SettingsTime = "DAWN";
							break;
						case "DAWN":
							Master.SettingsTime = "CLOUDY";
							break;
						case "CLOUDY":
							Master.SettingsTime = "NIGHT";
							break;
						case "NIGHT":
							Master.SettingsTime = "DAY";
							break;
						default:
							Master.SettingsTime = "DAY";
							break;
					}
					action = string.Empty;
					break;
				case "btnCancel":
					ActivateMenu("MenuFreeLanding");
					action = string.Empty;
					break;
				case "btnStart":
					// StartLevel returns without effect unless the MenuStart intro has reached its
					// idle step, so the action is cleared whether or not the level starts.
					GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeLanding");
					action = string.Empty;
					break;
			}
		}
		
		// Logo
		if (Logo != null)
		{
			GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);
			// Invisible button over the logo corner, four icons square, that returns to the main
			// menu.
			if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
		}
		
		// Back button on the left
		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2 - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);
		// Invisible button covering the left strip from below the logo area down to the screen
		// bottom, acting as the back control.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - (Master.ActiveGuiSet.IconSize * 4)), string.Empty, "ClearSkin"))
		{
			ActivateMenu("MenuFreeLanding");
		}
		
		// Main window
		GUILayout.BeginArea(new Rect(0, 0, ContentWidth, ContentHeight));
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					
					// Used Layout
					GUILayout.BeginVertical();
						
						// Time
						GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							
							// Time
							GUILayout.Label("TIME", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));
							GUILayout.Space(Master.ActiveGuiSet.Margin);
							GUI.SetNextControlName("btnTime");
							// A mouse click cycles the time the same way as the btnTime action
							// handled above.
							if (GUILayout.Button(Master.SettingsTime, GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f)))
							{
								switch (Master.SettingsTime)
								{
									case "DAY":
										Master.SettingsTime = "DAWN";
										break;
									case "DAWN":
										Master.SettingsTime = "CLOUDY";
										break;
									case "CLOUDY":
										Master.SettingsTime = "NIGHT";
										break;
									case "NIGHT":
										Master.SettingsTime = "DAY";
										break;
									default:
										Master.SettingsTime = "DAY";
										break;
								}
							}
							GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						// Wind
						GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							GUILayout.Label("WIND", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));
							GUILayout.Space(Master.ActiveGuiSet.Margin);
							GUI.SetNextControlName("btnWind");
							// Each slider writes its value, between 0 and 1, straight back into
							// the Master setting on every GUI pass.
							Master.SettingsWind = GUILayout.HorizontalSlider(Master.SettingsWind, 0, 1, GUILayout.Width(Screen.width * 0.25f));
							GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						// Clouds
						GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							GUILayout.Label("CLOUDS", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));
							GUILayout.Space(Master.ActiveGuiSet.Margin);
							GUI.SetNextControlName("btnClouds");
							Master.SettingsClouds = GUILayout.HorizontalSlider(Master.SettingsClouds, 0, 1, GUILayout.Width(Screen.width * 0.25f));
							GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						// Clouds Height
						GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							GUILayout.Label("CLOUDS HEIGHT", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));
							GUILayout.Space(Master.ActiveGuiSet.Margin);
							GUI.SetNextControlName("btnCloudsHeight");
							Master.SettingsCloudsHeight = GUILayout.HorizontalSlider(Master.SettingsCloudsHeight, 0, 1, GUILayout.Width(Screen.width * 0.25f));
							GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						// Fog
						GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							GUILayout.Label("FOG", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));
							GUILayout.Space(Master.ActiveGuiSet.Margin);
							GUI.SetNextControlName("btnFog");
							Master.SettingsFog = GUILayout.HorizontalSlider(Master.SettingsFog, 0, 1, GUILayout.Width(Screen.width * 0.25f));
							GUILayout.FlexibleSpace();
						GUILayout.EndHorizontal();
						
						GUILayout.FlexibleSpace();
					GUILayout.EndVertical();
					
					// Used Layout
					GUILayout.BeginVertical();
						
						GUILayout.FlexibleSpace();
						GUI.SetNextControlName("btnStart");
						// Same call as the btnStart action; MenuStart ignores the click unless its
						// intro is idle.
						if (GUILayout.Button("START")) GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeLanding");
					GUILayout.EndVertical();
					
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
		GUILayout.EndArea();
		
		// Force the focus
		if ((Event.current.type != EventType.Layout) && (GUI.GetNameOfFocusedControl() != currentFocus))
		{
			GUI.FocusControl(currentFocus);
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Input is ignored unless this window is fully active, so keys pressed during show or hide
		// transitions do nothing.
		if (WindowState != eMenuWindowState.Active) return;
		
		// DOWN
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			// Down walks Time, Wind, Clouds, Clouds Height, Fog, Start and wraps from Start back
			// to Time; up walks the same ring in reverse.
			switch (currentFocus) 
			{
				case "btnTime": currentFocus = "btnWind";
				break;
				case "btnWind": currentFocus = "btnClouds";
				break;
				case "btnClouds": currentFocus = "btnCloudsHeight";
				break;
				case "btnCloudsHeight": currentFocus = "btnFog";
				break;
				case "btnFog": currentFocus = "btnStart";
				break;
				case "btnStart": currentFocus = "btnTime";
				break;
			}
		}
		
		// UP
		else if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			switch (currentFocus) 
			{
				case "btnTime": currentFocus = "btnStart";
				break;
				case "btnWind": currentFocus = "btnTime";
				break;
				case "btnClouds": currentFocus = "btnWind";
				break;
				case "btnCloudsHeight": currentFocus = "btnClouds";
				break;
				case "btnFog": currentFocus = "btnCloudsHeight";
				break;
				case "btnStart": currentFocus = "btnFog";
				break;
			}
		}
		
		// RIGHT
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			switch (currentFocus)
			{
				case "btnWind": Master.SettingsWind += 0.01f;
				break;
				case "btnClouds": Master.SettingsClouds += 0.01f;
				break;
				case "btnCloudsHeight": Master.SettingsCloudsHeight += 0.01f;
				break;
				case "btnFog": Master.SettingsFog += 0.01f;
				break;
			}
		}
		
		// LEFT
		else if (Input.GetKey(KeyCode.LeftArrow))
		{
			switch (currentFocus)
			{
				case "btnWind": Master.SettingsWind -= 0.01f;
				break;
				case "btnClouds": Master.SettingsClouds -= 0.01f;
				break;
				case "btnCloudsHeight": Master.SettingsCloudsHeight -= 0.01f;
				break;
				case "btnFog": Master.SettingsFog -= 0.01f;
				break;
			}
		}
		
		// ESCAPE
		else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
		{
			action = "btnCancel";
		}
		
		// ENTER
		else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
		{
			switch (currentFocus)
			{
				case "btnTime": action = "btnTime";
				break;
				case "btnStart": action = "btnStart";
				break;
			}
		}
	}
	
	protected override void OnShow()
	{
		base.OnShow();
		// Each time the menu is shown, focus starts again on the Time control.
		currentFocus = "btnTime";
	}
}
