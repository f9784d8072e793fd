/*
 * Plays an opening animation of two panels sliding apart from the screen centre. Once it is idle,
 * it lets another menu start a level or quit. OnGUI advances TimeElapsed on repaint events and
 * steps a state machine: wait (1), open (2), idle (3), close (4), then step 0. Step 0 applies the
 * chosen action by setting Master.SelectedLevelName and reloading the current scene. DrawMenu1
 * draws the panels from the shared position x.
 */
using UnityEngine;

public class MenuStart : MenuBase
{
	// Params
	public float Duration1 = 1;
	public float Duration2 = 1;
	public float Duration3 = 2;
	public float Duration4 = 1;

	// Dev
	public Texture TextureMenu1;
	
	// Step
	private int CurrentStep = 1;
	private float TimeElapsed;
	
	// X
	private float x = 0;
	private float Speed = 1;
	
	// Action
	private string action = string.Empty;
	
	protected override void OnHideCompleted()
	{
		
	}
	
	public void StartLevel(string Action)
	{
		// Requests are accepted only while idle at step 3, so calls made during the opening or
		// closing are dropped.
		if (CurrentStep != 3) return;
		
		action = Action;
		if (action == "quit")
		{
			Application.Quit();
		}
		else
		{
			TimeElapsed = 0;
			CurrentStep = 4; // Start the release animation
		}
	}
	
	void OnGUI()
	{
		GUI.depth = -15;
		
		// OnGUI runs several times per frame, so time is added only on Repaint events, once per
		// frame, scaled by Speed.
		if (CurrentStep > 0 && Event.current.type == EventType.Repaint)
		{
			TimeElapsed += Time.deltaTime * Speed;
		}
		
		// Transition depends on the current state
		switch (CurrentStep)
		{
			case 0: // Idle - Open Level if defined
				if (action != string.Empty)
				{
					if (action == "quit")
					{
						action = string.Empty;
						Application.Quit();
					}
					else
					{
						Master.SelectedLevelName = action;
						Application.LoadLevel(Application.loadedLevelName);
					}
				}
				
				break;
			
			
			case 1: // Wait
				
				if (TimeElapsed > Duration1)	
				{
					TimeElapsed = 0;
					CurrentStep = 2;
				}
				break;
			
			
			case 2: // Acceleration (Bounce back)
				x = Easing.EaseOut(TimeElapsed / Duration2, EasingType.Quintic);
				if (TimeElapsed > Duration2)
				{
					TimeElapsed = 0; 
					CurrentStep = 3;
					x = 1;
				}
				break;
			
			
			case 3: // Idle
				break;
				
			
			case 4: // Release
				x = Easing.EaseOut(1 - (TimeElapsed / Duration4), EasingType.Quintic);
				if (TimeElapsed > Duration4)
				{
					// Game time is frozen once the panels have closed, before step 0 loads the
					// scene.
					Time.timeScale = 0;
					TimeElapsed = 0; 
					CurrentStep = 0;
					x = 0;
				}
				break;
		}

		DrawMenu1(x);
	}
	
	private void DrawMenu1(float x) 
	{
		GUI.skin = Master.ActiveGuiSet.Skin;
		
		// Black Box
		GUI.Box(new Rect(0, Screen.height / 2 + (x * (Screen.height / 2 - Master.ActiveGuiSet.Margin * 3)), Screen.width, Screen.height), string.Empty);
		GUI.Box(new Rect(Screen.width - 1, - (Screen.height / 2) - 1 - (x * (Screen.height / 2 - Master.ActiveGuiSet.Margin * 3)), -Screen.width, Screen.height), string.Empty);
		
		if (action != "quit" && action != string.Empty)
		{
			GUI.Label(new Rect(0, Screen.height / 2 + Master.ActiveGuiSet.IconSize * 2 + (x * (Screen.height / 2 - Master.ActiveGuiSet.Margin * 3)), Screen.width, Screen.height), "LOADING...", "LabelWhite");
		}
		
		// Logo
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + (x * (Screen.height / 2 - Master.ActiveGuiSet.Margin * 3)), Screen.width, TextureMenu1.height), TextureMenu1);
		
		// Logo Mirror (Black bottom on top)
		GUI.DrawTexture(new Rect(Screen.width - 1, Screen.height / 2 - 1 - (x * (Screen.height / 2 - Master.ActiveGuiSet.Margin * 3)), -Screen.width, -TextureMenu1.height), TextureMenu1);
	}
}
