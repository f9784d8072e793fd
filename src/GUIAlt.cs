/*
 * Each fixed step, colours the active aircraft's altitude readout against the current step's limit
 * and writes the altitude divided by 0.3048.
 */
using System;
using UnityEngine;

public class GUIAlt : MonoBehaviour
{
    public Material GreenMaterial;
    public Material RedMaterial;

	void FixedUpdate ()
	{
	    // A limit of zero or less means none, so the readout stays green.
	    if (Master.ActiveLevel.CurrentStep.AltLimit > 0f)
	    {
            if (Master.ActiveLevel.ActiveAereo.Altitude > Master.ActiveLevel.CurrentStep.AltLimit)
            {
                guiText.material = RedMaterial;
            }
            else
            {
                guiText.material = GreenMaterial;
            }
        }
	    else
	    {
            guiText.material = GreenMaterial;
        }
        

        guiText.text = String.Format("{0:#,##0}", Master.ActiveLevel.ActiveAereo.Altitude / 0.3048f);
	}
}
