/*
 * Draws the training menu, with Airbase and Carrier buttons stacked in one column that start the
 * Learn or LearnCarrier level, and lets a keyboard or gamepad move between them. Update stores the
 * focused button in currentFocus and queues a select or back command in action. DrawContent
 * carries out and clears that command, then forces GUI focus onto currentFocus. Mouse clicks start
 * levels directly, and invisible buttons over the logo and the left strip return to the main menu.
 */
using UnityEngine;

public class MenuLearn : MenuBase
{
    public Texture Logo;
    public Texture TextureBack;

    /// <summary>
    /// Pending command from Update. Empty means none; otherwise it holds a button name or
    /// "MenuPrincipale".
    /// </summary>
    private string action = string.Empty;
    private string currentFocus = "btnAirbase";

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        // A command is cleared once it runs, so later DrawContent calls do not repeat it.
        if (!string.IsNullOrEmpty(action))
        {
            switch (action)
            {
                case "MenuPrincipale":
                    ActivateMenu("MenuPrincipale");
                    action = string.Empty;
                    break;
                case "btnAirbase":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Learn");
                    action = string.Empty;
                    break;
                case "btnCarrier":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("LearnCarrier");
                    action = string.Empty;
                    break;

            }
        }

        if (Logo != null)
        {
            GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);
			// Clicking the top-left IconSize * 4 square over the logo goes back to the main menu.
			if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
        }

		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2 - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);
		// An invisible left strip from IconSize * 4 down to the screen bottom also returns to the
		// main menu.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - (Master.ActiveGuiSet.IconSize * 4)), string.Empty, "ClearSkin"))
        {
            ActivateMenu("MenuPrincipale");
        }

        // Flexible space on both sides of the outer horizontal group centres the content. The
        // inner row holds the button column and then an empty vertical group.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

		GUILayout.BeginVertical();

		GUILayout.Space(30);

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();

        GUILayout.FlexibleSpace();
        GUI.SetNextControlName("btnAirbase");
        if (GUILayout.Button("Airbase"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("Learn");
        }
        GUI.SetNextControlName("btnCarrier");
        if (GUILayout.Button("Carrier"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("LearnCarrier");
        }
		GUILayout.FlexibleSpace();

		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		
		// This column contains only flexible space and no controls.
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
            switch (currentFocus)
            {
                case "btnAirbase":
                    currentFocus = "btnCarrier";
                    break;
                case "btnCarrier":
                    currentFocus = "btnAirbase";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Navigate to previous button
            switch (currentFocus)
            {
                case "btnAirbase":
                    currentFocus = "btnCarrier";
                    break;
                case "btnCarrier":
                    currentFocus = "btnAirbase";
                    break;
            }
        }
        // Handle back with Escape key or joystick button 3
        else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
        {
            action = "MenuPrincipale";
        }
        // Handle select with Enter, joystick button 0 or Pause key
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
        {
            // Execute the action of the focused button
            switch (currentFocus)
            {
                case "btnAirbase":
                    action = "btnAirbase";
                    break;
                case "btnCarrier":
                    action = "btnCarrier";
                    break;
            }
        }
    }
    
    protected override void OnShow()
    {
        // Showing the menu puts focus back on Airbase.
        currentFocus = "btnAirbase";
    }
}
