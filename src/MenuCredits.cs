/*
 * Shows a credits page with a column of centered text labels, a linked logo button and a MORE
 * GAMES button in the bottom right corner. Update turns Escape or joystick button 3 into a return
 * to the main menu. Return, joystick button 0 or Pause opens the more-games page. DrawContent
 * carries out the pending action on its next call and then clears it. The top left logo and the
 * left strip both lead back to the main menu too.
 */
using UnityEngine;

public class MenuCredits : MenuBase
{
	public UnityEngine.Texture CyvavanTexture;
    public UnityEngine.Texture TextureBack;
	public UnityEngine.Texture Logo;

	private string action = string.Empty;
	/// <summary>
	/// The only focusable button; Return in Update acts on it.
	/// </summary>
	private string currentFocus = "btnMoreGames";

	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		// Pending actions run inside the GUI pass and are cleared right away, so one key press
		// opens a page or switches menus once.
		if (!string.IsNullOrEmpty(action)) {
			switch (action) {
			case "MenuPrincipale":
				this.ActivateMenu("MenuPrincipale");
				action = string.Empty;
				break;
			case "btnMoreGames":
				Application.OpenURL("http://www.cyvavan.com/f18_moregames.html");
				action = string.Empty;
				break;
			}
		}

		// Loghino
		if (Logo != null) {
			GUI.DrawTexture(
				new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f),
				Logo,
				ScaleMode.ScaleToFit);

			if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
			{
				this.ActivateMenu("MenuPrincipale");
			}
		}

		// Back
		GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2 - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), TextureBack);
		// Invisible button covering the left strip below the logo corner, down to the screen
		// bottom.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
		{
			this.ActivateMenu("MenuPrincipale");
		}
		
		// Flexible spaces on all four sides center the label column within the content.
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("F18 Carrier Landing 2012.2");
		GUILayout.Label("");

		GUILayout.Label("Copyright 2012 alraRel");
		GUILayout.Label("Music by Marco Bellini");
		GUILayout.Label("Your comments will help us improve the game");
		
		GUILayout.Label("www.cyvavan.com");

        if (GUILayout.Button(CyvavanTexture, "ClearSkin"))
        {
            Application.OpenURL("http://www.cyvavan.com");
        }

		GUILayout.FlexibleSpace();

		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		// A separate area over the whole content places the button from the corner, independent of
		// the label layout above it.
		GUILayout.BeginArea(new Rect(0, 0, ContentWidth, ContentHeight) );

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUI.SetNextControlName("btnMoreGames");
		if (GUILayout.Button("MORE GAMES")) {
			Application.OpenURL("http://www.cyvavan.it/f18_moregames.html");
		}
		GUILayout.EndVertical();
		GUILayout.Space(Master.ActiveGuiSet.Margin);
		GUILayout.EndHorizontal();

		GUILayout.EndArea();

		// Outside Layout events, puts focus back on the button if it moved.
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
				GUI.FocusControl(currentFocus);
	}

	protected override void Update ()
	{
		base.Update ();

		if (WindowState != eMenuWindowState.Active)
			return;

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3")) {
			action = "MenuPrincipale";
		} else if (Input.GetKeyDown(KeyCode.Return) ||
		           Input.GetKeyDown("joystick button 0") ||
		           Input.GetKeyDown(KeyCode.Pause)) {
			// Any other focus value leaves no action.
			switch (currentFocus) {
			case "btnMoreGames":
				action = "btnMoreGames";
				break;
			}
		} 
	}
}
