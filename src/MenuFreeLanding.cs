/*
 * Draws the free-landing menu, with Free Landing and Settings buttons in a left column and a
 * Random button in a right column, and lets a keyboard or gamepad pick among them. Update turns
 * key presses into a new button name in currentFocus or a pending command in action. The next
 * DrawContent runs that command, clears it, lays out the buttons and forces GUI focus onto
 * currentFocus. Mouse clicks on the buttons act at once without going through action. Escape,
 * joystick button 3 and invisible buttons over the logo and the left strip all return to the main
 * menu.
 */
using UnityEngine;

public class MenuFreeLanding : MenuBase
{
    public Texture Logo;
    public Texture TextureBack;

    /// <summary>
    /// Command queued by Update and consumed by DrawContent. Empty means nothing is pending;
    /// otherwise it holds a button name or "MenuPrincipale" for going back.
    /// </summary>
    private string action = string.Empty;
    /// <summary>
    /// Must equal one of the names given to GUI.SetNextControlName in DrawContent, so that the
    /// focus step at the end of DrawContent lands on a button.
    /// </summary>
    private string currentFocus = "btnFreeLanding";

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        // Each command clears action right after it runs; without that reset it would run again on
        // every later DrawContent call.
        if (!string.IsNullOrEmpty(action))
        {
            switch (action)
            {
                case "MenuPrincipale":
                    ActivateMenu("MenuPrincipale");
                    action = string.Empty;
                    break;
                case "btnFreeLanding":
                    // Same level start as the mouse path for the Free Landing button below; the
                    // MenuStart component is looked up on the object named MenuPrincipale each
                    // time.
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeLanding");
                    action = string.Empty;
                    break;
                case "btnSettings":
                    ActivateMenu("MenuSettings");
                    action = string.Empty;
                    break;
                case "btnRandom":
                    GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("RandomLanding");
                    action = string.Empty;
                    break;
            }
        }

        if (Logo != null)
        {
            // The logo takes 17% of the content width and height, offset by the GUI set margin,
            // and is scaled to fit without distortion.
            GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), Logo, ScaleMode.ScaleToFit);
			// An invisible ClearSkin button over the top-left square of side IconSize * 4 (128
			// pixels when IconSize is 32) turns the logo area into a link back to the main menu.
			// It exists only when a logo is assigned.
			if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				ActivateMenu("MenuPrincipale");
			}
        }

		// The back arrow is one IconSize square at the left margin, with its top edge one icon
		// height above the vertical middle of the content.
		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2 - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);
		// An invisible strip under the logo square, also IconSize * 4 wide, runs from that height
		// down to the screen bottom. With IconSize 32 on a 720-pixel screen it covers y 128 to
		// 720, and a click anywhere on it returns to the main menu.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - (Master.ActiveGuiSet.IconSize * 4)), string.Empty, "ClearSkin"))
        {
            ActivateMenu("MenuPrincipale");
        }

        // Flexible spaces around the nested groups centre the two button columns both horizontally
        // and vertically.
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();

        GUILayout.Space(30);
        // The names set here are the values currentFocus and the Update switches use.
        GUI.SetNextControlName("btnFreeLanding");
        if (GUILayout.Button("Free Landing"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("FreeLanding");
        }
        GUI.SetNextControlName("btnSettings");
        if (GUILayout.Button("Settings"))
        {
            ActivateMenu("MenuSettings");
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();

        // The second column holds only Random, with the same 30-pixel top space as the first
        // column.
        GUILayout.BeginVertical();
        GUILayout.Space(30);
        GUI.SetNextControlName("btnRandom");
        if (GUILayout.Button("Random"))
        {
            GameObject.Find("MenuPrincipale").GetComponent<MenuStart>().StartLevel("RandomLanding");
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        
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
                case "btnFreeLanding":
                    currentFocus = "btnSettings";
                    break;
                case "btnSettings":
                    currentFocus = "btnRandom";
                    break;
                case "btnRandom":
                    currentFocus = "btnFreeLanding";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Navigate to previous button
            switch (currentFocus)
            {
                case "btnFreeLanding":
                    currentFocus = "btnRandom";
                    break;
                case "btnSettings":
                    currentFocus = "btnFreeLanding";
                    break;
                case "btnRandom":
                    currentFocus = "btnSettings";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Switch to the other column
            switch (currentFocus)
            {
                case "btnFreeLanding":
                    currentFocus = "btnRandom";
                    break;
                case "btnSettings":
                    currentFocus = "btnRandom";
                    break;
                case "btnRandom":
                    currentFocus = "btnFreeLanding";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Switch to the other column
            switch (currentFocus)
            {
                case "btnFreeLanding":
                    currentFocus = "btnRandom";
                    break;
                case "btnSettings":
                    currentFocus = "btnRandom";
                    break;
                case "btnRandom":
                    currentFocus = "btnFreeLanding";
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
                case "btnFreeLanding":
                    action = "btnFreeLanding";
                    break;
                case "btnSettings":
                    action = "btnSettings";
                    break;
                case "btnRandom":
                    action = "btnRandom";
                    break;
            }
        }
    }
    
    protected override void OnShow()
    {
        base.OnShow();
        
        // Reset focus to the first button when the menu is shown
        currentFocus = "btnFreeLanding";
    }
}
