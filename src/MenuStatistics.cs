/*
 * Shows the best and today's counts of gold and silver wings, read from Master, with a logo and a
 * back strip that both return to the main menu. In Update, Escape or joystick button 3 only
 * records an action. DrawContent applies and clears that action on its next pass.
 */
using UnityEngine;

public class MenuStatistics : MenuBase
{
	public Texture TextureWingsSilver;
	public Texture TextureWingsGold;
	public Texture TextureBack;
	public Texture Logo;
	
	/// <summary>
	/// Pending command set by Update; empty means none.
	/// </summary>
	private string action = string.Empty;
	
	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		// Element activated by the user notify as an "action"
		if (!string.IsNullOrEmpty(action)) 
		{
			switch (action) 
			{
				case "MenuPrincipale":
					ActivateMenu("MenuPrincipale");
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
		// Invisible button over the left strip below the logo area, used as the back control.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - (Master.ActiveGuiSet.IconSize * 4)), string.Empty, "ClearSkin"))
		{
			ActivateMenu("MenuPrincipale");
		}
		
		// Flexible spaces on every side centre the title and the three-column table within the
		// content area.
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.Label("F18 Carrier Landing");
				GUILayout.FlexibleSpace();
			
			
				GUILayout.BeginHorizontal();
				
					GUILayout.FlexibleSpace();
					
					// Left
					GUILayout.BeginVertical();
						
						// Titles
						GUILayout.Label("Best", GUILayout.Height(40));
						
						// Wings
						GUILayout.Space(10);
						// Counts in the left and right columns start 40 + 10 = 50 below the column
						// top. This matches the 50 spacing before the images in the middle column,
						// so each count lines up with its wings image.
						GUILayout.Label(Master.WingsGoldBest.ToString(), GUILayout.Height(32));
						GUILayout.Space(20);
						GUILayout.Label(Master.WingsSilverBest.ToString(), GUILayout.Height(32));
					GUILayout.EndVertical();
					
					// Middle
					GUILayout.BeginVertical();
					
						// Space
						GUILayout.Space(50);
						
						// Images
						GUILayout.Box(TextureWingsGold, "ClearSkin");
						GUILayout.Space(20);
						GUILayout.Box(TextureWingsSilver, "ClearSkin");
					GUILayout.EndVertical();
					
					
					// Right
					GUILayout.BeginVertical();
						
						// Titles
						GUILayout.Label("Today", GUILayout.Height(40));
						
						// Wings
						GUILayout.Space(10);
						GUILayout.Label(Master.WingsGoldToday.ToString(), GUILayout.Height(32));
						GUILayout.Space(20);
						GUILayout.Label(Master.WingsSilverToday.ToString(), GUILayout.Height(32));
					GUILayout.EndVertical();
					
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Escape is ignored unless this window is fully active, so it does nothing during show or
		// hide transitions.
		if (WindowState != eMenuWindowState.Active) return;
		
		// ESCAPE
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
		{
			action = "MenuPrincipale";
		}
	}
}
