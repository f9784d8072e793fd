/*
 * Draws the main menu: a logo in the top-left corner and two centred columns of buttons. The left
 * column holds the four play modes, with the best free-landing time underneath; the right column
 * holds sound, options, credits, stats and quit. Every button passes a menu name to ActivateMenu
 * except the sound button, which toggles Master.SoundOn. As in the pause panel, Update turns
 * arrow, confirm and escape keys into a new currentFocus or a pending action, and DrawContent runs
 * that action on its next call and keeps GUI focus on currentFocus. Start marks the game state as
 * menu.
 */
using UnityEngine;
using System;

public class MenuPrincipale : MenuBase
{
	/// <summary>
	/// Optional; when it is null, no logo is drawn.
	/// </summary>
	public Texture Logo;

	/// <summary>
	/// Button name queued by Update, then carried out and cleared at the top of DrawContent.
	/// </summary>
	private string action = string.Empty;
	/// <summary>
	/// Button that should hold keyboard focus; OnShow sets it back to Learn each time the menu is
	/// shown.
	/// </summary>
	private string currentFocus = "btnLearn";

    protected override void Start()
    {
        base.Start();

        // Marks the global game state as being in the menu once the base startup has run.
        Master.GameState = eGameState.MENU;
    }

	protected override void DrawContent(float ContentWidth,float ContentHeight)
	{
        // Replays key-triggered actions with the same effect as the matching click handlers
        // further down.
        if (!string.IsNullOrEmpty(this.action))
        {
            switch (this.action)
            {
                case "btnLearn":
                    this.ActivateMenu("MenuLearn");
                    this.action = string.Empty;
                    break;
                case "btnMissions":
                    this.ActivateMenu("MenuMissions");
                    this.action = string.Empty;
                    break;
                case "btnFreeFlight":
                    this.ActivateMenu("MenuFreeFlight");
                    this.action = string.Empty;
                    break;
                case "btnFreeLanding":
                    this.ActivateMenu("MenuFreeLanding");
                    this.action = string.Empty;
                    break;
                // Inverts Master.SoundOn; the sound button's label follows the new value on the
                // next draw.
                case "btnSound":
                    if (Master.SoundOn)
                    {
                        Master.SoundOn = false;
                    }
                    else
                    {
                        Master.SoundOn = true;
                    }
                    this.action = string.Empty;
                    break;
                case "btnOptions":
                    this.ActivateMenu("MenuOptions");
                    this.action = string.Empty;
                    break;
                case "btnCredits":
                    this.ActivateMenu("MenuCredits");
                    this.action = string.Empty;
                    break;
                case "btnStats":
                    this.ActivateMenu("MenuStatistics");
                    this.action = string.Empty;
                    break;
                // Quit, whether clicked, confirmed or triggered by Escape, opens the MenuExit view
                // instead of closing the application directly.
                case "btnQuit":
                    this.ActivateMenu("MenuExit");
                    this.action = string.Empty;
                    break;
            }
        }

		if(this.Logo != null)
		{
            // The logo box is inset by one margin from the top-left and sized at 17% of each
            // content dimension, so 1000 by 600 gives 170 by 102; the texture is scaled to fit
            // inside it while keeping its aspect ratio.
            GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f,ContentHeight * 0.17f),this.Logo,ScaleMode.ScaleToFit);
		}

		// Flexible spaces around this vertical group, and again around the two inner columns,
		// centre the button block both horizontally and vertically.
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		
		GUILayout.Space(30);

		GUI.SetNextControlName("btnLearn");
		if(GUILayout.Button("Learn"))
		{
            this.ActivateMenu("MenuLearn");
		}
		
		GUI.SetNextControlName("btnMissions");
		if (GUILayout.Button("Missions"))
		{
            this.ActivateMenu("MenuMissions");
		}
		
		GUI.SetNextControlName("btnFreeFlight");
		if (GUILayout.Button("Free Flight"))
		{
            this.ActivateMenu("MenuFreeFlight");
		}
		
		GUI.SetNextControlName("btnFreeLanding");
		if (GUILayout.Button("Free Landing"))
		{
            this.ActivateMenu("MenuFreeLanding");
		}

		// The best free-landing time is stored in PlayerPrefs as whole seconds; a missing key
		// reads as 0, which hides the label. The seconds are added to midnight today and formatted
		// as minutes and seconds, so 125 is shown as 02:05.
		if(PlayerPrefs.GetInt("TimeFreeLanding",0) > 0)
		{
			GUILayout.Label(String.Format("{0:mm:ss}", DateTime.Today.AddSeconds(PlayerPrefs.GetInt("TimeFreeLanding",0))), style: "Inst24");
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		
		GUILayout.Space(30);

		// Both labels share one control name, so focus survives the switch between MUTE and SOUND
		// ON.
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

        GUI.SetNextControlName("btnOptions");
        if (GUILayout.Button("Options"))
        {
            this.ActivateMenu("MenuOptions");
        }
		
        GUI.SetNextControlName("btnCredits");
        if (GUILayout.Button("Credits"))
        {
            this.ActivateMenu("MenuCredits");
        }
		
		GUI.SetNextControlName("btnStats");
		if (GUILayout.Button("Stats"))
		{
            this.ActivateMenu("MenuStatistics");
		}
		
		GUI.SetNextControlName("btnQuit");
		if (GUILayout.Button("Quit"))
		{
            this.ActivateMenu("MenuExit");
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();

		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();

		// Outside Layout events, focus is forced back to currentFocus whenever the GUI reports
		// another control.
		if (Event.current.type != EventType.Layout)
		{
			if(GUI.GetNameOfFocusedControl() != this.currentFocus)
			{
				GUI.FocusControl(this.currentFocus);
			}
		}
	}

	/// <summary>
	/// Each time the menu is shown, focus starts again on Learn.
	/// </summary>
	protected override void OnShow ()
	{
		base.OnShow ();
		this.currentFocus = "btnLearn";
	}

	protected override void Update()
	{
		base.Update();

		switch(this.WindowState)
		{
			case eMenuWindowState.Active:
				
				// Navigation looks up the control the GUI reports as focused, not currentFocus; if
				// that name is none of the nine buttons, the key leaves focus unchanged. Down
				// walks Learn, Missions, Free Flight, Free Landing, Sound, Options, Credits,
				// Stats, Quit and wraps back to Learn.
				if(Input.GetKeyDown(KeyCode.DownArrow))
				{
					switch (GUI.GetNameOfFocusedControl())
					{
						case "btnLearn":
							this.currentFocus = "btnMissions";
							break;
						case "btnMissions":
                            this.currentFocus = "btnFreeFlight";
                            break;
                        case "btnFreeFlight":
                            this.currentFocus = "btnFreeLanding";
                            break;
						case "btnFreeLanding":
							this.currentFocus = "btnSound";
							break;
						case "btnSound":
							this.currentFocus = "btnOptions";
							break;
						case "btnOptions":
							this.currentFocus = "btnCredits";
							break;
						case "btnCredits":
							this.currentFocus = "btnStats";
							break;
						case "btnStats":
							this.currentFocus = "btnQuit";
							break;
						case "btnQuit":
							this.currentFocus = "btnLearn";
							break;
					}
				}
				else if (Input.GetKeyDown(KeyCode.UpArrow))
				{
					switch (GUI.GetNameOfFocusedControl())
					{
						case "btnLearn":
							this.currentFocus = "btnQuit";
							break;
						case "btnMissions":
							this.currentFocus = "btnLearn";
							break;
						case "btnFreeFlight":
							this.currentFocus = "btnMissions";
                            break;
                        case "btnFreeLanding":
                            this.currentFocus = "btnFreeFlight";
                            break;
                        case "btnSound":
                            this.currentFocus = "btnFreeLanding";
                            break;
						case "btnOptions":
							this.currentFocus = "btnSound";
							break;
						case "btnCredits":
							this.currentFocus = "btnOptions";
							break;
						case "btnStats":
							this.currentFocus = "btnCredits";
							break;
						case "btnQuit":
							this.currentFocus = "btnStats";
							break;
					}
				}
				else if (Input.GetKeyDown(KeyCode.RightArrow))
				{
					switch (GUI.GetNameOfFocusedControl())
					{
                        case "btnLearn":
                            this.currentFocus = "btnSound";
                            break;
                        case "btnMissions":
                            this.currentFocus = "btnOptions";
                            break;
                        case "btnFreeFlight":
							this.currentFocus = "btnCredits";
							break;
                        case "btnFreeLanding":
                            this.currentFocus = "btnStats";
                            break;
						case "btnSound":
							this.currentFocus = "btnLearn";
							break;
						case "btnOptions":
							this.currentFocus = "btnMissions";
							break;
						case "btnCredits":
							this.currentFocus = "btnFreeFlight";
							break;
						case "btnStats":
							this.currentFocus = "btnFreeLanding";
							break;
						case "btnQuit":
							this.currentFocus = "btnLearn";
							break;
					}
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    switch (GUI.GetNameOfFocusedControl())
                    {
                        case "btnLearn":
                            this.currentFocus = "btnSound";
                            break;
                        case "btnMissions":
                            this.currentFocus = "btnOptions";
                            break;
                        case "btnFreeFlight":
                            this.currentFocus = "btnCredits";
                            break;
                        case "btnFreeLanding":
                            this.currentFocus = "btnStats";
                            break;
                        case "btnSound":
                            this.currentFocus = "btnLearn";
                            break;
                        case "btnOptions":
                            this.currentFocus = "btnMissions";
                            break;
                        case "btnCredits":
                            this.currentFocus = "btnFreeFlight";
                            break;
                        case "btnStats":
                            this.currentFocus = "btnFreeLanding";
                            break;
                        case "btnQuit":
                            this.currentFocus = "btnLearn";
                            break;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
                {
                    this.action = "btnQuit";
                }
                else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
                {
                    switch (this.currentFocus)
                    {
                        case "btnLearn":
                            this.action = "btnLearn";
                            break;
                        case "btnMissions":
                            this.action = "btnMissions";
                            break;
                        case "btnFreeFlight":
                            this.action = "btnFreeFlight";
                            break;
                        case "btnFreeLanding":
                            this.action = "btnFreeLanding";
                            break;
                        case "btnSound":
                            this.action = "btnSound";
                            break;
                        case "btnOptions":
                            this.action = "btnOptions";
                            break;
                        case "btnCredits":
                            this.action = "btnCredits";
                            break;
                        case "btnStats":
                            this.action = "btnStats";
                            break;
                        case "btnQuit":
                            this.action = "btnQuit";
                            break;
                    }
                }
                break;
		}
	}
}
