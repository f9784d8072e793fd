/*
 * Clicking returns to the main menu view, clears the selected level and reloads the scene.
 */
using UnityEngine;

public class GUIHome : GUIButtonBase
{
    protected override void OnClick()
    {
        Master.ActiveMenuView = "MenuPrincipale";
        Master.SelectedLevelName = string.Empty;
        Application.LoadLevel(Application.loadedLevelName);
    }
}
