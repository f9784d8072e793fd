/*
 * Draws a launch button while the game is playing and the aircraft is ready to launch, plus an
 * XPeria hint when the phone controller is enabled. Joystick button 1 or the button calls Lancio
 * and disables this component, so nothing more is drawn.
 */
using UnityEngine;

public class GUILancio : MonoBehaviour
{
    public Texture TextureAirbrake;
    public Texture TextureXPeria;

    private XPeria _xperia;

    // Use this for initialization
    void Start()
    {
        _xperia = Master.ActiveLevel.ActiveAircraft.transform.GetComponent<XPeria>();
    }

    void OnGUI()
    {
        if (Master.GameState != eGameState.PLAYING || Master.ActiveLevel.ActiveAereo.Stato != eAereoState.LANCIOPRONTO)
        {
            return;
        }

        GUI.skin = Master.ActiveGuiSet.Skin;

        if (Master.IsXPeria && _xperia.PhoneControllerEnabled)
        {
            // The hint image is a fixed 125 by 111 pixels, placed 75 pixels left of the launch
            // button.
            GUI.DrawTexture(new Rect((Screen.width / 2) - Master.ActiveGuiSet.IconSize * 3 / 2 - 75, Screen.height - Master.ActiveGuiSet.IconSize * 2 - Master.ActiveGuiSet.Margin, 125, 111), TextureXPeria);
        }

        if (Input.GetKeyDown("joystick button 1"))
        {
            Master.ActiveLevel.ActiveAereo.Lancio();
            this.enabled = false;
        }
        else if (GUI.Button(new Rect((Screen.width / 2) - Master.ActiveGuiSet.IconSize * 3 / 2, Screen.height - Master.ActiveGuiSet.IconSize * 3 - Master.ActiveGuiSet.Margin, Master.ActiveGuiSet.IconSize * 3, Master.ActiveGuiSet.IconSize * 3), TextureAirbrake, "ClearSkin"))
        {
            Master.ActiveLevel.ActiveAereo.Lancio();
            this.enabled = false;
        }

    }
}
