using UnityEngine;

/// <summary>
/// Messaggio di presentazione del livello, disegnato finche' e' abilitato
/// </summary>
public class GUIMessageIntro : MonoBehaviour
{
    public string Text = string.Empty;

    void OnGUI()
    {
        GUI.skin = Master.ActiveGuiSet.Skin;
        GUI.Label(new Rect(0, Screen.height / 3, Screen.width, Master.ActiveGuiSet.IconSize), Text, "LabelWhite");
    }
}
