/*
 * Toggles the active aircraft's landing gear from a tap, a click or a joystick button on the gear
 * icon, and shows its state with five textures. While idle, Update accepts input only when the
 * aircraft is RUNNING; it then calls the gear animation, shows gear1 and brightens the up/down
 * icons. Moving then blocks input until LandingGearState reads UP or DOWN, at which point gear0 or
 * gear2 is shown and the icons dim. Blink, BlinkOff and Visible are the outside hooks, and the
 * alpha easing at the end of Update runs either way.
 */
using System;
using UnityEngine;

public class GUIGear : MonoBehaviour
{
    public float TimeIn = 0.1f;
    public float TimeOut = 0.4f;

    private bool visible = true;
    private float currentA1 = 0.1f;
    private float targetA1 = 0.1f;

    private GUITexture gearDown;
    private GUITexture gearUp;
    private GUITexture gear0;
    private GUITexture gear1;
    private GUITexture gear2;
    private Rect hotRect;
    private bool moving;
    private bool blinkOn;

    /// <summary>
    /// Flips the alpha target only when currentA1 has settled at 0.1 or 1 (rounded to hundredths),
    /// so repeated calls pulse the icons between the two.
    /// </summary>
    public void Blink()
    {
        if (blinkOn == false)
        {
            if (Mathf.Round(currentA1 * 100f) == 10f)
            {
                targetA1 = 1f;                
                blinkOn = true;
            }
        }
        else
        {
            if (Mathf.Round(currentA1 * 100f) == 100f)
            {
                targetA1 = 0.1f;
                blinkOn = false;
            }
        }
    }

    /// <summary>
    /// Restores the resting alpha for the current mode: 1 while the gear is moving, 0.1 otherwise.
    /// </summary>
    public void BlinkOff()
    {
        if(moving) { 
            targetA1 = 1f;
        }
        else
        {
            targetA1 = 0.1f;
        }
    }

    void Awake()
    {
        gearDown = Master.FindInChildrens(transform, "GearDown").GetComponent<GUITexture>();
        gearUp = Master.FindInChildrens(transform, "GearUp").GetComponent<GUITexture>();
        gear0 = Master.FindInChildrens(transform, "Gear0").GetComponent<GUITexture>();
        gear1 = Master.FindInChildrens(transform, "Gear1").GetComponent<GUITexture>();
        gear2 = Master.FindInChildrens(transform, "Gear2").GetComponent<GUITexture>();

        // Only the up/down icons are faded; gear0, gear1 and gear2 keep their own alpha.
        var c = gearDown.color;
        c.a = targetA1;
        gearDown.color = c;

        c = gearUp.color;
        c.a = targetA1;
        gearUp.color = c;

        // The inset x is added to the screen width, so a negative inset such as -100 with width 80
        // gives a hot area from 100 to 20 pixels left of the right edge, with y from 0 to the
        // inset height.
        hotRect = new Rect(Screen.width + gearDown.pixelInset.x, 0f, gearDown.pixelInset.width, gearDown.pixelInset.height);
    }

    void Start()
    {
        this.setVisibility();
    }

    void setVisibility()
    { 
        // Everything is hidden first so that one icon and one indicator show when visible and none
        // otherwise; any state other than UP is drawn as down.
        gearDown.enabled = false;
        gearUp.enabled = false;
        gear0.enabled = false;
        gear1.enabled = false;
        gear2.enabled = false;

        if (visible)
        {
            if (Master.ActiveLevel.ActiveAereo.LandingGearState == eGearState.UP)
            {
                gearUp.enabled = true;
                gear0.enabled = true;
            }
            else
            {
                gearDown.enabled = true;
                gear2.enabled = true;
            }
        }
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            // Only a real change redraws, since setVisibility also resets the indicator textures.
            if (value != visible)
            {
                visible = value;
                setVisibility();
            }
        }
    }

    void Update()
    {
        // While hidden or paused, there is no input, no state polling and no fading.
        if (!Visible || Master.Paused)
        {
            return;
        }

        if (moving)
        {
            // States other than UP and DOWN leave moving set, so input stays blocked and gear1
            // stays shown.
            switch (Master.ActiveLevel.ActiveAereo.LandingGearState)
            {
                case eGearState.UP:
                    gear0.enabled = true;
                    gear1.enabled = false;
                    gear2.enabled = false;
                    targetA1 = 0.1f;
                    moving = false;
                    break;
                case eGearState.DOWN:
                    gear0.enabled = false;
                    gear1.enabled = false;
                    gear2.enabled = true;
                    targetA1 = 0.1f;
                    moving = false;
                    break;
            }            
        }
        else
        {
            if (Master.ActiveLevel.ActiveAereo.InputMobile)
            {
                if (Input.touchCount > 0)
                {
                    foreach (Touch tc in Input.touches)
                    {
                        if (tc.phase == TouchPhase.Began && hotRect.Contains(tc.position))
                        {
                            if (Master.ActiveLevel.ActiveAereo.Stato == eAereoState.RUNNING)
                            {
                                if (Master.ActiveLevel.ActiveAereo.LandingGearState == eGearState.UP)
                                {
                                    gearUp.enabled = false;
                                    gearDown.enabled = true;
                                    gear0.enabled = false;
                                    gear1.enabled = true;
                                    gear2.enabled = false;
                                    Master.ActiveLevel.ActiveAereo.AnimLandingGearDown();
                                }
                                else
                                {
                                    gearUp.enabled = true;
                                    gearDown.enabled = false;
                                    gear0.enabled = false;
                                    gear1.enabled = true;
                                    gear2.enabled = false;
                                    Master.ActiveLevel.ActiveAereo.AnimLandingGearUp();
                                }

                                targetA1 = 1f;
                                moving = true;
                            }
                            // The loop stops at the first touch that began in the hot area, even
                            // if the aircraft was not RUNNING, so one frame toggles the gear at
                            // most once.
                            break;
                        }
                    }
                }
            }
            else
            {
                // The joystick button works anywhere; the mouse works only inside the hot area.
                if (Input.GetKeyDown("joystick button 1") || (Input.GetMouseButtonDown(0) && hotRect.Contains(Input.mousePosition)))
                {

                    if (Master.ActiveLevel.ActiveAereo.Stato == eAereoState.RUNNING)
                    {
                        if (Master.ActiveLevel.ActiveAereo.LandingGearState == eGearState.UP)
                        {
                            gearUp.enabled = false;
                            gearDown.enabled = true;
                            gear0.enabled = false;
                            gear1.enabled = true;
                            gear2.enabled = false;
                            Master.ActiveLevel.ActiveAereo.AnimLandingGearDown();
                        }
                        else
                        {
                            gearUp.enabled = true;
                            gearDown.enabled = false;
                            gear0.enabled = false;
                            gear1.enabled = true;
                            gear2.enabled = false;
                            Master.ActiveLevel.ActiveAereo.AnimLandingGearUp();
                        }
                        targetA1 = 1f;
                        moving = true;
                    }
                }
            }
        }

        if (currentA1 != targetA1)
        {
            // Brightening uses TimeIn and dimming uses TimeOut; with the defaults 0.1 and 0.4 at
            // 60 fps, each frame closes about a sixth or a twenty-fourth of the gap.
            var t = targetA1 > currentA1 ? TimeIn : TimeOut;
            currentA1 = Mathf.Lerp(currentA1, targetA1, Time.deltaTime / t);

            // Snaps into place within 0.01 because Lerp only approaches the target and this branch
            // would otherwise run every frame.
            if (Mathf.Abs(currentA1 - targetA1) < 0.01f)
            {
                currentA1 = targetA1;
            }

            var c = gearUp.color;
            c.a = currentA1;
            gearUp.color = c;
            c = gearDown.color;
            c.a = currentA1;
            gearDown.color = c;
        }
    }
}
