/*
 * Drives the active aircraft's air brake from a touch, a mouse drag or a held button on a strip at
 * the right screen edge. Update turns input into a target AirBrake from 0 to 1 and target alphas.
 * It then eases the aircraft's AirBrake toward that target while sliding the front texture, and
 * finally eases both textures' alphas. fingerId holds the owner: -1 for none, a touch id, 0 for
 * the mouse, or 1 for the joystick button or Fire1.
 */
using System;
using UnityEngine;

public class GUIBrake : MonoBehaviour
{
    public float AirBrake;
    public float TimeIn = 0.1f;
    public float TimeOut = 0.4f;
    public float Width = 100f;
    public float Height = 140f;
    public float Range = 80f;

    private bool visible = true;
    private int fingerId = -1;

    private GUITexture brakeBack;
    private GUITexture brakeFront;
    private Rect hotRect;

    /// <summary>
    /// Alphas of the back and front textures, where the current values ease toward the targets; 0.1
    /// and 0.2 are the idle look, 0.45 and 1 the pressed one.
    /// </summary>
    public float currentA1 = 0.1f;
    public float currentA2 = 0.2f;
    public float targetA1 = 0.1f;
    public float targetA2 = 0.2f;
    private float yPos;
    private bool blinkOn;

    void Awake()
    {
        brakeBack = Master.FindInChildrens(transform, "BrakeBack").GetComponent<GUITexture>();
        brakeFront = Master.FindInChildrens(transform, "BrakeFront").GetComponent<GUITexture>();
        // The hot area spans x from Screen.width - Width to the right edge and y from 0 to Height
        // in input coordinates; on a 1024-wide screen that is x 924 to 1024, y 0 to 140.
        hotRect = new Rect(Screen.width - Width, 0f, Width, Height);

        var c = brakeBack.color;
        c.a = targetA1;
        brakeBack.color = c;

        var c2 = brakeFront.color;
        c2.a = targetA2;
        brakeFront.color = c2;
        brakeFront.pixelInset = new Rect(-Width, Range, Width, brakeFront.pixelInset.height);
    }

    /// <summary>
    /// Flips the alpha targets only once the back alpha has settled at an end, so repeated calls
    /// pulse the textures. For example, currentA1 0.104 rounds to 10 and sends both targets to 1;
    /// it reverses only when currentA1 rounds to 100.
    /// </summary>
    public void Blink()
    {
        if (blinkOn == false)
        {
            if (Mathf.Round(currentA1*100f) == 10f)
            {
                targetA1 = 1f;
                targetA2 = 1f;
                blinkOn = true;
            }
        }
        else
        {
            if (Mathf.Round(currentA1*100f) == 100f)
            {
                targetA1 = 0.1f;
                targetA2 = 0.2f;
                blinkOn = false;
            }
        }
    }

    void Start()
    {
        this.SetVisibility();
    }

    void SetVisibility()
    {
        brakeBack.enabled = visible;
        brakeFront.enabled = visible;
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
        set { 
            if(value != visible) {
                visible = value;
                this.SetVisibility();
            }
        }
    }

    void Update()
    {
        // While hidden or paused, no input is read and no easing runs, so the brake and the alphas
        // freeze where they are.
        if (!Visible || Master.Paused)
        {
            return;
        }

        if (Master.ActiveLevel.ActiveAereo.InputMobile)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch tc in Input.touches)
                {
                    if (tc.phase == TouchPhase.Began)
                    {
                        // Only one finger owns the control; touches that begin while another is
                        // held, or outside the hot area, are ignored.
                        if (fingerId == -1  && hotRect.Contains(tc.position))
                        {
                            targetA1 = 0.45f;
                            targetA2 = 1f;
                            fingerId = tc.fingerId;
                        }
                    }
                    else if (tc.phase == TouchPhase.Ended || tc.phase == TouchPhase.Canceled)
                    {
                        if (fingerId == tc.fingerId)
                        {
                            AirBrake = 0f;
                            targetA1 = 0.1f;
                            targetA2 = 0.2f;
                            fingerId = -1;
                        }
                    }
                    else if (tc.phase == TouchPhase.Moved)
                    {
                        if (fingerId == tc.fingerId)
                        {
                            // Height is clamped to 0..Range so the easing gets a fraction from 0
                            // to 1: with Range 80, a touch at y 120 gives 80 and fraction 1, while
                            // y 40 gives 0.5.
                            yPos = Mathf.Max(Mathf.Min(tc.position.y, Range), 0f);
                            AirBrake = 1f - Easing.EaseIn(yPos / Range, EasingType.Quadratic);
                        }
                    }
                }
            }
        }
        else
        {
            // A held button gives full brake at once with no drag; releasing it resets the brake
            // only while fingerId is still 1.
            if (Input.GetKey("joystick button 3") || (InputHelper.IsMobile() == false && Input.GetButton("Fire1")))
            {
                targetA1 = 0.45f;
                targetA2 = 1f;
                fingerId = 1;
                AirBrake = 1f;
            }
            else if (fingerId == 1)
            {
                AirBrake = 0f;
                targetA1 = 0.1f;
                targetA2 = 0.2f;
                fingerId = -1;
            }

            if (Input.GetMouseButtonDown(0) && hotRect.Contains(Input.mousePosition))
            {
                targetA1 = 0.45f;
                targetA2 = 1f;
                fingerId = 0;
            }

            if (fingerId == 0)
            {
                yPos = Mathf.Max(Mathf.Min(Input.mousePosition.y, Range), 0f);
                AirBrake = 1f - Easing.EaseIn(yPos / Range, EasingType.Quadratic);

                if (Input.GetMouseButtonUp(0))
                {
                    AirBrake = 0f;
                    targetA1 = 0.1f;
                    targetA2 = 0.2f;
                    fingerId = -1;
                }
            }
        }

        if (Master.ActiveLevel.ActiveAereo.AirBrake != AirBrake)
        {
            // Lerp moves deltaTime/TimeIn of the gap each frame, about a sixth at 60 fps with
            // TimeIn 0.1; a frame longer than TimeIn reaches the target at once.
            Master.ActiveLevel.ActiveAereo.AirBrake = Mathf.Lerp(Master.ActiveLevel.ActiveAereo.AirBrake, AirBrake, Time.deltaTime / TimeIn);

            // Lerp never quite arrives, so the value snaps into place within 0.01; otherwise this
            // branch would run every frame.
            if (Mathf.Abs(Master.ActiveLevel.ActiveAereo.AirBrake - AirBrake) < 0.01f)
            {
                Master.ActiveLevel.ActiveAereo.AirBrake = AirBrake;
            }

            yPos = Range - Easing.EaseOut(Master.ActiveLevel.ActiveAereo.AirBrake, EasingType.Quadratic) * Range;
            
            brakeFront.pixelInset = new Rect(-Width, yPos, Width, brakeFront.pixelInset.height);
        }

        if (currentA1 != targetA1)
        {
            // Fading up uses TimeIn and fading down uses TimeOut, so brightening is quicker with
            // the defaults 0.1 and 0.4.
            var t = targetA1 > currentA1 ? TimeIn : TimeOut;
            currentA1 = Mathf.Lerp(currentA1, targetA1, Time.deltaTime / t);

            if (Mathf.Abs(currentA1 - targetA1) < 0.01f)
            {
                currentA1 = targetA1;
            }

            var c = brakeBack.color;
            c.a = currentA1;
            brakeBack.color = c;
        }

        if (currentA2 != targetA2)
        {
            var t = targetA2 > currentA2 ? TimeIn : TimeOut;
            currentA2 = Mathf.Lerp(currentA2, targetA2, Time.deltaTime / t);

            if (Mathf.Abs(currentA2 - targetA2) < 0.01f)
            {
                currentA2 = targetA2;
            }

            var c = brakeFront.color;
            c.a = currentA2;
            brakeFront.color = c;
        }
    }
}
