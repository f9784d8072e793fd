using UnityEngine;

/// <summary>
/// Messaggio dell'HUD, disegnato finche' e' abilitato
/// </summary>
public class GUIMessage : MonoBehaviour
{
    public string Text = string.Empty;

    void OnGUI()
    {
        GUI.skin = Master.ActiveGuiSet.Skin;
        GUI.Label(new Rect(0, Master.ActiveGuiSet.IconSize * 2, Screen.width, Master.ActiveGuiSet.IconSize), Text, "LabelWhite");
    }
}
