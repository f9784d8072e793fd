/*
 * Shows a gyro calibration screen with three parts: a gauge whose two boxes split by device pitch,
 * a button that stores the calibration, and invisible hot areas that lead to the main or options
 * menu. Update turns keyboard and joystick presses into a pending action string. The next
 * DrawContent call carries that action out and clears it, so key presses and clicks run in the
 * same GUI pass. Focus is held on the single named button.
 */
using UnityEngine;

public class MenuCalibrate : MenuBase
{
	public Texture Logo;
	public Texture TextureBack;
	public Texture TextureGyro;

	/// <summary>
	/// Smoothed gauge fill from 0 to 1; it starts at 0.5, the midpoint.
	/// </summary>
	private float pitch = 0.5f;
	private string action = string.Empty;
	private string currentFocus = "btnCalibrate";

	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		// Each pending action is cleared after it runs, so one key press acts only once.
		if (!string.IsNullOrEmpty(action)) {
			switch (action) {
			case "btnCalibrate":
				// Calibrate
				InputHelper.SetCalibration();
				action = string.Empty;
				break;
			case "btnQuit":
				// Exit -> Option Menu
				this.ActivateMenu("MenuOptions");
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
		// Invisible button covering the left strip below the logo corner, from IconSize*4 down to
		// the screen bottom.
		if (GUI.Button(new Rect(0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
		{
			this.ActivateMenu("MenuOptions");
		}


		GUILayout.BeginArea(new Rect(0, 0, ContentWidth, ContentHeight));

		// Screen.height is an int, so this is integer division: an 801 pixel screen gives 400.
		float width = Screen.height / 2;
		if (Event.current.type == EventType.Repaint)
		{
			// Runs only on Repaint because OnGUI is called several times per frame. (pitch+90)/180
			// maps -90..90 to 0..1, so a pitch of 0 gives 0.5 and 45 gives 0.75. At 60 fps the
			// lerp factor is about 0.083 per frame.
			pitch = Mathf.Lerp(pitch, (InputHelper.GetPitch() + 90f) / 180, Time.deltaTime*5f);
		}
		GUI.Box(
				new Rect(Screen.width / 2 - (width / 2) * 0.7f, Screen.height / 2 - (width / 2), width * 0.7f, width * (1f-pitch)),
				string.Empty, "GyroHigh");
		// The negative height draws the low box upward from the gauge bottom. With width 400 and
		// pitch 0.75 the high box is 100 tall and the low box 300, so the two meet.
		GUI.Box(
				new Rect(Screen.width / 2 - (width / 2) * 0.7f, Screen.height / 2 + (width / 2), width * 0.7f, -width * (pitch)),
				string.Empty, "GyroLow");

		GUI.DrawTexture(
			new Rect(Screen.width / 2 - (width / 2), Screen.height / 2 - (width / 2), width , width ),
			TextureGyro);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUI.SetNextControlName("btnCalibrate");
		if (GUILayout.Button("CALIBRATE")) {
			InputHelper.SetCalibration();
		}
		GUILayout.EndVertical();
		GUILayout.Space(Master.ActiveGuiSet.Margin);
		GUILayout.EndHorizontal();

		GUILayout.EndArea();

		// Skipped during Layout; otherwise it moves focus back to currentFocus, the name Update
		// uses to pick the action.
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
				GUI.FocusControl(currentFocus);
	}

	protected override void Update ()
	{
		base.Update ();

		if (WindowState != eMenuWindowState.Active)
			return;

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3")) {
			action = "btnQuit";
		} else if (Input.GetKeyDown(KeyCode.Return) ||
		           Input.GetKeyDown("joystick button 0") ||
		           Input.GetKeyDown(KeyCode.Pause)) {
			switch (currentFocus) {
			case "btnCalibrate":
				action = "btnCalibrate";
				break;
			}
		} 
	}
}
