using UnityEngine;

/// <summary>
/// Input dei telefoni e tablet: inclinazione del dispositivo e sua calibrazione
/// </summary>
public static class InputHelper
{
    public static bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// Beccheggio del dispositivo in gradi (-90..90), meno la calibrazione
    /// </summary>
    public static float GetPitch()
    {
        return Mathf.Clamp(DevicePitch() - PlayerPrefs.GetFloat("Calibration", 0f), -90f, 90f);
    }

    /// <summary>
    /// Il beccheggio attuale diventa lo zero
    /// </summary>
    public static void SetCalibration()
    {
        PlayerPrefs.SetFloat("Calibration", DevicePitch());
    }

    private static float DevicePitch()
    {
        return Mathf.Atan2(-Input.acceleration.y, -Input.acceleration.z) * Mathf.Rad2Deg;
    }
}
