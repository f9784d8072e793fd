/*
 * Shows the gyro calibration gauge as an in-game view that pauses the game while it is open.
 * Update maps Escape, Return, joystick buttons and arrow keys to a pending action or a new focus,
 * and DrawContent runs the pending action on its next call. OK resumes play. Back hides this view,
 * then enables and shows the in-game options view. OnHide unpauses and disables this component, so
 * anything that shows it again must enable it first.
 */
using UnityEngine;

public class MenuCalibrateInGame : ViewBase
{
	public UnityEngine.Texture TextureGyro;

	private float pitch = 0.7f;
	private string action = string.Empty;
	private string currentFocus = "btnCalibrate";
    /// <summary>
    /// Real time of the previous gauge step; OnShow resets it.
    /// </summary>
    private float lastTime;

	protected override void DrawContent(float ContentWidth, float ContentHeight)
	{
		if (!string.IsNullOrEmpty(action)) {
			switch (action) {
			case "btnCalibrate":
				// Calibrate
				InputHelper.SetCalibration();
				action = string.Empty;
				break;
			case "btnOk":
				// Hide calibrate view
				this.Hide(false);
				Master.Paused = false;
				action = string.Empty;
				break;
			case "btnBack":
				// Hide calibrate view
				this.Hide(false);
				this.transform.GetComponent<MenuOptionsInGame>().enabled = true;
				this.transform.GetComponent<MenuOptionsInGame>().Show(false);
				action = string.Empty;
				break;
			}
		}

		// The gauge is a square half the content height tall; the boxes inside it are 70 percent
		// of that wide.
		float width = ContentHeight/2;
        // Uses real elapsed time instead of Time.deltaTime, so the smoothing does not depend on
        // Time.timeScale. It runs on every GUI call, and each call adds only the time since the
        // last one. Mathf.Lerp clamps t at 1, so any gap over 0.2 s snaps straight to the target.
        pitch = Mathf.Lerp(pitch, (InputHelper.GetPitch() + 90f) / 180, (Time.realtimeSinceStartup-lastTime)*5f);
        lastTime = Time.realtimeSinceStartup;
		GUI.Box(
						new Rect(ContentWidth / 2 - (width / 2) * 0.7f, ContentHeight / 2 - (width / 2), width * 0.7f, width * (1f-pitch)),
						string.Empty, "GyroHigh");
		// The negative height grows the low box upward from the gauge bottom to pitch*width, so it
		// meets the high box.
		GUI.Box(
						new Rect(ContentWidth / 2 - (width / 2) * 0.7f, ContentHeight / 2 + (width / 2), width * 0.7f, -width * (pitch)),
						string.Empty, "GyroLow");
		GUI.DrawTexture(new Rect(ContentWidth / 2 - (width / 2), ContentHeight / 2 - (width / 2), width, width), TextureGyro);

		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();


			// Puts CALIBRATE at the bottom left and OK at the bottom right, each inset by the
			// margin.
			GUILayout.BeginHorizontal();
			GUILayout.Space(Master.ActiveGuiSet.Margin);
			GUI.SetNextControlName("btnCalibrate");
			if (GUILayout.Button("CALIBRATE")) {
				InputHelper.SetCalibration();
			}
			GUILayout.FlexibleSpace();
			GUI.SetNextControlName("btnOk");
			if (GUILayout.Button("OK")) {
				// Hide calibrate view
				this.Hide(false);
				Master.Paused = false;
			}
			GUILayout.Space(Master.ActiveGuiSet.Margin);
			GUILayout.EndHorizontal();
			GUILayout.Space(Master.ActiveGuiSet.Margin);

		GUILayout.EndVertical();
		
		if(Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != currentFocus)
				GUI.FocusControl(currentFocus);
	}

	protected override void Update ()
	{
		base.Update ();

		if (WindowState != eMenuWindowState.Active)
			return;

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3")) {
			action = "btnBack";
		} else if (Input.GetKeyDown(KeyCode.Return) ||
		           Input.GetKeyDown("joystick button 0") ||
		           Input.GetKeyDown(KeyCode.Pause)) {
			switch (currentFocus) {
			case "btnCalibrate":
				action = "btnCalibrate";
				break;
			case "btnOk":
				action = "btnOk";
				break;
			}
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			switch (currentFocus) {
			case "btnOk":
				currentFocus = "btnCalibrate";
				break;
			case "btnCalibrate":
				currentFocus = "btnOk";
				break;
			}
		} else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			switch (currentFocus) {
			case "btnOk":
				currentFocus = "btnCalibrate";
				break;
			case "btnCalibrate":
				currentFocus = "btnOk";
				break;
			}
		}
	}
    
    protected override void OnShow ()
    {
        base.OnShow();
		Master.Paused = true;

		currentFocus = "btnCalibrate";
		
        // Turning an enabled component off and on again runs its OnDisable and OnEnable;
        // components that are already disabled stay off.
        if (Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled)
        {
            Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled = false;
            Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessage>().enabled = true;
        }

        if (Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled)
        {
            Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled = false;
            Master.ActiveLevel.Gui.GetComponentInChildren<GUIMessageIntro>().enabled = true;
        }

        if (Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled)
        {
            Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled = false;
            Master.ActiveLevel.Gui.GetComponentInChildren<MenuEnd>().enabled = true;
        }
        
        // Restarting the timer here keeps the first gauge step from using the time since the view
        // was last shown.
        lastTime = Time.realtimeSinceStartup;
    }

	protected override void OnHide ()
    {
    	Master.Paused = false;
    	// Disabling the component stops Unity from calling its Update until it is enabled again.
    	transform.GetComponent<MenuCalibrateInGame>().enabled = false;
    }
}
