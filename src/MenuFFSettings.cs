/*
 * Shows the free-flight settings screen and edits the shared settings held on Master: a button
 * that cycles the time of day, and sliders for wind, clouds, cloud height and fog. Update reads
 * keyboard and joystick input. It moves a named focus through the five controls, nudges the
 * focused slider, or queues a string action. DrawContent handles that action on its next pass,
 * draws the controls, and then forces GUI focus to match currentFocus. The logo corner opens the
 * main menu, while the left strip and the cancel action return to the free-flight menu.
 */
using UnityEngine;

public class MenuFFSettings : MenuBase
{
	public Texture Logo;
	public Texture TextureBack;
   	/// <summary>
   	/// Written by Update and consumed at the start of the next DrawContent, so a key press takes
   	/// effect inside a GUI pass; each handled case clears it so that it runs once.
   	/// </summary>
   	string action = string.Empty;
	/// <summary>
	/// Must match one of the SetNextControlName strings below for the focus call at the end of
	/// DrawContent to land; OnShow resets it to the time button.
	/// </summary>
	string currentFocus = "btnTime";

	protected override void DrawContent(float ContentWidth, float ContentHeight)
   	{
		if(!string.IsNullOrEmpty(action))
		{
			switch(action)
			{
				case "btnTime":
					// Time cycles DAY, DAWN, CLOUDY, NIGHT, then back to DAY; any other value,
					// including an empty string, restarts at DAY.
					switch(Master.SettingsTime)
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
					ActivateMenu("MenuFreeFlight");
					action = string.Empty;
				break;
			}			
		}

		if(Logo != null)
		{
			// The logo is fitted inside 17% of the content size, offset by the margin; for a 1000
			// by 600 content area that gives a box of 170 by 102.
			GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);

			// An invisible square button, four icons wide, covers the top-left corner over the
			// logo, so tapping there opens the main menu.
			if(GUI.Button(new Rect(0.0f, 0.0f, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
		}

		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, (ContentHeight / 2.0f) - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);

		// A transparent strip, four icons wide, runs from below the logo square to the bottom of
		// the screen and covers the back arrow drawn at mid-height; tapping it returns to free
		// flight.
		if(GUI.Button(new Rect(0.0f, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
		{
			ActivateMenu("MenuFreeFlight");
		}

		GUILayout.BeginArea(new Rect(0.0f, 0.0f, ContentWidth, ContentHeight));
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		// Each row pairs a label with a control, both a quarter of the screen width, and flexible
		// space on both sides centres the row.
		GUILayout.Label("TIME", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));

		GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUI.SetNextControlName("btnTime");
		if(GUILayout.Button(Master.SettingsTime, GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f)))
		{
			// Same cycle as the keyboard path above, run here when the time button is clicked.
			switch(Master.SettingsTime)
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
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.Label("WIND", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));

		GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUI.SetNextControlName("btnWind");
		// Every slider spans 0 to 1 and writes its value straight back to Master on each pass.
		Master.SettingsWind = GUILayout.HorizontalSlider(Master.SettingsWind, 0.0f, 1.0f, GUILayout.Width(Screen.width * 0.25f));

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.Label("CLOUDS", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));

		GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUI.SetNextControlName("btnClouds");
		Master.SettingsClouds = GUILayout.HorizontalSlider(Master.SettingsClouds, 0.0f, 1.0f, GUILayout.Width(Screen.width * 0.25f));

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.Label("CLOUDS HEIGHT", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));

		GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUI.SetNextControlName("btnCloudsHeight");
		Master.SettingsCloudsHeight = GUILayout.HorizontalSlider(Master.SettingsCloudsHeight, 0.0f, 1.0f, GUILayout.Width(Screen.width * 0.25f));

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.Label("FOG", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f));

		GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUI.SetNextControlName("btnFog");
		Master.SettingsFog = GUILayout.HorizontalSlider(Master.SettingsFog, 0.0f, 1.0f, GUILayout.Width(Screen.width * 0.25f));

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();

		// Focus is forced only outside Layout events and only when it differs, so GUI focus
		// follows currentFocus as Update changes it.
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
		{
		   GUI.FocusControl(currentFocus);
		}
   }

	protected override void Update()
	{
		base.Update();

		// Input is read only while the window state is Active.
		if(WindowState != eMenuWindowState.Active) return;
		
		// Up and Down use GetKeyDown, so one press moves one row; the list wraps between the time
		// and fog rows.
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			switch(currentFocus)
			{
				case "btnTime": currentFocus = "btnWind"; break;
				case "btnWind": currentFocus = "btnClouds"; break;
				case "btnClouds": currentFocus = "btnCloudsHeight"; break;
				case "btnCloudsHeight": currentFocus = "btnFog"; break;
				case "btnFog": currentFocus = "btnTime"; break;
			}
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			switch(currentFocus)
			{
				case "btnTime": currentFocus = "btnFog"; break;
				case "btnWind": currentFocus = "btnTime"; break;
				case "btnClouds": currentFocus = "btnWind"; break;
				case "btnCloudsHeight": currentFocus = "btnClouds"; break;
				case "btnFog": currentFocus = "btnCloudsHeight"; break;
			}
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			switch(currentFocus)
			{
				case "btnWind":
					Master.SettingsWind += 0.01f;
				break;

				case "btnClouds":
					Master.SettingsClouds += 0.01f;
				break;

				case "btnCloudsHeight":
					Master.SettingsCloudsHeight += 0.01f;
				break;

				case "btnFog":
					Master.SettingsFog += 0.01f;
				break;
			}
		}
		else if(Input.GetKey(KeyCode.LeftArrow))
		{
			switch(currentFocus)
			{
				case "btnWind":
					Master.SettingsWind -= 0.01f;
				break;

				case "btnClouds":
					Master.SettingsClouds -= 0.01f;
				break;

				case "btnCloudsHeight":
					Master.SettingsCloudsHeight -= 0.01f;
				break;

				case "btnFog":
					Master.SettingsFog -= 0.01f;
				break;
			}
		}
		else if((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown("joystick button 3")))
		{
			action = "btnCancel";
		}
		else if((Input.GetKeyDown(KeyCode.Return)) || (Input.GetKeyDown("joystick button 0")) || (Input.GetKeyDown(KeyCode.Pause)))
		{
			// Confirm acts only when the time button has focus; on a slider it does nothing.
			switch(currentFocus)
			{
				case "btnTime":
					action = "btnTime";
				break;
			}
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		// Every time the menu is shown, focus starts again on the time button.
		currentFocus = "btnTime";
	}
}
