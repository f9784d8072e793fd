/*
 * Awake runs when the scene loads: it copies the GuiSet and music into statics, restores the
 * volumes, hides every menu, and then either shows the menus or activates the level whose name
 * equals SelectedLevelName. The static fields survive a reload of the scene, and that is how the
 * choice of level and the current menu view carry across. Player settings, progress and the daily
 * wing counts are properties read and written straight through PlayerPrefs.
 */
using System;
using UnityEngine;

/// <summary>
/// Regia del gioco: lo stato che sopravvive al ricaricamento della scena, le impostazioni del giocatore
/// e l'avvio dei menu o del livello scelto
/// </summary>
public class Master : MonoBehaviour
{
    public GuiSet GuiSet;
    public Level[] Levels;
    public AudioSource Music;

    public static GuiSet ActiveGuiSet;
    public static Level ActiveLevel;
    public static eGameState GameState;
    public static string ActiveMenuView = "MenuBackground";
    public static string SelectedLevelName = string.Empty;

    private static bool paused;
    private static float masterVolume;
    private static float musicVolume;
    private static AudioSource music;

    void Awake()
    {
        // Statics let menus and HUD reach these without a reference. music has to be assigned
        // before MusicVolume, whose setter writes to it.
        ActiveGuiSet = GuiSet;
        Paused = false;
        music = Music;
        // The MasterVolume setter consults SoundOn, so a muted game stays silent after loading.
        MasterVolume = PlayerPrefs.GetFloat("MasterVolume", 1f);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);

        ActiveLevel = null;
        // If no level name matches, ActiveLevel stays null and the menus are shown; if several
        // match, the last one wins.
        foreach (Level level in Levels)
        {
            if (level.name == SelectedLevelName)
            {
                ActiveLevel = level;
            }
        }

        foreach (MenuBase menu in FindObjectsOfType(typeof(MenuBase)))
        {
            // Every menu is hidden first, so only the ones shown below remain visible.
            menu.Hide(false);
        }

        if (ActiveLevel == null)
        {
            GameState = eGameState.MENU;
            // MenuMP1 is shown, then the remembered view, which starts as "MenuBackground".
            MenuBase.ShowMenu("MenuMP1");
            MenuBase.ShowMenu(ActiveMenuView);
        }
        else
        {
            GameState = eGameState.PLAYING;
            // The menu music object is switched off while a level plays.
            Music.gameObject.SetActive(false);
            ActiveLevel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// In pausa il tempo di gioco si ferma
    /// </summary>
    public static bool Paused
    {
        get { return paused; }
        set
        {
            paused = value;
            // A time scale of 0 stops FixedUpdate, so the aircraft and wind freeze, and it zeroes
            // the deltaTime that Level adds to LevelTime.
            Time.timeScale = value ? 0f : 1f;
        }
    }

    public static float MasterVolume
    {
        get { return masterVolume; }
        set
        {
            masterVolume = value;
            // masterVolume is kept even while muted, so turning SoundOn back on restores it.
            AudioListener.volume = SoundOn ? value : 0f;
        }
    }

    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            music.volume = value;
        }
    }

    public static bool SoundOn
    {
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("SoundOn", value ? 1 : 0);
            AudioListener.volume = value ? masterVolume : 0f;
        }
    }

    public static bool Vibration
    {
        get { return PlayerPrefs.GetInt("Vibration", 1) == 1; }
        set { PlayerPrefs.SetInt("Vibration", value ? 1 : 0); }
    }

    public static float Sensitivity
    {
        get { return PlayerPrefs.GetFloat("Sensitivity", 0.5f); }
        set { PlayerPrefs.SetFloat("Sensitivity", value); }
    }

    /// <summary>
    /// DAY, DAWN, CLOUDY o NIGHT
    /// </summary>
    public static string SettingsTime
    {
        get { return PlayerPrefs.GetString("SettingsTime", "DAY"); }
        set { PlayerPrefs.SetString("SettingsTime", value); }
    }

    public static float SettingsWind
    {
        get { return PlayerPrefs.GetFloat("SettingsWind", 0.5f); }
        set { PlayerPrefs.SetFloat("SettingsWind", value); }
    }

    public static float SettingsClouds
    {
        get { return PlayerPrefs.GetFloat("SettingsClouds", 0.5f); }
        set { PlayerPrefs.SetFloat("SettingsClouds", value); }
    }

    public static float SettingsCloudsHeight
    {
        get { return PlayerPrefs.GetFloat("SettingsCloudsHeight", 0.5f); }
        set { PlayerPrefs.SetFloat("SettingsCloudsHeight", value); }
    }

    public static float SettingsFog
    {
        get { return PlayerPrefs.GetFloat("SettingsFog", 0.5f); }
        set { PlayerPrefs.SetFloat("SettingsFog", value); }
    }

    /// <summary>
    /// La missione piu' alta aperta
    /// </summary>
    public static int LevelReached
    {
        get { return PlayerPrefs.GetInt("LevelReached", 1); }
        set { PlayerPrefs.SetInt("LevelReached", value); }
    }

    public static int WingsGoldBest
    {
        get { return PlayerPrefs.GetInt("WingsGoldBest", 0); }
    }

    public static int WingsSilverBest
    {
        get { return PlayerPrefs.GetInt("WingsSilverBest", 0); }
    }

    public static int WingsGoldToday
    {
        get { return WingsToday("Gold"); }
    }

    public static int WingsSilverToday
    {
        get { return WingsToday("Silver"); }
    }

    public static bool IsXPeria
    {
        get { return SystemInfo.deviceModel.Contains("R800"); }
    }

    /// <summary>
    /// Un paio di ali (Gold o Silver) in piu' oggi; Best tiene il giorno migliore
    /// </summary>
    public static void AddWings(string kind)
    {
        // On the first wings of a new day, both of today's counters restart at 0, while the Best
        // values are kept.
        if (PlayerPrefs.GetString("WingsDay", string.Empty) != Today)
        {
            PlayerPrefs.SetInt("WingsGoldToday", 0);
            PlayerPrefs.SetInt("WingsSilverToday", 0);
            PlayerPrefs.SetString("WingsDay", Today);
        }

        int today = PlayerPrefs.GetInt("Wings" + kind + "Today", 0) + 1;
        PlayerPrefs.SetInt("Wings" + kind + "Today", today);
        // For example, with Best at 2, a third gold today raises Today to 3 and Best to 3.
        PlayerPrefs.SetInt("Wings" + kind + "Best", Mathf.Max(today, PlayerPrefs.GetInt("Wings" + kind + "Best", 0)));
    }

    public static void ResetMissions()
    {
        LevelReached = 1;
        // Six missions, matching Mission1 to Mission6; LevelReached drops back to 1 so that only
        // the first is open.
        for (int mission = 1; mission <= 6; mission++)
        {
            PlayerPrefs.DeleteKey("TimeMission" + mission);
        }
    }

    /// <summary>
    /// Il discendente con quel nome, a qualunque profondita'
    /// </summary>
    public static Transform FindInChildrens(Transform parent, string name)
    {
        // Depth-first in child order, and the first match wins. The parent itself is never
        // compared, only its descendants.
        foreach (Transform child in parent)
        {
            Transform found = child.name == name ? child : FindInChildrens(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static string Today
    {
        // A fixed-format local date, so string equality tells whether the stored day is today.
        get { return DateTime.Today.ToString("yyyy-MM-dd"); }
    }

    private static int WingsToday(string kind)
    {
        // A stale day reads as 0 without resetting the stored counters; AddWings does the reset.
        return PlayerPrefs.GetString("WingsDay", string.Empty) == Today ? PlayerPrefs.GetInt("Wings" + kind + "Today", 0) : 0;
    }
}
