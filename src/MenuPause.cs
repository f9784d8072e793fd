/*
 * Draws the in-game pause panel and drives it from both mouse clicks and keyboard or joystick
 * input. A click acts at once inside DrawContent. Update only records the chosen button name in
 * action, which the next DrawContent call carries out and then clears, so key-driven actions run
 * inside the GUI drawing code just as clicks do. Update also moves currentFocus along a fixed
 * five-button cycle, and DrawContent keeps the GUI's keyboard focus pinned to that name. OnShow
 * sets Master.Paused and puts focus back on Home; OnHide clears Master.Paused, hides the in-game
 * options and calibration views and disables this component.
 */
using UnityEngine;

public class MenuPause : ViewBase
{
    /// <summary>
    /// Pending button name set by Update from key input; empty means nothing to do. Every branch
    /// that handles it resets it to empty, so a later DrawContent call does not repeat the action.
    /// </summary>
    private string action = string.Empty;
    /// <summary>
    /// Name of the button that should hold keyboard focus. It must match one of the names given to
    /// GUI.SetNextControlName below, or the navigation switches in Update find no case and the
    /// arrow keys stop moving it.
    /// </summary>
    private string currentFocus = "btnHome";

    protected override void DrawContent(float ContentWidth,float ContentHeight)
    {
        // Key-triggered actions run here, before the buttons are drawn, and repeat what the
        // matching button click does further down.
        if (!string.IsNullOrEmpty(this.action))
        {
            Debug.Log(this.action);
            switch(this.action)
            {
                // Returns to the main menu: the menu view to use after the reload is stored on
                // Master, the selected level is cleared, and the current scene is loaded again.
                case "btnHome":
                    this.Hide(false);
                    Master.ActiveMenuView = "MenuPrincipale";
                    Master.SelectedLevelName = string.Empty;
                    Application.LoadLevel(Application.loadedLevelName);
                    this.action  = string.Empty;
                    break;
                case "btnRestart":
                    this.Hide(false);
                    Application.LoadLevel(Application.loadedLevelName);
                    this.action  = string.Empty;
                    break;
                case "btnOptions":
                    this.Hide(false);
                    this.gameObject.GetComponent<MenuOptionsInGame>().enabled = true;
                    this.gameObject.GetComponent<MenuOptionsInGame>().Show();
                    this.action  = string.Empty;
                    break;
                // Inverts Master.SoundOn; on the next draw the sound button shows MUTE or SOUND ON
                // to match the new value.
                case "btnSound":
                    if(Master.SoundOn)
                    {
                        Master.SoundOn = false;
                    }
                    else
                    {
                        Master.SoundOn = true;
                    }
                    this.action  = string.Empty;
                    break;
                case "btnQuit":
                    this.Hide(false);
                    this.gameObject.GetComponent<MenuQuit>().enabled = true;
                    this.gameObject.GetComponent<MenuQuit>().Show();
                    this.action  = string.Empty;
                    break;
                // Escape or joystick button 3 ends up here; unlike the other branches, Hide is
                // called with no argument.
                case "ExitPause":
                    this.Hide();
                    this.action  = string.Empty;
                    break;
            }
        }

        GUI.skin = Master.ActiveGuiSet.Skin;
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();

        GUILayout.Space(Master.ActiveGuiSet.Margin);

        // Each button is named just before it is created, so GUI.FocusControl and
        // GetNameOfFocusedControl can refer to it by the same strings used in currentFocus and
        // action.
        GUI.SetNextControlName("btnHome");
        if (GUILayout.Button("Home"))
        {
            this.Hide(false);
            Master.ActiveMenuView = "MenuPrincipale";
            Master.SelectedLevelName = string.Empty;
            Application.LoadLevel(Application.loadedLevelName);
        }

        GUI.SetNextControlName("btnRestart");
        if (GUILayout.Button("Restart"))
        {
            this.Hide(false);
            Application.LoadLevel(Application.loadedLevelName);
        }

        GUI.SetNextControlName("btnOptions");
        if (GUILayout.Button("Options"))
        {
            this.Hide(false);
            this.transform.GetComponent<MenuOptionsInGame>().enabled = true;
            this.transform.GetComponent<MenuOptionsInGame>().Show();
        }

        // Both labels share one control name, so focus stays on the sound button when its text
        // switches between MUTE and SOUND ON.
        GUI.SetNextControlName("btnSound");
        if(Master.SoundOn)
        {
            if(GUILayout.Button("MUTE"))
            {
                Master.SoundOn = false;
            }
        }
        else
        {
            if(GUILayout.Button("SOUND ON"))
            {
                Master.SoundOn = true;
            }
        }      

        // Three margins of extra space set Quit apart from the other buttons.
        GUILayout.Space(Master.ActiveGuiSet.Margin * 3);

        GUI.SetNextControlName("btnQuit");
        if (GUILayout.Button("Quit"))
        {
            this.Hide(false);
            this.gameObject.GetComponent<MenuQuit>().enabled = true;
            this.gameObject.GetComponent<MenuQuit>().Show();
        }
        

        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();

        // Outside Layout events, focus is pulled back to currentFocus whenever the GUI reports a
        // different control, so the highlight follows the arrow-key navigation done in Update.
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

        // Keys are read only while the window state is Active; in any other state they are
        // ignored.
        switch(this.WindowState)
        {
            case eMenuWindowState.Active:
                
                // Down walks Home, Restart, Options, Sound, Quit and wraps from Quit back to Home;
                // Up walks the same cycle backwards. For example, two Down presses starting from
                // Home leave focus on Options.
                if(Input.GetKeyDown(KeyCode.DownArrow))
                {
                    switch (this.currentFocus)
                    {
                        case "btnHome":
                            this.currentFocus = "btnRestart";
                            break;
                        case "btnRestart":
                            this.currentFocus = "btnOptions";
                            break;
                        case "btnOptions":
                            this.currentFocus = "btnSound";
                            break;
                        case "btnSound":
                            this.currentFocus = "btnQuit";
                            break;
                        case "btnQuit":
                            this.currentFocus = "btnHome";
                            break;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    switch (this.currentFocus)
                    {
                        case "btnHome":
                            this.currentFocus = "btnQuit";
                            break;
                        case "btnRestart":
                            this.currentFocus = "btnHome";
                            break;
                        case "btnOptions":
                            this.currentFocus = "btnRestart";
                            break;
                        case "btnSound":
                            this.currentFocus = "btnOptions";
                            break;
                        case "btnQuit":
                            this.currentFocus = "btnSound";
                            break;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
                {                    
                    this.action = "ExitPause";                    
                }
                else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
                {
                    Debug.Log(this.currentFocus);
                    switch (this.currentFocus)
                    {
                        case "btnHome":
                            this.action = "btnHome";
                            break;
                        case "btnRestart":
                            this.action = "btnRestart";
                            break;
                        case "btnOptions":
                            this.action = "btnOptions";
                            break;
                        case "btnSound":
                            this.action = "btnSound";
                            break;
                        case "btnQuit":
                            this.action = "btnQuit";
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

	/// <summary>
	/// Pauses the game and puts keyboard focus back on Home. Each of the level's message, intro and
	/// end components that is enabled is switched off and on again in the same call, so it ends
	/// enabled; the toggle fires Unity's OnDisable and OnEnable callbacks on that component.
	/// </summary>
	protected override void OnShow ()
	{
		Master.Paused = true;
		this.currentFocus = "btnHome";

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
	
	protected override void OnHide ()
	{
		// Closes the in-game options and calibration views before unpausing, then disables this
		// component; MenuQuit enables it again before showing it.
		this.gameObject.GetComponent<MenuOptionsInGame>().Hide(false);
		this.gameObject.GetComponent<MenuCalibrateInGame>().Hide(false);
		Master.Paused = false;
		this.gameObject.GetComponent<MenuPause>().enabled = false;
	}
}
