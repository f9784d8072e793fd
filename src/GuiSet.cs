using System;
using UnityEngine;

/// <summary>
/// Misure e skin con cui disegnano menu e HUD
/// </summary>
[Serializable]
public class GuiSet
{
    public float IconSize;
    public float Margin;
    public GUISkin Skin;
}
