/*
 * Raises t to the enum's integer value, so EaseIn(0.5, Quadratic) is 0.25 and EaseOut(0.5,
 * Quadratic) is 0.75.
 */
using UnityEngine;

public enum EasingType
{
    Quadratic = 2,
    Quintic = 5
}

/// <summary>
/// Curve di accelerazione su 0..1
/// </summary>
public static class Easing
{
    public static float EaseIn(float t, EasingType type)
    {
        return Mathf.Pow(t, (float)type);
    }

    public static float EaseOut(float t, EasingType type)
    {
        return 1f - Mathf.Pow(1f - t, (float)type);
    }
}
