// The game's one scene, as the Unity editor kept it: the master, the music, the menus and the levels with their
// aircraft, target and HUD. Textures are blank placeholders and clips silent ones.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
    /// <summary>
    /// Each is created once, when the class is first used, and handed to several menus and to every
    /// level's HUD, so all of these share the same texture objects. Logo and back go to most menus,
    /// the wings to statistics and each MenuEnd, and gyro to both calibrate views.
    /// </summary>
    private static readonly Texture logo = Blank("Logo", 128, 128);
    private static readonly Texture back = Blank("Back", 32, 32);
    private static readonly Texture wingsGold = Blank("WingsGold", 128, 64);
    private static readonly Texture wingsSilver = Blank("WingsSilver", 128, 64);
    private static readonly Texture gyro = Blank("Gyro", 256, 256);

    public static void Build()
    {
        // Master receives its GuiSet, Music and Levels here; Master.Awake copies GuiSet and Music
        // into the statics that menus and HUD read.
        Master master = new GameObject("Master").AddComponent<Master>();
        master.GuiSet = new GuiSet { IconSize = 32f, Margin = 10f, Skin = new GUISkin() };
        // GUI calls look styles up by these names, as GUIMessage and GUIMessageIntro do with
        // "LabelWhite", so a style renamed here is no longer found by them.
        master.GuiSet.Skin.customStyles = Array.ConvertAll(new[] { "ClearSkin", "Inst24", "LabelWhite", "GyroHigh", "GyroLow" }, n => new GUIStyle { name = n });

        GameObject music = new GameObject("Music");
        master.Music = music.AddComponent<AudioSource>();
        // A single sequence under the ID "Menu", with its clips in order: intro, theme, loop.
        music.AddComponent<AudioSequenceManager>().AudioSequences = new[]
        {
            new AudioSequence { ID = "Menu", Clips = new[] { new AudioClip("MenuIntro", 5f), new AudioClip("MenuTheme", 20f), new AudioClip("MenuLoop", 40f) } }
        };

        BuildMenus();

        // Order matters: BuildLevel reads index 0 as Day, 1 as Dawn, 2 as Cloudy and 3 as Night,
        // and these four settings, with their suns and clouds, serve all twelve levels. Night's
        // 0.1 gives ambient (0.1, 0.1, 0.1) and fog (0.08, 0.08, 0.1).
        LevelSetting[] settings = { Setting("Day", 1f, 0.0005f, 0.005f), Setting("Dawn", 0.6f, 0.001f, 0.01f), Setting("Cloudy", 0.5f, 0.002f, 0.02f), Setting("Night", 0.1f, 0.001f, 0.01f) };
        // Level names are keys elsewhere. Master.Awake picks the level whose name equals
        // SelectedLevelName, Level.Win saves the time under "Time" plus the name and parses
        // "MissionN" to open N+1, and Master.ResetMissions clears TimeMission1 to 6. The arguments
        // are carrier, catapult start, medal mode and CurrentStep.AltLimit.
        master.Levels = new[]
        {
            BuildLevel("Learn", false, false, eMedalMode.None, 0f, settings),
            BuildLevel("LearnCarrier", true, true, eMedalMode.None, 0f, settings),
            BuildLevel("Mission1", true, false, eMedalMode.CarrierLandingDriven, 0f, settings),
            BuildLevel("Mission2", true, false, eMedalMode.CarrierLandingDriven, 100f, settings),
            BuildLevel("Mission3", true, true, eMedalMode.CarrierLandingDriven, 300f, settings),
            BuildLevel("Mission4", true, true, eMedalMode.CarrierLandingDriven, 200f, settings),
            BuildLevel("Mission5", true, false, eMedalMode.CarrierLandingDriven, 150f, settings),
            BuildLevel("Mission6", true, true, eMedalMode.CarrierLandingDriven, 100f, settings),
            BuildLevel("FreeFlight", false, false, eMedalMode.Silver, 0f, settings),
            BuildLevel("FreeFlightCarrier", true, true, eMedalMode.Gold, 0f, settings),
            BuildLevel("FreeLanding", true, false, eMedalMode.CarrierLandingDriven, 0f, settings),
            BuildLevel("RandomLanding", true, false, eMedalMode.CarrierLandingDriven, 0f, settings)
        };
    }

    private static void BuildMenus()
    {
        // Each menu is a root object named by the string that NextMenu and the MenuBase.ShowMenu
        // calls pass, such as "MenuPrincipale" here and "MenuMP1" and "MenuBackground" in
        // Master.Awake, so these names have to stay in step.
        MenuBackground splash = Menu<MenuBackground>("MenuBackground");
        splash.NextMenu = "MenuPrincipale";
        splash.AutoHideDelay = 2f;
        splash.TextureScale = true;
        splash.LogoTexture = Blank("Splash", 800, 480);
        Menu<MenuMP1>("MenuMP1").TextureBackground = Blank("Background", 800, 480);
        MenuPrincipale main = Menu<MenuPrincipale>("MenuPrincipale");
        main.Logo = logo;
        // MenuStart shares the MenuPrincipale object instead of having one of its own.
        main.gameObject.AddComponent<MenuStart>().TextureMenu1 = Blank("Curtain", 800, 64);
        MenuLearn learn = Menu<MenuLearn>("MenuLearn");
        learn.Logo = logo;
        learn.TextureBack = back;
        MenuMissions missions = Menu<MenuMissions>("MenuMissions");
        missions.Logo = logo;
        missions.TextureBack = back;
        Menu<MenuReset>("MenuReset");
        MenuFreeFlight freeFlight = Menu<MenuFreeFlight>("MenuFreeFlight");
        freeFlight.Logo = logo;
        freeFlight.TextureBack = back;
        MenuFFSettings freeFlightSettings = Menu<MenuFFSettings>("MenuFFSettings");
        freeFlightSettings.Logo = logo;
        freeFlightSettings.TextureBack = back;
        MenuFreeLanding freeLanding = Menu<MenuFreeLanding>("MenuFreeLanding");
        freeLanding.Logo = logo;
        freeLanding.TextureBack = back;
        MenuSettings settings = Menu<MenuSettings>("MenuSettings");
        settings.Logo = logo;
        settings.TextureBack = back;
        MenuOptions options = Menu<MenuOptions>("MenuOptions");
        options.Logo = logo;
        options.TextureBack = back;
        MenuCalibrate calibrate = Menu<MenuCalibrate>("MenuCalibrate");
        calibrate.Logo = logo;
        calibrate.TextureBack = back;
        calibrate.TextureGyro = gyro;
        MenuCredits credits = Menu<MenuCredits>("MenuCredits");
        credits.Logo = logo;
        credits.TextureBack = back;
        credits.CyvavanTexture = Blank("Cyvavan", 128, 64);
        MenuStatistics statistics = Menu<MenuStatistics>("MenuStatistics");
        statistics.Logo = logo;
        statistics.TextureBack = back;
        statistics.TextureWingsGold = wingsGold;
        statistics.TextureWingsSilver = wingsSilver;
        Menu<MenuExit>("MenuExit");
    }

    // Each time of day has its sun and two cloud layers, shared by the levels, switched on by the level that starts.
    private static LevelSetting Setting(string time, float light, float fogMin, float fogMax)
    {
        LevelSetting setting = new LevelSetting();
        // The sun and the cloud layers are created inactive and outside any level; Level.Start
        // switches on the sun of the chosen time and places and enables the cloud layers it keeps.
        setting.Sun = Inactive("Sun" + time).transform;
        setting.SkyboxMaterial = new Material("Skybox" + time);
        setting.AmbientLight = new Color(light, light, light, 1f);
        setting.FogColor = new Color(light * 0.8f, light * 0.8f, light, 1f);
        // Level.Start lerps fog density between these by SettingsFog: for Day with the default
        // 0.5, that is 0.0005 + 0.5 × 0.0045 = 0.00275.
        setting.FogMin = fogMin;
        setting.FogMax = fogMax;
        // Level.FixedUpdate holds each wind for a random 5 to 15 s. Its strength is lerped from 0
        // to 12 by SettingsWind, so the default 0.5 blows at 6 in a random horizontal direction.
        setting.WindDurationMin = 5f;
        setting.WindDurationMax = 15f;
        setting.WindStrenghtMin = 0f;
        setting.WindStrenghtMax = 12f;
        // The low layer comes first because Level.Start keeps the first RoundToInt(SettingsClouds
        // × 2) layers. Each kept layer is set between its HeightMin and HeightMax by
        // SettingsCloudsHeight: 650 and 2750 at 0.5.
        setting.CloudsSettings = new List<CloudsSetting>
        {
            new CloudsSetting { Clouds = Inactive("Clouds" + time + "Low"), HeightMin = 300f, HeightMax = 1000f },
            new CloudsSetting { Clouds = Inactive("Clouds" + time + "High"), HeightMin = 1500f, HeightMax = 4000f }
        };
        return setting;
    }

    // A carrier level's deck is 20 m above the sea with four wires; an airbase's runway lies on the ground.
    // The aircraft waits on the catapult, or flies the 3 degree glide path towards the second wire or the runway.
    private static Level BuildLevel(string name, bool carrier, bool catapult, eMedalMode medal, float altLimit, LevelSetting[] settings)
    {
        // The root starts inactive, so its Level and Aereo do not start until Master.Awake has set
        // ActiveLevel and activated it; Aereo.Start reads Master.ActiveLevel and relies on that
        // order.
        GameObject root = Inactive(name);
        Level level = root.AddComponent<Level>();
        level.MedalMode = medal;
        level.LevelCompleteText = name.ToUpper() + " COMPLETE";
        level.CurrentStep.AltLimit = altLimit;
        level.Day = settings[0];
        level.Dawn = settings[1];
        level.Cloudy = settings[2];
        level.Night = settings[3];

        // 20 for a carrier deck and 0 for a runway; the target, the wires and the aircraft are all
        // placed from this height.
        float deck = carrier ? 20f : 0f;
        GameObject target = Child(root, carrier ? "Carrier" : "Runway");
        target.transform.position = new Vector3(0f, deck, 0f);
        for (int wire = 1; carrier && wire <= 4; wire++)
        {
            // Wires are made only for carriers, at z = -42 + 12w: -30, -18, -6 and 6 for wires 1
            // to 4. Aereo.Start treats a target with a "Wire1" descendant as a carrier,
            // Aereo.Touchdown records the nearest wire, and Level.Win gives gold for wire 1 or 2.
            Child(target, "Wire" + wire).transform.position = new Vector3(0f, deck, -42f + 12f * wire);
        }
        // Aereo.Touchdown measures the deck or runway from this transform's position.
        level.RadarCurrentTarget = target.transform;

        level.ActiveAircraft = Child(root, "Aircraft");
        Aereo aereo = level.ActiveAircraft.AddComponent<Aereo>();
        level.ActiveAircraft.AddComponent<XPeria>();
        if (catapult)
        {
            // With LANCIOPRONTO, Aereo.FixedUpdate skips flight until Lancio sets RUNNING; the
            // gear is already down and the aircraft stands at z = 60 on the deck.
            aereo.Stato = eAereoState.LANCIOPRONTO;
            aereo.LandingGearState = eGearState.DOWN;
            level.ActiveAircraft.transform.position = new Vector3(0f, deck, 60f);
        }
        else
        {
            aereo.Speed = 70f;
            // This puts the aircraft on the 3 degree path to the second wire at z = -18, which is
            // 982 m ahead of z = -1000; 982 × tan 3° is about 51.5 m above the deck. Aereo.Start
            // turns the euler x of 3 into a pitch of -3, a descent, and Stato keeps its RUNNING
            // default.
            level.ActiveAircraft.transform.position = new Vector3(0f, deck + 982f * Mathf.Sin(3f * Mathf.Deg2Rad) / Mathf.Cos(3f * Mathf.Deg2Rad), -1000f);
            level.ActiveAircraft.transform.eulerAngles = new Vector3(3f, 0f, 0f);
        }

        level.Gui = BuildHud(root, name.ToUpper(), carrier ? "LAND ON THE CARRIER" : "LAND ON THE RUNWAY");
        return level;
    }

    private static GameObject BuildHud(GameObject root, string intro, string message)
    {
        // The HUD is a child of the level root, so it stays inactive with the level, and Level
        // finds its views with GetComponentInChildren.
        GameObject gui = Child(root, "Gui");
        // Each HUD gets its own pair of materials, shared by its GUIAlt and GUITime.
        Material green = new Material("Green");
        Material red = new Material("Red");

        GameObject throttle = Child(gui, "GUIThrottle");
        HudTexture(throttle, "ThrBack", new Rect(0f, 0f, 100f, 270f));
        HudTexture(throttle, "ThrFront", new Rect(0f, 0f, 100f, 50f));
        throttle.AddComponent<GUIThrottle>();

        GameObject brake = Child(gui, "GUIBrake");
        // GUITexture positions are in viewport units, so x = 1 anchors the brake and the gear at
        // the right edge, and a negative inset x draws them leftwards from it.
        brake.transform.position = new Vector3(1f, 0f, 0f);
        HudTexture(brake, "BrakeBack", new Rect(-100f, 0f, 100f, 140f));
        HudTexture(brake, "BrakeFront", new Rect(-100f, 80f, 100f, 40f));
        brake.AddComponent<GUIBrake>();

        GameObject gear = Child(gui, "GUIGear");
        gear.transform.position = new Vector3(1f, 0f, 0f);
        foreach (string part in new[] { "GearDown", "GearUp", "Gear0", "Gear1", "Gear2" })
        {
            // Gear0, Gear1 and Gear2 have five letters and sit at y 100; GearDown and GearUp sit
            // at y 0.
            HudTexture(gear, part, new Rect(-220f, part.Length == 5 ? 100f : 0f, 100f, 100f));
        }
        gear.AddComponent<GUIGear>();

        GUIAlt alt = Child(gui, "GUIAlt").AddComponent<GUIAlt>();
        alt.gameObject.AddComponent<GUIText>();
        alt.GreenMaterial = green;
        alt.RedMaterial = red;
        GUITime time = Child(gui, "GUITime").AddComponent<GUITime>();
        time.gameObject.AddComponent<GUIText>();
        time.GreenMaterial = green;
        time.RedMaterial = red;
        Child(gui, "GUIDistance").AddComponent<GUIDistance>().gameObject.AddComponent<GUIText>();

        GameObject home = Child(gui, "GUIHome");
        home.AddComponent<GUITexture>().texture = Blank("Home", 32, 32);
        home.AddComponent<GUIHome>();

        GUILancio lancio = Child(gui, "GUILancio").AddComponent<GUILancio>();
        lancio.TextureAirbrake = Blank("Launch", 96, 96);
        lancio.TextureXPeria = Blank("LaunchXPeria", 125, 111);

        GameObject hudCamera = Child(gui, "CameraHud");
        hudCamera.AddComponent<Camera>();
        CameraHud cameraHud = hudCamera.AddComponent<CameraHud>();
        cameraHud.Width = 400f;
        cameraHud.Height = 300f;

        Child(gui, "GUIMessageIntro").AddComponent<GUIMessageIntro>().Text = intro;
        Child(gui, "GUIMessage").AddComponent<GUIMessage>().Text = message;

        GameObject views = Child(gui, "Views");
        // The views start disabled; Level enables MenuPause on Escape, and MenuEnd in ShowEnd,
        // before calling Show.
        views.AddComponent<MenuPause>().enabled = false;
        views.AddComponent<MenuOptionsInGame>().enabled = false;
        MenuCalibrateInGame calibrate = views.AddComponent<MenuCalibrateInGame>();
        calibrate.TextureGyro = gyro;
        calibrate.enabled = false;
        views.AddComponent<MenuQuit>().enabled = false;
        MenuEnd end = views.AddComponent<MenuEnd>();
        end.TextureWingsGold = wingsGold;
        end.TextureWingsSilver = wingsSilver;
        end.enabled = false;
        return gui;
    }

    /// <summary>
    /// Menus are root objects, not level children, so they exist whichever level is active and
    /// Master.Awake can hide them all.
    /// </summary>
    private static T Menu<T>(string name) where T : MenuBase, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static void HudTexture(GameObject parent, string name, Rect inset)
    {
        GUITexture texture = Child(parent, name).AddComponent<GUITexture>();
        // The blank texture takes the size of the inset, for example 100 × 270 for ThrBack.
        texture.texture = Blank(name, (int)inset.width, (int)inset.height);
        texture.pixelInset = inset;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Callers set transform.position after parenting, and that is a world position, so
        // parenting does not move anything they place.
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject Inactive(string name)
    {
        // Used for level roots, suns and cloud layers, which Master.Awake and Level.Start activate
        // when they are needed.
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    private static Texture Blank(string name, int width, int height)
    {
        return new Texture(name, width, height);
    }
}
