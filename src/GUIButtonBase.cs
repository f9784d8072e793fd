/*
 * Places a square icon in a top corner, stacked downward by Order, and turns a tap or left click
 * inside its hit rectangle into a call to OnClick, which subclasses override. Start sets both the
 * icon's pixel inset, anchored at the top-left or top-right viewport corner, and a screen-space
 * ButtonRect. Update tests input against ButtonRect each frame while Visible. Visible keeps the
 * backing flag and the texture's enabled state in step.
 */
using System;
using UnityEngine;

public class GUIButtonBase : MonoBehaviour
{
    public float Order = 1;
    public bool InitialVisible = true;
    public eGUIButtonHAlignment ButtonHAlignment;

    private bool visible = true;
    private Rect ButtonRect;

    void OnEnable()
    {
        this.Visible = InitialVisible;
        // Set directly because the setter does nothing when visible already equals InitialVisible.
        guiTexture.enabled = visible;
    }

	void Start ()
    {
        if (ButtonHAlignment == eGUIButtonHAlignment.RIGHT)
        {
            transform.position = new Vector3(1, 1, transform.position.z);
            guiTexture.pixelInset = new Rect(-Master.ActiveGuiSet.IconSize - Master.ActiveGuiSet.Margin, (-Master.ActiveGuiSet.IconSize - Master.ActiveGuiSet.Margin) * Order, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize);
            // With IconSize 64, Margin 8 and Order 2, the hit rect starts 144 pixels below the top
            // and is 128 wide and 72 tall.
            ButtonRect = new Rect(Screen.width - Master.ActiveGuiSet.IconSize * 2, Screen.height - ((Master.ActiveGuiSet.Margin + Master.ActiveGuiSet.IconSize) * Order), Master.ActiveGuiSet.IconSize * 2, Master.ActiveGuiSet.IconSize + Master.ActiveGuiSet.Margin);
        }
        else
        {
            transform.position = new Vector3(0, 1, transform.position.z);
            guiTexture.pixelInset = new Rect(0, (-Master.ActiveGuiSet.IconSize - Master.ActiveGuiSet.Margin) * Order, Master.ActiveGuiSet.IconSize, Master.ActiveGuiSet.IconSize);
            ButtonRect = new Rect(0, Screen.height - ((Master.ActiveGuiSet.Margin + Master.ActiveGuiSet.IconSize) * Order), Master.ActiveGuiSet.IconSize * 2, Master.ActiveGuiSet.IconSize + Master.ActiveGuiSet.Margin);
        }
        this.Visible = InitialVisible;
    }

    protected virtual void OnClick()
    {
        
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            // Skips redundant texture toggles when the value is unchanged.
            if (value != visible)
            {
                visible = value;
                guiTexture.enabled = visible;
            }
        }
    }

    protected virtual void Update ()
    {
        if (!visible)
        {
            return;
        }

        if(InputHelper.IsMobile())
        {
            if(Input.touchCount > 0)
            {
                foreach(Touch tc in Input.touches)
                {
                    // Only the Began phase counts, so a held touch fires once.
                    if(ButtonRect.Contains(tc.position) && tc.phase == TouchPhase.Began)
                    {
                        OnClick();
                    }
                }
            }
        }
        else
        {
            if(Input.GetMouseButtonDown(0) && ButtonRect.Contains(Input.mousePosition))
            {
                OnClick();
            }
        }
	}
}
