/*
 * Draws the mission menu: Missions 1 to 3 in a left column and 4 to 6 in a right column, each with
 * its stored time underneath, plus a RESET button in the bottom-right corner that opens MenuReset.
 * Missions above Master.LevelReached are shown disabled, and keyboard or gamepad navigation skips
 * them. Update moves currentFocus or queues a command in action. DrawContent runs and clears that
 * command, lays out the buttons, then forces GUI focus onto currentFocus. Mouse clicks act at
 * once, and invisible buttons over the logo and the left strip return to the main menu.
 */
using UnityEngine;
using System;

public class MenuMissions : MenuBase
{
    public Texture Logo;
    public Texture TextureBack;

    /// <summary>
    /// Command queued by Update, empty when none. "btnBack" means return to the main menu; any
    /// other value is a button name.
    /// </summary>
    private string action = string.Empty;
    /// <summary>
    /// Mission 1 has no unlock check, so it is a focus target at any progress level.
    /// </summary>
    private string currentFocus = "btnMission1";

	protected override void OnShow()
	{
		base.OnShow();
		// Focus goes back to Mission 1 every time the menu appears.
		currentFocus = "btnMission1";
	}

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        // Running a command clears action, so it fires once and not on every later DrawContent
        // call.
        if (!string.IsNullOrEmpty(action))
        {
            switch (action)
            {
                case "btnBack":
                    ActivateMenu("MenuPrincipale");
                    action = string.Empty;
                    break;
                case "btnMission1":
                    // The level names Mission1 to Mission6 match the ones used by the mouse
                    // handlers below.
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission1");
                    action = string.Empty;
                    break;
                case "btnMission2":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission2");
                    action = string.Empty;
                    break;
                case "btnMission3":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission3");
                    action = string.Empty;
                    break;
                case "btnMission4":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission4");
                    action = string.Empty;
                    break;
                case "btnMission5":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission5");
                    action = string.Empty;
                    break;
                case "btnMission6":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission6");
                    action = string.Empty;
                    break;
				// Reset opens a separate menu instead of a level; the RESET button below opens the
				// same MenuReset.
				case "btnReset":
					ActivateMenu("MenuReset");
					action = string.Empty;
					break;
            }
        }

        if (Logo != null)
        {
            GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);
			// Clicking the top-left IconSize * 4 square over the logo returns to the main menu.
			if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
        }
        
		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2 - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);
		// The invisible strip below the logo square, down to the screen bottom, also returns to
		// the main menu.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - (Master.ActiveGuiSet.IconSize * 4)), string.Empty, "ClearSkin"))
        {
            ActivateMenu("MenuPrincipale");
        }

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Space(30);
		GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        GUI.SetNextControlName("btnMission1");
        if (GUILayout.Button("Mission 1"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission1");
        }
        // A stored time of zero or less, which includes the default when the key is missing, means
        // there is no time to show. An empty label in the same style is drawn instead, so each
        // button is always followed by one label.
        if (PlayerPrefs.GetInt("TimeMission1", 0) > 0)
        {
            // The seconds are added to midnight today and formatted as minutes and seconds, so 125
            // becomes 02:05. Hours are not in the format, so 3725 seconds (1 h 2 min 5 s) also
            // shows 02:05.
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission1", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        // From here on, mission n is disabled when Master.LevelReached is below n. GUI.enabled
        // goes back to true right after each button, so the time label under it is never greyed
        // out.
        GUI.enabled = true;

        // For example, with LevelReached 3, Missions 2 and 3 are enabled and 4 to 6 are disabled.
        if (Master.LevelReached < 2)
        {
            GUI.enabled = false;
        }
        GUI.SetNextControlName("btnMission2");
        if (GUILayout.Button("Mission 2"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission2");
        }
        GUI.enabled = true;
        if (PlayerPrefs.GetInt("TimeMission2", 0) > 0)
        {
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission2", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        if (Master.LevelReached < 3)
        {
            GUI.enabled = false;
        }
        GUI.SetNextControlName("btnMission3");
        if (GUILayout.Button("Mission 3"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission3");
        }
        GUI.enabled = true;
        if (PlayerPrefs.GetInt("TimeMission3", 0) > 0)
        {
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission3", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        // The right column holds Missions 4 to 6, with the same unlock rule and time labels.
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        if (Master.LevelReached < 4)
        {
            GUI.enabled = false;
        }
        GUI.SetNextControlName("btnMission4");
        if (GUILayout.Button("Mission 4"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission4");
        }
        GUI.enabled = true;
        if (PlayerPrefs.GetInt("TimeMission4", 0) > 0)
        {
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission4", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        if (Master.LevelReached < 5)
        {
            GUI.enabled = false;
        }
        GUI.SetNextControlName("btnMission5");
        if (GUILayout.Button("Mission 5"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission5");
        }
        GUI.enabled = true;
        if (PlayerPrefs.GetInt("TimeMission5", 0) > 0)
        {
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission5", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        if (Master.LevelReached < 6)
        {
            GUI.enabled = false;
        }
        GUI.SetNextControlName("btnMission6");
        if (GUILayout.Button("Mission 6"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Mission6");
        }
        GUI.enabled = true;
        if (PlayerPrefs.GetInt("TimeMission6", 0) > 0)
        {
            GUILayout.Label(string.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeMission6", 0))), "Inst24");
        }
        else
        {
            GUILayout.Label(string.Empty, "Inst24");
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

		// A second area covering the whole content is laid out apart from the centred columns.
		// Flexible space on the left and top pushes RESET to the bottom-right corner, with one
		// margin of spacing below it and to its right.
		GUILayout.BeginArea(new Rect(0, 0, ContentWidth, ContentHeight), string.Empty, "ClearSkin");
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUI.SetNextControlName("btnReset");
		if (GUILayout.Button("RESET"))
		{
			ActivateMenu("MenuReset");
		}
		GUILayout.Space(Master.ActiveGuiSet.Margin);
		GUILayout.EndVertical();
		GUILayout.Space(Master.ActiveGuiSet.Margin);
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
        
        // Keep the focus on the current button
        if (Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
        {
            GUI.FocusControl(currentFocus);
        }
    }

    protected override void Update()
    {
        base.Update();
        
        // Only process input if the menu is visible
        if (this.WindowState != eMenuWindowState.Active)
            return;
            
        // Handle gamepad/keyboard input
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Navigate to next button
            switch (GUI.GetNameOfFocusedControl())
            {
                case "btnMission1":
                    if (Master.LevelReached >= 2)
                    {
                        currentFocus = "btnMission2";
                    }
                    break;
                case "btnMission2":
                    if (Master.LevelReached >= 3)
                    {
                        currentFocus = "btnMission3";
                    }
                    break;
                case "btnMission3":
                    if (Master.LevelReached >= 4)
                    {
                        currentFocus = "btnMission4";
                    }
                    break;
                case "btnMission4":
                    if (Master.LevelReached >= 5)
                    {
                        currentFocus = "btnMission5";
                    }
                    break;
                case "btnMission5":
                    if (Master.LevelReached >= 6)
                    {
                        currentFocus = "btnMission6";
                    }
                    break;
                case "btnMission6":
                    currentFocus = "btnReset";
                    break;
                case "btnReset":
                    currentFocus = "btnMission1";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Navigate to previous button
            switch (GUI.GetNameOfFocusedControl())
            {
                case "btnMission1":
                    currentFocus = "btnReset";
                    break;
                case "btnMission2":
                    currentFocus = "btnMission1";
                    break;
                case "btnMission3":
                    currentFocus = "btnMission2";
                    break;
                case "btnMission4":
                    currentFocus = "btnMission3";
                    break;
                case "btnMission5":
                    currentFocus = "btnMission4";
                    break;
                case "btnMission6":
                    currentFocus = "btnMission5";
                    break;
                case "btnReset":
                    if (Master.LevelReached >= 6)
                    {
                        currentFocus = "btnMission6";
                    }
                    break;

            }
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Switch to the other column
            switch (GUI.GetNameOfFocusedControl())
            {
                case "btnMission1":
                    if (Master.LevelReached >= 4)
                    {
                        currentFocus = "btnMission4";
                    }
                    break;
                case "btnMission2":
                    if (Master.LevelReached >= 5)
                    {
                        currentFocus = "btnMission5";
                    }
                    break;
                case "btnMission3":
                    if (Master.LevelReached >= 6)
                    {
                        currentFocus = "btnMission6";
                    }
                    break;
                case "btnMission4":
                    currentFocus = "btnMission1";
                    break;
                case "btnMission5":
                    currentFocus = "btnMission2";
                    break;
                case "btnMission6":
                    currentFocus = "btnMission3";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Switch to the other column
            switch (GUI.GetNameOfFocusedControl())
            {
                case "btnMission1":
                    if (Master.LevelReached >= 4)
                    {
                        currentFocus = "btnMission4";
                    }
                    break;
                case "btnMission2":
                    if (Master.LevelReached >= 5)
                    {
                        currentFocus = "btnMission5";
                    }
                    break;
                case "btnMission3":
                    if (Master.LevelReached >= 6)
                    {
                        currentFocus = "btnMission6";
                    }
                    break;
                case "btnMission4":
                    currentFocus = "btnMission1";
                    break;
                case "btnMission5":
                    currentFocus = "btnMission2";
                    break;
                case "btnMission6":
                    currentFocus = "btnMission3";
                    break;
            }
        }
        // Handle back with Escape key or joystick button 3
        else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
        {
            // "btnBack" is mapped by DrawContent to the main menu.
            action = "btnBack";
        }
        // Handle select with Enter, joystick button 0 or Pause key
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
        {
            // Execute the action of the focused button
            switch (currentFocus)
            {
                case "btnMission1":
                    action = "btnMission1";
                    break;
                case "btnMission2":
                    action = "btnMission2";
                    break;
                case "btnMission3":
                    action = "btnMission3";
                    break;
                case "btnMission4":
                    action = "btnMission4";
                    break;
                case "btnMission5":
                    action = "btnMission5";
                    break;
                case "btnMission6":
                    action = "btnMission6";
                    break;
                case "btnReset":
                    action = "btnReset";
                    break;
            }
        }
    }
}
