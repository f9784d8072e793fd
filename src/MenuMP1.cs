/*
 * Fills the screen with TextureBackground, stretched, at GUI depth 10 so lower-depth GUI draws
 * over it.
 */
using UnityEngine;

public class MenuMP1 : MenuBase {
    public Texture TextureBackground;

    protected override void DrawContent(float ContentWidth, float ContentHeight)
    {
        GUI.depth = 10;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), TextureBackground, ScaleMode.StretchToFill);
    }
}
