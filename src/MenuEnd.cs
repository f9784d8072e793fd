/*
 * Draws the end-of-mission panel on each GUI pass. It first picks a message and an optional wings
 * texture from the game state and the active level's medal mode. It then draws a full-size backing
 * box and centres the label and texture over it. On a win, Silver and Gold append a phrase to
 * Text, carrier landing chooses by wire number, and any other mode shows the level's completion
 * text; outside a win, Text is shown, or "Mission Failed" when Text is empty.
 */
using UnityEngine;

public class MenuEnd : ViewBase
{
	public Texture TextureWingsSilver;
	public Texture TextureWingsGold;
	Texture TextureWings;

	[HideInInspector]
	public string Text = string.Empty;

	string WinText = string.Empty;

	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		if(Master.GameState == eGameState.WIN)
		{
			switch(Master.ActiveLevel.MedalMode)
			{
				case eMedalMode.Silver:	WinText = Text + " GOT SILVER WINGS"; TextureWings = TextureWingsSilver; break;
				case eMedalMode.Gold:	WinText = Text + " GOT GOLD WINGS"; TextureWings = TextureWingsGold; break;
				case eMedalMode.CarrierLandingDriven:
					// Wires 1 and 2 pair with the gold texture and wires 3 and 4 with silver; any
					// other wire number changes neither WinText nor TextureWings on this pass.
					switch(Master.ActiveLevel.ActiveAereo.WireNumber)
					{
						case 1:	WinText = Text + " FIRST WIRE! GOLD SILVER WINGS"; TextureWings = TextureWingsGold; break;
						case 2:	WinText = Text + " SECOND WIRE! GOLD SILVER WINGS"; TextureWings = TextureWingsGold; break;
						case 3:	WinText = Text + " THIRD WIRE! GOT SILVER WINGS"; TextureWings = TextureWingsSilver; break;
						case 4:	WinText = Text + " FOURTH WIRE! GOT SILVER WINGS"; TextureWings = TextureWingsSilver; break;
					}
				break;
				default:
					WinText = Master.ActiveLevel.LevelCompleteText;
				break;
			}
		}
		else if(string.IsNullOrEmpty(Text))
		{
			WinText = "Mission Failed";
		}
		else
		{
			WinText = Text;
		}

		// Two areas on the same rect: the first paints an empty box as the background, and the
		// second lays out the content over it, with flexible space on each side to centre it.
		GUILayout.BeginArea(new Rect(0.0f, 0, ContentWidth, ContentHeight));
		GUILayout.Box(string.Empty, GUILayout.Height(ContentHeight), GUILayout.Width(ContentWidth));
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(0.0f, 0, ContentWidth, ContentHeight));
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.Label(WinText, "LabelWhite");
		GUILayout.Space(5.0f);
		// TextureWings is set only in the win branches, so it stays null until one of them has run
		// on this view.
		if(TextureWings != null)
		{
			GUILayout.Box(TextureWings, "ClearSkin");
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}
