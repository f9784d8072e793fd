/*
 * Shows the main-menu options screen: a centred column of rows for control sensitivity,
 * calibration, master volume, music volume and vibration, plus a logo and an invisible left-edge
 * strip that both lead back to the main menu. While the window is active, Update reads arrow keys,
 * Escape, Return and joystick buttons. It moves a named focus between the rows, nudges slider
 * values, or queues a command in action, which DrawContent runs at the start of its next GUI pass
 * before drawing the controls. Sensitivity is edited on a private copy loaded by OnShow, while
 * both volumes and vibration are changed on Master directly.
 */
using UnityEngine;

public class MenuOptions : MenuBase
{
    #region Properties

    /// <summary>
    /// Logo is optional: when it is null, neither the logo nor the invisible return button over it
    /// is drawn. TextureBack is drawn in every pass.
    /// </summary>
    public Texture Logo, TextureBack;
    /// <summary>
    /// Working copy of Master.Sensitivity. Only the three return-to-main-menu paths write it back;
    /// going to calibration does not.
    /// </summary>
    private float sensitivity;

    #endregion

    #region Fields

    /// <summary>
    /// Command queued by Update for the next DrawContent pass. Empty means nothing is pending, and
    /// each handled case clears it so the command runs once.
    /// </summary>
    private string action = string.Empty;
    /// <summary>
    /// Name of the control that should hold keyboard focus. It must equal one of the strings passed
    /// to GUI.SetNextControlName below, or the switches in Update match no case and focus stops
    /// moving.
    /// </summary>
    private string currentFocus = "btnSensitivity";

    #endregion

    public MenuOptions()
    {
    }

    protected override void OnShow()
    {
        // Reloads the working copy each time the menu opens, discarding any uncommitted slider
        // edit, and puts focus back on the first row.
        this.sensitivity = Master.Sensitivity;
        this.currentFocus = "btnSensitivity";
    }

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        // Runs the command queued by Update. A value none of the cases recognise is left in place.
        if (!string.IsNullOrEmpty(this.action))
        {
            switch (action)
            {
                // Same steps as the two clickable exits below: persist both volumes to
                // PlayerPrefs, commit the sensitivity copy, then switch menus.
                case "MenuPrincipale":
                    PlayerPrefs.SetFloat("MusicVolume", Master.MusicVolume);
                    PlayerPrefs.SetFloat("MasterVolume", Master.MasterVolume);
                    Master.Sensitivity = sensitivity;
                    ActivateMenu("MenuPrincipale");
                    this.action = string.Empty;
                    break;

                case "btnCalibrate":
                    this.ActivateMenu("MenuCalibrate");
                    this.action = string.Empty;
                    break;

                // Return on the vibration row flips the setting at once, just as clicking its
                // ON/OFF button does.
                case "btnVibration":
                    Master.Vibration = !Master.Vibration;
                    this.action = string.Empty;
                    break;
            }
        }

        if (Logo != null)
        {
            // The logo fills up to 17% of the content width and height at the top-left margin and
            // is scaled to fit without stretching; for example, 1000x600 content gives a 170x102
            // box.
            GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.Margin, ContentWidth * 0.17f, ContentHeight * 0.17f), this.Logo, ScaleMode.ScaleToFit);
            // Invisible button over the top-left square, four icon sizes on each side. Clicking it
            // saves and returns like Escape does.
            if (GUI.Button(new Rect(0, 0, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
            {
                PlayerPrefs.SetFloat("MusicVolume", Master.MusicVolume);
                PlayerPrefs.SetFloat("MasterVolume", Master.MasterVolume);
                Master.Sensitivity = sensitivity;
                ActivateMenu("MenuPrincipale");
            }
        }

        // Back arrow, one icon square at the left margin, with its bottom edge at the vertical
        // middle of the content.
        GUI.DrawTexture(new Rect(Master.ActiveGuiSet.Margin, ContentHeight / 2f - Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize), this.TextureBack);

        // Invisible strip just below the top-left square, four icon sizes wide and reaching the
        // bottom of the screen. With IconSize 32 it spans x 0 to 128 and y 128 to Screen.height.
        if (GUI.Button(new Rect(0f, Master.ActiveGuiSet.IconSize * 4, Master.ActiveGuiSet.IconSize * 4, Screen.height - Master.ActiveGuiSet.IconSize * 4), string.Empty, "ClearSkin"))
        {
            PlayerPrefs.SetFloat("MusicVolume", Master.MusicVolume);
            PlayerPrefs.SetFloat("MasterVolume", Master.MasterVolume);
            Master.Sensitivity = sensitivity;
            ActivateMenu("MenuPrincipale");
        }

        // Flexible spaces on every side centre the column inside the content area. Each row pairs
        // a label 40% of the screen wide with a control 25% wide.
        GUILayout.BeginArea(new Rect(0f, 0f, ContentWidth, ContentHeight));
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("CTRL SENSITIVITY", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        // Naming each control just before it is created lets the focus code at the end find it by
        // the same string that Update uses.
        GUI.SetNextControlName("btnSensitivity");
        // The slider edits only the local copy; held arrow keys in Update change the same field.
        sensitivity = GUILayout.HorizontalSlider(sensitivity, 0f, 1f, GUILayout.Width(Screen.width * 0.25f));
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("CALIBRATE", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnCalibrate");
        // A mouse click switches menus directly, without going through action.
        if (GUILayout.Button("CALIBRATE", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f)))
        {
            this.ActivateMenu("MenuCalibrate");        
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("VOLUME", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnVolume");
        // The volume sliders write straight into Master, so changes apply immediately. PlayerPrefs
        // is updated only on the return paths.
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

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("VIBRATION", GUILayout.Width(Screen.width * 0.4f), GUILayout.Height(Screen.height * 0.12f));
        GUILayout.Space(Master.ActiveGuiSet.Margin);
        GUI.SetNextControlName("btnVibration");
        // The button label shows the current state, and clicking it flips that state.
        if (Master.Vibration)
        {
            if (GUILayout.Button("ON", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f)))
            {
                Master.Vibration = false;
            }
        }
        else
        {
            if (GUILayout.Button("OFF", GUILayout.Width(Screen.width * 0.25f), GUILayout.Height(Screen.height * 0.12f)))
            {
                Master.Vibration = true;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();

        // Outside Layout events, this puts focus back on currentFocus whenever the GUI reports
        // another focused control, so focus moved by a click is taken back.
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

        // One else-if chain, so at most one branch acts per frame, in this order. Escape and
        // Return are read only when no arrow branch matched.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {            
            // Down steps through the five rows and wraps from vibration back to sensitivity. Up
            // walks the same ring backwards.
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
                    currentFocus = "btnVibration";
                    break;

                case "btnVibration":
                    currentFocus = "btnSensitivity";
                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            switch (currentFocus)
            {
                case "btnSensitivity":
                    currentFocus = "btnVibration";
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

                case "btnVibration":
                    currentFocus = "btnMusicVolume";
                    break;
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            // GetKey rather than GetKeyDown: holding the key changes the focused value by 0.01
            // every frame. The calibrate and vibration rows have no case here.
            switch (currentFocus)
            {
                case "btnSensitivity":
                    sensitivity += 0.01f;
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
            // Escape or joystick button 3 queues the same exit as the clickable areas.
            this.action = "MenuPrincipale";
        }
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
        {
            // Confirm acts only on the two button rows; on slider rows it does nothing.
            switch (currentFocus)
            {
                case "btnCalibrate":
                    this.action = "btnCalibrate";
                    break;

                case "btnVibration":
                    this.action = "btnVibration";
                    break;
            }

        }
    }
}
