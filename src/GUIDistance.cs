/*
 * Every UpdateInterval seconds, counted down in fixed steps, shows the distance from the active
 * aircraft to the current radar target divided by 1852, with one decimal.
 */
using UnityEngine;

public class GUIDistance : MonoBehaviour
{
    private float timeLeft;
    public float UpdateInterval = 0.5f;

	void Start () 
    {
        timeLeft = UpdateInterval;
    }

    void FixedUpdate () 
    {
        if (timeLeft <= 0.0) 
        {
            // The timer resets before the null checks, so a missing target is retried only after a
            // full interval.
            timeLeft = UpdateInterval;

            if(Master.ActiveLevel == null || Master.ActiveLevel.ActiveAereo == null || Master.ActiveLevel.RadarCurrentTarget == null)
            {
                return;
            }
            
            var own = Master.ActiveLevel.ActiveAircraft.transform;            
            var target = Master.ActiveLevel.RadarCurrentTarget;

            var distance = Vector3.Distance(own.position, target.position);

            guiText.text = string.Format("{0:0.0}", distance / 1852f);
        }
        else
        {
            this.timeLeft -= Time.deltaTime;
        }
    }
}
