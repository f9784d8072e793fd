/*
 * Asks the player to confirm resetting mission progress. Ok calls Master.ResetMissions and then
 * returns to the missions menu; Cancel or Escape returns there without resetting. Clicks act
 * directly in DrawContent, while keys go through Update, which moves currentFocus or queues an
 * action that DrawContent runs and clears on its next call.
 */
using UnityEngine;

public class MenuReset : MenuBase
{
    private string action = string.Empty;
    /// <summary>
    /// Focus starts on Cancel, so a confirm key pressed right away keeps progress; OnShow restores
    /// this each time the dialog opens.
    /// </summary>
    private string currentFocus = "btnCancel";

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        if (!string.IsNullOrEmpty(this.action))
        {
            switch (this.action)
            {
                case "btnCancel":
                    this.ActivateMenu("MenuMissions");
                    this.action = string.Empty;
                    break;
                case "btnOk":
                    // Progress is reset before the menu switch, so the missions menu opens with
                    // the reset already done.
                    Master.ResetMissions();
                    this.ActivateMenu("MenuMissions");
                    this.action = string.Empty;
                    break;
            }
        }

        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // Each label sits in its own horizontal group with flexible space on both sides, which
        // centres it.
        GUILayout.Label("This action will reset your mission progress.");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Are you sure to proceed ?");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();

        GUI.SetNextControlName("btnCancel");
        if (GUILayout.Button("Cancel"))
        {
            this.ActivateMenu("MenuMissions");
        }

        GUI.SetNextControlName("btnOk");
        if (GUILayout.Button("Ok"))
        {
            Master.ResetMissions();
            this.ActivateMenu("MenuMissions");
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();

        // Outside Layout events, focus is forced back to currentFocus whenever the GUI reports
        // another control.
        if (Event.current.type != EventType.Layout)
        {
            if (GUI.GetNameOfFocusedControl() != this.currentFocus)
            {
                GUI.FocusControl(this.currentFocus);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        this.currentFocus = "btnCancel";
    }

    protected override void Update()
    {
        base.Update();

        switch (this.WindowState)
        {
            case eMenuWindowState.Active:

                // Right and Left both swap focus between the two buttons; any other focused name
                // leaves focus unchanged.
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    switch (GUI.GetNameOfFocusedControl())
                    {
                        case "btnCancel":
                            this.currentFocus = "btnOk";
                            break;
                        case "btnOk":
                            this.currentFocus = "btnCancel";
                            break;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    switch (GUI.GetNameOfFocusedControl())
                    {
                        case "btnCancel":
                            this.currentFocus = "btnOk";
                            break;
                        case "btnOk":
                            this.currentFocus = "btnCancel";
                            break;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("joystick button 3"))
                {
                    this.action = "btnCancel";
                }
                else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown(KeyCode.Pause))
                {
                    switch (this.currentFocus)
                    {
                        case "btnCancel":
                            this.action = "btnCancel";
                            break;
                        case "btnOk":
                            this.action = "btnOk";
                            break;
                    }
                }
                break;
        }
    }
}
