/*
 * Keeps this object's camera as a Width-by-Height pixel viewport centred on screen plus the
 * offsets, turned to the active aircraft's pitch and roll.
 */
using UnityEngine;

public class CameraHud : MonoBehaviour
{
    public float Height;
    public float Width;
    public float OffsetX;
    public float OffsetY;

    void Start()
    {
        camera.pixelRect = new Rect(OffsetX + Screen.width / 2 - Width /2f, OffsetY + Screen.height / 2 - Height / 2f, Width, Height);
    }

    void FixedUpdate()
    {
        // Recomputed every physics step, so the viewport follows screen size changes.
        camera.pixelRect = new Rect(OffsetX + Screen.width / 2 - Width / 2f, OffsetY + Screen.height / 2 - Height / 2f, Width, Height);

        // Yaw is zeroed; only pitch and roll are copied.
        transform.eulerAngles = new Vector3(Master.ActiveLevel.ActiveAircraft.transform.eulerAngles.x, 0f, Master.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
    }
}
