/*
 * Master.Awake activates the chosen level, and Start then applies the selected time of day to
 * render settings, the sun and the cloud layers. FixedUpdate draws a new wind at random intervals,
 * and Aereo adds that wind to its velocity. Update counts LevelTime while playing and opens the
 * pause view on Escape. Aereo.Touchdown calls Win or Lose, which record the result and show
 * MenuEnd from this level's HUD.
 */
using UnityEngine;

/// <summary>
/// Un livello: aereo, bersaglio e HUD; l'aspetto dell'ora scelta, il vento, il tempo di gioco, la pausa e la fine
/// </summary>
public class Level : MonoBehaviour
{
    public GameObject ActiveAircraft;
    public GameObject Gui;
    public Transform RadarCurrentTarget;
    public LevelStep CurrentStep = new LevelStep();
    public eMedalMode MedalMode;
    public string LevelCompleteText = string.Empty;
    public LevelSetting Day, Dawn, Cloudy, Night;

    public float LevelTime;
    public Vector3 Wind;

    private LevelSetting setting;
    private float windTimeLeft;

    public Aereo ActiveAereo
    {
        get { return ActiveAircraft.GetComponent<Aereo>(); }
    }

    /// <summary>
    /// Il miglior tempo salvato in secondi; 0 nessuno
    /// </summary>
    public float BestSavedTime
    {
        // Win stores this in whole seconds under "Time" plus the GameObject name.
        get { return PlayerPrefs.GetInt("Time" + name, 0); }
    }

    void Start()
    {
        // Any value other than DAWN, CLOUDY or NIGHT falls to Day, including the stored default
        // "DAY".
        switch (Master.SettingsTime)
        {
            case "DAWN":
                setting = Dawn;
                break;
            case "CLOUDY":
                setting = Cloudy;
                break;
            case "NIGHT":
                setting = Night;
                break;
            default:
                setting = Day;
                break;
        }

        RenderSettings.ambientLight = setting.AmbientLight;
        RenderSettings.fogColor = setting.FogColor;
        RenderSettings.fogDensity = Mathf.Lerp(setting.FogMin, setting.FogMax, Master.SettingsFog);
        RenderSettings.skybox = setting.SkyboxMaterial;
        setting.Sun.gameObject.SetActive(true);

        // Keeps the first layers by rounding: with two layers, the default 0.5 gives 1, so only
        // the low layer shows; 1 gives both.
        int layers = Mathf.RoundToInt(Master.SettingsClouds * setting.CloudsSettings.Count);
        for (int i = 0; i < setting.CloudsSettings.Count; i++)
        {
            CloudsSetting clouds = setting.CloudsSettings[i];
            Vector3 position = clouds.Clouds.transform.position;
            clouds.Clouds.transform.position = new Vector3(position.x, Mathf.Lerp(clouds.HeightMin, clouds.HeightMax, Master.SettingsCloudsHeight), position.z);
            clouds.Clouds.SetActive(i < layers);
        }
    }

    void FixedUpdate()
    {
        // windTimeLeft starts at 0, so the first FixedUpdate picks a wind at once.
        windTimeLeft -= Time.deltaTime;
        if (windTimeLeft <= 0f)
        {
            windTimeLeft = Random.Range(setting.WindDurationMin, setting.WindDurationMax);
            float direction = Random.Range(0f, 360f) * Mathf.Deg2Rad;
            Wind = new Vector3(Mathf.Sin(direction), 0f, Mathf.Cos(direction)) * Mathf.Lerp(setting.WindStrenghtMin, setting.WindStrenghtMax, Master.SettingsWind);
        }
    }

    void Update()
    {
        if (Master.GameState == eGameState.PLAYING)
        {
            LevelTime += Time.deltaTime;
        }

        // The Paused check keeps Escape from reopening the pause view while it is already up.
        if (!Master.Paused && Input.GetKeyDown(KeyCode.Escape))
        {
            MenuPause pause = Gui.GetComponentInChildren<MenuPause>();
            pause.enabled = true;
            pause.Show();
        }
    }

    /// <summary>
    /// L'aereo e' atterrato: salva tempo, missione raggiunta e ali, e mostra MenuEnd
    /// </summary>
    public void Win()
    {
        Master.GameState = eGameState.WIN;

        // The time is truncated, so 95.7 s is saved as 95. A tie does not overwrite the saved
        // time, and 0 means no time has been saved yet.
        int time = (int)LevelTime;
        if (BestSavedTime == 0 || time < BestSavedTime)
        {
            PlayerPrefs.SetInt("Time" + name, time);
        }

        if (name.StartsWith("Mission"))
        {
            // "Mission3" opens 4, and Max keeps a higher mission already reached.
            Master.LevelReached = Mathf.Max(Master.LevelReached, int.Parse(name.Substring("Mission".Length)) + 1);
        }

        bool carrierLanding = MedalMode == eMedalMode.CarrierLandingDriven;
        // Gold mode always gives gold and Silver mode silver. CarrierLandingDriven gives gold for
        // wire 1 or 2 and silver otherwise, and None gives no wings.
        if (MedalMode == eMedalMode.Gold || (carrierLanding && ActiveAereo.WireNumber <= 2))
        {
            Master.AddWings("Gold");
        }
        else if (MedalMode == eMedalMode.Silver || carrierLanding)
        {
            Master.AddWings("Silver");
        }

        ShowEnd();
    }

    /// <summary>
    /// L'aereo si e' schiantato
    /// </summary>
    public void Lose()
    {
        Master.GameState = eGameState.LOSE;
        if (Master.Vibration)
        {
            // Only when the player has vibration switched on.
            Handheld.Vibrate();
        }
        ShowEnd();
    }

    private void ShowEnd()
    {
        MenuEnd end = Gui.GetComponentInChildren<MenuEnd>();
        end.enabled = true;
        end.Show();
    }
}
