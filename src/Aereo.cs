using UnityEngine;

/// <summary>
/// L'aereo: catapulta, motore, aerofreno, carrello, volo, appontaggio o atterraggio, e schianto.
/// Il ponte della portaerei o la pista sono centrati sul bersaglio del radar, orientati lungo z
/// </summary>
public class Aereo : MonoBehaviour
{
    public const float MinSpeed = 60f;              // m/s a motore al minimo
    public const float MaxSpeed = 300f;             // m/s a piena potenza
    public const float SpeedResponse = 0.2f;        // quanto in fretta la velocita' segue il motore
    public const float AirBrakeDrag = 0.3f;         // parte della velocita' tolta dall'aerofreno aperto
    public const float LaunchSpeed = 80f;           // m/s all'uscita dalla catapulta
    public const float LaunchPitch = 10f;           // gradi di salita dopo il lancio
    public const float PitchRate = 20f;             // gradi/s a comando pieno
    public const float MaxRoll = 60f;               // gradi di inclinazione a comando pieno
    public const float TurnRate = 15f;              // gradi/s di virata all'inclinazione massima
    public const float MaxTilt = 30f;               // gradi di inclinazione del telefono per il comando pieno
    public const float GearTravelTime = 3f;         // secondi per alzare o abbassare il carrello
    public const float MaxSinkRate = 8f;            // m/s di discesa massimi al contatto
    public const float CarrierDeckLength = 250f, CarrierDeckWidth = 40f;
    public const float RunwayLength = 2400f, RunwayWidth = 60f;

    public eAereoState Stato = eAereoState.RUNNING;
    public eGearState LandingGearState = eGearState.UP;
    public float Potenza;
    public float AirBrake;
    public float Speed;
    public int WireNumber;

    private float pitch;
    private float heading;
    private float roll;
    private float gearTimeLeft;
    private bool carrier;

    /// <summary>
    /// Metri sul livello del mare
    /// </summary>
    public float Altitude
    {
        get { return transform.position.y; }
    }

    public bool InputMobile
    {
        get { return InputHelper.IsMobile(); }
    }

    void Start()
    {
        pitch = -transform.eulerAngles.x;
        heading = transform.eulerAngles.y;
        carrier = Master.FindInChildrens(Master.ActiveLevel.RadarCurrentTarget, "Wire1") != null;
    }

    public void SetPotenza(float p)
    {
        Potenza = p;
    }

    /// <summary>
    /// Lancio dalla catapulta
    /// </summary>
    public void Lancio()
    {
        Stato = eAereoState.RUNNING;
        Speed = LaunchSpeed;
        pitch = LaunchPitch;
    }

    public void AnimLandingGearDown()
    {
        LandingGearState = eGearState.GOINGDOWN;
        gearTimeLeft = GearTravelTime;
    }

    public void AnimLandingGearUp()
    {
        LandingGearState = eGearState.GOINGUP;
        gearTimeLeft = GearTravelTime;
    }

    void FixedUpdate()
    {
        if (gearTimeLeft > 0f)
        {
            gearTimeLeft -= Time.deltaTime;
            if (gearTimeLeft <= 0f)
            {
                LandingGearState = LandingGearState == eGearState.GOINGDOWN ? eGearState.DOWN : eGearState.UP;
            }
        }

        if (Stato != eAereoState.RUNNING)
        {
            return;
        }

        float stickPitch = Input.GetAxis("Vertical");
        float stickRoll = Input.GetAxis("Horizontal");
        if (InputMobile)
        {
            stickPitch = Mathf.Clamp(InputHelper.GetPitch() / MaxTilt, -1f, 1f);
            stickRoll = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
        }

        float sensitivity = 0.5f + Master.Sensitivity;
        pitch += stickPitch * PitchRate * sensitivity * Time.deltaTime;
        roll = Mathf.Lerp(roll, stickRoll * MaxRoll, sensitivity * Time.deltaTime);
        heading += roll / MaxRoll * TurnRate * Time.deltaTime;
        Speed = Mathf.Lerp(Speed, (MinSpeed + Potenza * (MaxSpeed - MinSpeed)) * (1f - AirBrake * AirBrakeDrag), SpeedResponse * Time.deltaTime);

        float p = pitch * Mathf.Deg2Rad;
        float h = heading * Mathf.Deg2Rad;
        Vector3 velocity = new Vector3(Mathf.Cos(p) * Mathf.Sin(h), Mathf.Sin(p), Mathf.Cos(p) * Mathf.Cos(h)) * Speed + Master.ActiveLevel.Wind;
        transform.position = transform.position + velocity * Time.deltaTime;
        transform.eulerAngles = new Vector3(-pitch, heading, -roll);

        Touchdown(-velocity.y);
    }

    // Sul ponte o sulla pista col carrello giu' e una discesa dolce atterra; altrimenti, o toccando il mare o il suolo, si schianta
    private void Touchdown(float sinkRate)
    {
        Transform target = Master.ActiveLevel.RadarCurrentTarget;
        Vector3 d = transform.position - target.position;
        bool overDeck = Mathf.Abs(d.x) < (carrier ? CarrierDeckWidth : RunwayWidth) / 2f && Mathf.Abs(d.z) < (carrier ? CarrierDeckLength : RunwayLength) / 2f;

        if (overDeck && d.y <= 0f && LandingGearState == eGearState.DOWN && sinkRate <= MaxSinkRate)
        {
            Stato = eAereoState.LANDED;
            Speed = 0f;
            float nearest = float.MaxValue;
            for (int wire = 1; carrier && wire <= 4; wire++)
            {
                float distance = Vector3.Distance(transform.position, Master.FindInChildrens(target, "Wire" + wire).position);
                if (distance < nearest)
                {
                    nearest = distance;
                    WireNumber = wire;
                }
            }
            Master.ActiveLevel.Win();
        }
        else if ((overDeck && d.y <= 0f) || Altitude <= 0f)
        {
            Stato = eAereoState.CRASHED;
            Speed = 0f;
            Master.ActiveLevel.Lose();
        }
    }
}
