/*
 * Builds each scene's objects in code when the host loads it. Register sets the build order, so
 * Application.LoadLevel by index gives MainMenu 0, LevelSelection 1, LevelSelectionScroll 2,
 * Level1 to Level10 at 3 to 12, then four names with no builder that load empty. Each builder
 * creates objects through Add and wires the scripts' public fields to them. Builders run while the
 * host is loading, so Awake, OnEnable and Start wait until the whole scene exists. Objects made
 * inactive stay invisible to GameObject.Find until something activates them.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes laid out in code, as the engine would load them: the objects that the scripts
/// look up by name, and a plain object for each public field.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers the scenes in build order; the selection scenes whose scripts are not in this code
    /// are names only.
    /// </summary>
    public static void Register()
    {
        EngineHost.AddScene("MainMenu", MainMenu);
        EngineHost.AddScene("LevelSelection", () => LevelSelection(false));
        EngineHost.AddScene("LevelSelectionScroll", () => LevelSelection(true));
        // Every level scene uses the same builder, so Level1 to Level10 differ only in name and
        // build index.
        for (int level = 1; level <= 10; level++)
        {
            EngineHost.AddScene("Level" + level, Level);
        }
        foreach (string name in new[] { "ModeSelection", "BusSelection", "RivalSelection", "Environment Selection" })
        {
            EngineHost.AddScene(name, null);
        }
    }

    private static GameObject Add(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object a root, which the next scene load destroys together with
        // its children.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object, so callers can set its fields at once; the
    /// object holds a Transform and the new T.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Add(name, parent, active).AddComponent<T>();
    }

    private static void MainMenu()
    {
        // Found by name, as PauseMenuScript does when it plays the click, so every scene that has
        // buttons builds one.
        Add<AudioSource>("buttonclick");
        MainMenuScriptNew menu = Add<MainMenuScriptNew>("MainMenu");
        menu.MainMenuButtons = Add("MainMenuButtons");
        menu.RateUsDialog = Add("RateUsDialog");
        menu.ExitDialog = Add("ExitDialog");
        // Shares the "MainMenu" object with the menu script, so a SendMessage to that object
        // reaches both.
        MainMenuAnimationScript animation = menu.gameObject.AddComponent<MainMenuAnimationScript>();
        animation.img1 = Add("img1");
        animation.img2 = Add("img2");
        animation.img3 = Add("img3");
        animation.img4 = Add("img4");
        Add<GoogleMobileAdsDemoScript>("GoogleAds");
    }

    private static void LevelSelection(bool scroll)
    {
        Add<AudioSource>("buttonclick");
        // Starts disabled, so show lists it as "image off fill 1".
        Add<Image>("Loading").enabled = false;
        if (scroll)
        {
            // The scroll variant gets no Locks.
            Add<LevelSelectionScriptScroll>("LevelSelection");
            return;
        }
        // Lock1 to Lock10 sit as ten active children of Locks, reachable by GetChild(0) to
        // GetChild(9) or by FindChild.
        Transform locks = Add("Locks").transform;
        for (int level = 1; level <= 10; level++)
        {
            Add("Lock" + level, locks);
        }
        Add<LevelSelectionScript>("LevelSelection");
    }

    private static void Level()
    {
        Add<AudioSource>("buttonclick");
        // Play only marks the source as playing, which show prints as "playing".
        Add<AudioSource>("GPSound").Play();
        Add<AudioSource>("LevelCompleteSound");
        Add<AudioSource>("LevelFailsound");
        Add<GoogleMobileAdsDemoScript>("GoogleAds");

        Transform cars = Add("Cars").transform;
        // The buses are placed at (5,1,0), (10,2,0), (15,3,0) and (20,4,0). Each gets a Collider
        // so that enter and exit commands can name it.
        for (int bus = 1; bus <= 4; bus++)
        {
            GameObject go = Add("Bus" + bus, cars);
            go.AddComponent<Collider>();
            go.AddComponent<Rigidbody>();
            go.transform.position = new Vector3(bus * 5, bus, 0);
        }
        // GetChild(0) is Bus1, the first one added, so Bus1 is the player's bus and the only one
        // with nitro.
        cars.GetChild(0).gameObject.tag = "Player";
        cars.GetChild(0).gameObject.AddComponent<VehicleNitro>();

        GameplayScript gameplay = Add<GameplayScript>("Gameplay");
        // The covers and dialogs start inactive; scripts reach them through these fields, since
        // GameObject.Find cannot see them.
        gameplay.gameCompleteCover = Add("GameCompleteCover", null, false);
        gameplay.gameOverCover = Add("GameOverCover", null, false);
        gameplay.GameButtons = new[] { Add("GameButton0"), Add("GameButton1"), Add("GameButton2") };
        gameplay.TimeText = Add<Text>("TimeText");
        gameplay.LevelTime = 90;
        gameplay.GameCompleteDialog = Add<GameCompleteScript>("GameCompleteDialog", null, false).gameObject;
        GameFailScript fail = Add<GameFailScript>("GameFailDialog", null, false);
        // Shares the Cars transform, so the fail dialog sees the same four buses.
        fail.cars = cars;
        gameplay.GameFailDialog = fail.gameObject;
        gameplay.RewardText = Add<Text>("RewardText");
        // Activating this dialog fires PauseMenuScript.OnEnable, which sets isGamePaused.
        gameplay.pausedialouge = Add<PauseMenuScript>("PauseDialog", null, false).gameObject;
        gameplay.nitrobutton = Add("NitroButton");
        gameplay.resetbutton = Add("ResetButton");
        gameplay.nitrobuttonsound = Add<AudioSource>("NitroSound");
        gameplay.Controls = Add("Controls");

        ObjectiveDialogScript objective = Add<ObjectiveDialogScript>("Objective");
        objective.ObjectiveDialog = Add("ObjectiveDialog");
        // The text is a child of the dialog, so it hides with it, and it begins with a space.
        Add<Text>("ObjectiveText", objective.ObjectiveDialog.transform).text = " Objective";
        Add("timebar");
        // There are five rival cars, each a GasMotor, and only RivalCar1 also follows.
        objective.aicar1 = Add<GasMotor>("RivalCar1");
        objective.aicar1.gameObject.AddComponent<FollowAI>();
        objective.aicar2 = Add<GasMotor>("RivalCar2");
        objective.aicar3 = Add<GasMotor>("RivalCar3");
        objective.aicar4 = Add<GasMotor>("RivalCar4");
        objective.aicar5 = Add<GasMotor>("RivalCar5");

        ParkingPositionScript parking = Add<ParkingPositionScript>("ParkingPosition");
        parking.transform.position = new Vector3(40, 0, 60);
        // (0, 0.7071, 0, 0.7071) is a 90-degree turn about the y axis; the stub stores it as
        // given.
        parking.transform.rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
        Add("ParkingMarker", parking.transform);
        Add("arrow", parking.transform);
        // The passenger sits under Characters under ParkingPosition, tagged "passengers", with its
        // splineMove disabled so it stays put.
        GameObject passenger = Add("Passenger", Add("Characters", parking.transform).transform);
        passenger.tag = "passengers";
        passenger.AddComponent<Collider>();
        passenger.AddComponent<splineMove>().enabled = false;
        passenger.AddComponent<Animator>();
        parking.parkingImage = Add<Image>("ParkingGauge", null, false);
        parking.parkingImage.fillAmount = 0;
        parking.MainCamera = Add("MainCamera");
        parking.ParkingCamera = Add("ParkingCamera", null, false);
        // Four empty slots; nothing fills them here.
        parking.Buses = new GameObject[4];
        parking.OpenGateButton = Add("OpenGateButton", null, false);
        Add<PassengerEndPosition>("PassengerEnd");

        // Everything under FinalPosition is hidden with it. When FinalPosition is activated,
        // FinalPositionScript.Start resets PassengerCount.
        parking.FinalPosition = Add<FinalPositionScript>("FinalPosition", null, false).gameObject;
        Add<PassengerEndPositionFinalPosition>("FinalPassengerEnd", parking.FinalPosition.transform);
        GameObject finalPassenger = Add("FinalPassenger", parking.FinalPosition.transform);
        finalPassenger.tag = "passengers";
        finalPassenger.AddComponent<Collider>();

        FlameAnimation flame = Add<FlameAnimation>("Flame");
        flame.Flame = flame.gameObject.AddComponent<Image>();
        flame.Flame.enabled = false;
        // Plain named sprites, so show prints the name of whichever one the flame image holds.
        flame.flame1 = new Sprite { name = "flame1" };
        flame.flame2 = new Sprite { name = "flame2" };
        flame.flame3 = new Sprite { name = "flame3" };
        flame.flame4 = new Sprite { name = "flame4" };

        LensFlayerHandlerScript lights = Add<LensFlayerHandlerScript>("PoliceLights");
        lights.car1BL = Add<LensFlare>("BlueLight", lights.transform);
        // Both police lights start off, and show prints them as "flare off".
        lights.car1BL.enabled = false;
        lights.car1RL = Add<LensFlare>("RedLight", lights.transform);
        lights.car1RL.enabled = false;

        Add("Levels");
        Add<LevelManagerScript>("LevelManager").LevelText = Add<Text>("LevelText");
    }
}
