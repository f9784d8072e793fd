/*
 * Shows an options panel during play that pauses the game while open, with rows for sensitivity,
 * calibration, master volume and music volume above CANCEL and OK buttons. OnShow pauses the game,
 * resets focus, restarts certain enabled GUI components on the active level, and snapshots
 * sensitivity and both volumes. Update turns arrow, Escape, Return and joystick input into focus
 * moves, slider nudges or a queued action, which DrawContent runs before drawing. OK saves and
 * unpauses, Cancel restores the snapshot volumes and hands over to MenuPause, and Calibrate hands
 * over to MenuCalibrateInGame on the same GameObject.
 */
using UnityEngine;

public class MenuOptionsInGame : ViewBase
{
    #region Fields

    /// <summary>
    /// Values captured in OnShow. sensitivity doubles as the working copy the slider edits.
    /// musicVolume and masterVolume are read back only by Cancel, because the volume sliders edit
    /// Master directly.
    /// </summary>
    private float sensitivity, musicVolume, masterVolume;
    /// <summary>
    /// Pending command from Update. It is consumed and cleared at the start of the next
    /// DrawContent, and empty means none.
    /// </summary>
    private string action = string.Empty;
    /// <summary>
    /// Name of the control that should hold keyboard focus. It must match a SetNextControlName
    /// string for the arrow-key switches and the focus code to work.
    /// </summary>
    private string currentFocus = "btnSensitivity";

    #endregion

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        if (!string.IsNullOrEmpty(this.action))
        {
            switch (action)
            {
                // Persists both volumes, commits the edited sensitivity, then closes and unpauses,
                // the same steps as clicking OK.
                case "btnOk":
                    PlayerPrefs.SetFloat("MusicVolume", Master.MusicVolume);
                    PlayerPrefs.SetFloat("MasterVolume", Master.MasterVolume);                    
                    Master.Sensitivity = sensitivity;
                    this.Hide(false);
                    Master.Paused = false;
                    this.action = string.Empty;
                    break;

                case "btnCancel":
                    // Restores the volumes captured in OnShow. Sensitivity needs no restore
                    // because the edited copy was never written to Master.
                    Master.MusicVolume = this.musicVolume;
                    Master.MasterVolume = this.masterVolume;
                    this.Hide(false);
                    // The pause menu component is enabled before Show so that it receives updates
                    // again.
                    base.transform.GetComponent<MenuPause>().enabled = true;
                    base.transform.GetComponent<MenuPause>().Show(false);
                    this.action = string.Empty;
                    break;

                case "btnCalibrate":                    
                    // Hides this panel, then enables and shows the calibration view on the same
                    // GameObject.
                    this.Hide(false);
                    base.transform.GetComponent<MenuCalibrateInGame>().enabled = true;
                    base.transform.GetComponent<MenuCalibrateInGame>().Show(false);
                    this.action = string.Empty;
                    break;

            }
        }

        // Flexible space above the rows and before the button row pushes the sliders towards the
        // middle and the buttons to the bottom margin.
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("CTRL SENSITIVITY", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnSensitivity");
        sensitivity = GUILayout.HorizontalSlider(sensitivity, 0f, 1f, GUILayout.Width(Screen.width * 0.25f));
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("CALIBRATE", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnCalibrate");
        // A mouse click switches to calibration directly, without queuing action.
        if (GUILayout.Button("CALIBRATE"))
        {
            this.Hide(false);
            base.transform.GetComponent<MenuCalibrateInGame>().enabled = true;
            base.transform.GetComponent<MenuCalibrateInGame>().Show(false);
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("VOLUME", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnVolume");
        // The volume sliders write straight into Master, so the change is heard at once; Cancel
        // undoes it from the snapshots.
        Master.MasterVolume = GUILayout.HorizontalSlider(Master.MasterVolume, 0f, 1f, GUILayout.Width(Screen.width * 0.25f));
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("MUSIC VOLUME", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnMusicVolume");
        Master.MusicVolume = GUILayout.HorizontalSlider(Master.MusicVolume, 0f, 1f, GUILayout.Width(Screen.width * 0.25f));
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        // CANCEL sits at the left margin and OK at the right, with flexible space between. Each
        // repeats the steps of its queued-action case above.
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnCancel");
        if (GUILayout.Button("CANCEL"))
        {
            Master.MusicVolume = this.musicVolume;
            Master.MasterVolume = this.masterVolume;
            this.Hide(false);
            base.transform.GetComponent<MenuPause>().enabled = true;
            base.transform.GetComponent<MenuPause>().Show(false);
        }
        GUILayout.FlexibleSpace();
        GUI.SetNextControlName("btnOk");
        if (GUILayout.Button("OK"))
        {
            PlayerPrefs.SetFloat("MusicVolume", Master.MusicVolume);
            PlayerPrefs.SetFloat("MasterVolume", Master.MasterVolume);            
            Master.Sensitivity = sensitivity;
            this.Hide(false);
            Master.Paused = false;
        }
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUILayout.EndHorizontal();
        GUILayout.Space(Master.ActiveGuiSet.Margin);

        GUILayout.EndVertical();

        // Outside Layout events, focus is forced back to currentFocus whenever the GUI reports a
        // different focused control.
        if (Event.current.type != EventType.Layout && GUI.GetNameOfFocusedControl() != this.currentFocus)
        {
            GUI.FocusControl(currentFocus);
        }
    }

    protected override void Update()
    {
        base.Update();

        // Input is ignored whenever WindowState is anything other than Active.
        if (this.WindowState != eMenuWindowState.Active)
        {
            return;
        }

        // Down walks the ring Sensitivity, Calibrate, Volume, Music Volume, OK, Cancel and back to
        // Sensitivity. Up walks it in reverse.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            switch (currentFocus)
            {
                case "btnSensitivity":
                    currentFocus = "btnCalibrate";
                    break;

                case "btnCalibrate":
                    currentFocus = "btnVolume";
                    break;

                case "btnVolume":
                    currentFocus = "btnMusicVolume";
                    break;

                case "btnMusicVolume":
                    currentFocus = "btnOk";
                    break;

                case "btnOk":
                    currentFocus = "btnCancel";
                    break;

                case "btnCancel":
                    currentFocus = "btnSensitivity";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            switch (currentFocus)
            {
                case "btnSensitivity":
                    currentFocus = "btnCancel";
                    break;

                case "btnCalibrate":
                    currentFocus = "btnSensitivity";
                    break;
                
                case "btnVolume":
                    currentFocus = "btnCalibrate";
                    break;
                
                case "btnMusicVolume":
                    currentFocus = "btnVolume";
                    break;
                
                case "btnOk":
                    currentFocus = "btnMusicVolume";
                    break;
                
                case "btnCancel":
                    currentFocus = "btnOk";
                    break;
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            switch (currentFocus)
            {
                case "btnSensitivity":
                    this.sensitivity += 0.01f;
                    break;

                case "btnVolume":
                    Master.MasterVolume += 0.01f;
                    break;

                case "btnMusicVolume":
                    Master.MusicVolume += 0.01f;
                    break;
            }
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            switch (currentFocus)
            {
                case "btnSensitivity":
                    sensitivity -= 0.01f;
                    break;

                case "btnVolume":
                    Master.MasterVolume -= 0.01f;
                    break;

                case "btnMusicVolume":
                    Master.MusicVolume -= 0.01f;
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
        {
            this.action = "btnCancel";
        }
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
        {
            // Confirm acts on Calibrate, OK and Cancel; on slider rows it does nothing.
            switch (currentFocus)
            {
                case "btnCalibrate":
                    this.action = "btnCalibrate";
                    break;

                case "btnOk":
                    this.action = "btnOk";
                    break;

                case "btnCancel":
                    this.action = "btnCancel";
                    break;
            }

        }
        // This sits outside the else-if chain, so it also runs in the frame the held-arrow branch
        // above matched. With only two buttons on the bottom row, either arrow swaps focus between
        // them: Right on OK moves to Cancel, and so does Left on OK.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            switch (currentFocus)
            {
                case "btnOk":
                    this.currentFocus = "btnCancel";
                    break;

                case "btnCancel":
                    this.currentFocus = "btnOk";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            switch (currentFocus)
            {
                case "btnOk":
                    this.currentFocus = "btnCancel";
                    break;

                case "btnCancel":
                    this.currentFocus = "btnOk";
                    break;
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The game is paused as soon as the panel opens; OK and OnHide clear the flag.
        Master.Paused = true;
        this.currentFocus = "btnSensitivity";
        
        // Each of these three components on the active level's GUI that is currently enabled is
        // disabled and re-enabled, so Unity runs its OnDisable and then OnEnable. Components that
        // are disabled are left alone.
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

        // sensitivity seeds the slider, while the two volume values are kept only so that Cancel
        // can put them back.
        this.sensitivity = Master.Sensitivity;
        this.musicVolume = Master.MusicVolume;
        this.masterVolume = Master.MasterVolume;
    }

    protected override void OnHide()
    {
        // Clears the pause flag and disables this component, so its Update stops reading input
        // until something enables it again.
        Master.Paused = false;
        base.transform.GetComponent<MenuOptionsInGame>().enabled = false;
    }
}
