/*
 * Turns a touch or mouse drag inside a rectangle at the screen's bottom-left, or two joystick
 * buttons, into a power value Potenza between 0 and 1. Each Update eases the active aircraft's
 * power toward Potenza and moves the front texture along the track to match. Alphas of both
 * textures fade between an idle level and an active or blinking level. Awake must run first, since
 * it caches the textures every other method uses.
 */
using UnityEngine;
using System;
using System.Linq;

public class GUIThrottle : MonoBehaviour {
	
	public float Potenza;
	
	public float TimeIn = 0.1F;
	public float TimeOut = 0.4F;
	
	public float Width = 100;
	public float Height = 270.0F;
	public float Range = 220.0F;
	
	GUITexture thrBack;
	GUITexture thrFront;
	
	Rect hotRect;
	
	private bool visible = true;
	int fingerId = -1;
	
	float currentA1 = 0.1F;
	float currentA2 = 0.2F;
	float targetA1 = 0.1F;
	float targetA2 = 0.2F;
	
	float yPos;
	
	bool blinkOn;
	public void Blink() {
		if (!blinkOn) {
			// Blink only switches once the back alpha has settled at 0.1 or 1.0, so calling it
			// every frame alternates dim and bright.
			if (Mathf.Round(currentA1*100) == 10) {
				targetA1 = 1.0F;
				targetA2 = 1.0F;
				blinkOn = true;
			}
		}
		else
		{
			if (Mathf.Round(currentA1*100) == 100) {
				targetA1 = 0.1F;
				targetA2 = 0.2F;
				blinkOn = false;
			}
		}
	}
	
	void Awake() {
		thrBack = Master.FindInChildrens(transform, "ThrBack").GetComponent<GUITexture>();
		thrFront = Master.FindInChildrens(transform, "ThrFront").GetComponent<GUITexture>();
		
		// Screen positions start at the bottom-left, so this covers the bottom-left Width by
		// Height pixels.
		hotRect = new Rect(0,0,Width,Height);
		
		Color c = thrBack.color;
		c.a = targetA1;
		thrBack.color = c;
		
		c = thrFront.color;
		c.a = targetA2;
		thrFront.color = c;
	}
	
	
	void Start()
	{
		SetVisibility();
	}
	
	void SetVisibility() {
		thrBack.enabled = Visible;
		thrFront.enabled = Visible;
	}
	
	public bool Visible {
		get { return visible; }
		set { 
			if (value == visible) return;
			visible = value;
			SetVisibility();
		}
	}
	
	void Update () {
		
		if (!Visible || Master.Paused) {
			return;
		}
		
		if (Master.ActiveLevel.ActiveAereo.InputMobile) {
			if (Input.touchCount > 0) {
				foreach (Touch touch in Input.touches) {
					
				switch (touch.phase) {
				case TouchPhase.Began:
						// fingerId -1 means no drag; only the first touch starting inside the
						// rectangle is followed.
						if (fingerId == -1 && hotRect.Contains(touch.position)) {
							targetA1 = 0.45F;
							targetA2 = 1.0F;
							fingerId = touch.fingerId;
						}
						break;
					
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
						if (fingerId == touch.fingerId) {
							targetA1 = 0.1F;
							targetA2 = 0.2F;
							fingerId = -1;
						}
						break;
				case TouchPhase.Moved:
						if (fingerId == touch.fingerId) {
							// With knob height 20 and Range 220, a touch at y 110 gives yPos 120,
							// normalized to (120-20)/200 = 0.5 before easing.
							yPos = Mathf.Max(Mathf.Min(touch.position.y + thrFront.pixelInset.height/2, Range), thrFront.pixelInset.height);
							Potenza = Easing.EaseIn((yPos - thrFront.pixelInset.height)/(Range-thrFront.pixelInset.height), EasingType.Quadratic);
						}
					break;
				}
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0) && hotRect.Contains(Input.mousePosition)) {
				targetA1 = 0.45F;
				targetA2 = 1.0F;
				// The mouse reuses 0 as its drag marker.
				fingerId = 0;
			}
			
			if (fingerId == 0) {
				yPos = Mathf.Max(Mathf.Min(Input.mousePosition.y + thrFront.pixelInset.height/2, Range), thrFront.pixelInset.height);
				Potenza = Easing.EaseIn((yPos - thrFront.pixelInset.height)/(Range-thrFront.pixelInset.height), EasingType.Quadratic);

				if (Input.GetMouseButtonUp(0)) {
					targetA1 = 0.1F;
					targetA2 = 0.2F;					
					fingerId = -1;
				}
			}
			if (Input.GetKey("joystick button 2"))
			{
				// Held buttons step 0.03 per frame, clamped to 0..1.
				Potenza = Mathf.Min(Potenza + 0.03f, 1.0f);
			}

			if(Input.GetKey("joystick button 0"))
			{
				Potenza = Mathf.Max(Potenza - 0.03f, 0.0f);
			}
		}
		
		if (Master.ActiveLevel.ActiveAereo.Potenza != Potenza) {
			// Power closes a deltaTime fraction of the gap per frame, snapping once within 0.01.
			if (Mathf.Abs(Master.ActiveLevel.ActiveAereo.Potenza - Potenza) < 0.01f) {
				Master.ActiveLevel.ActiveAereo.SetPotenza(Potenza);
			} else {
				Master.ActiveLevel.ActiveAereo.SetPotenza(Mathf.Lerp(Master.ActiveLevel.ActiveAereo.Potenza, Potenza, Time.deltaTime));
			}
			
			yPos = Easing.EaseOut(Potenza, EasingType.Quadratic) * (Range - thrFront.pixelInset.height) + thrFront.pixelInset.height;
			// The knob's bottom edge sits at yPos minus its height.
			thrFront.pixelInset = new Rect(0, yPos - thrFront.pixelInset.height, thrFront.pixelInset.width, thrFront.pixelInset.height);
		}

		if (currentA1 != targetA1) {
			// Rising alphas use TimeIn and falling ones TimeOut; snapping within 0.01 ends the
			// fade.
			float t = targetA1 > currentA1 ? TimeIn : TimeOut;
			currentA1 = Mathf.Lerp(currentA1, targetA1, Time.deltaTime / t);
			if (Mathf.Abs(currentA1 - targetA1) < 0.01F) currentA1 = targetA1;
			
			Color c = thrBack.color;
			c.a = currentA1;
			thrBack.color = c;
		}
		
		if (currentA2 != targetA2) {
			float t = targetA2 > currentA2 ? TimeIn : TimeOut;
			currentA2 = Mathf.Lerp(currentA2, targetA2, Time.deltaTime / t);
			if (Mathf.Abs(currentA2 - targetA2) < 0.01F) currentA2 = targetA2;
			
			Color c = thrFront.color;
			c.a = currentA2;
			thrFront.color = c;
		}
	}
}
