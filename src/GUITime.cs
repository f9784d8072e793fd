/*
 * Each physics step, shows the active level's elapsed time, coloured red once it passes a saved
 * best above zero, and green otherwise.
 */
using UnityEngine;

public class GUITime : MonoBehaviour
{
	
    public Material GreenMaterial;
	public Material RedMaterial;
	
    void FixedUpdate ()
    {
		if (Master.ActiveLevel.LevelTime > Master.ActiveLevel.BestSavedTime && Master.ActiveLevel.BestSavedTime > 0) {
			guiText.material = RedMaterial;
		} else {
			guiText.material = GreenMaterial;
		}
		
		// Adding the seconds to midnight lets mm:ss format them, so 75 shows as 01:15, and whole
		// hours are not shown.
		guiText.text = string.Format("{0:mm:ss}", System.DateTime.Today.AddSeconds(Master.ActiveLevel.LevelTime));
    }
}
