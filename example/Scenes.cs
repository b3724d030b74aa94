// The host's stand-in for the game's scene files: each scene is built in code with only the
// objects that the scripts look up or bind, named as the code names them. Art is left out.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when SceneManager loads it: AddToBuild registers one builder per
/// scene, and each builder creates the objects and sets the scripts' fields directly. While a
/// builder runs, AwakeAll returns at once, so Awake comes only after the whole scene exists, from
/// Load, and only for objects active at that point.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scripts that load by number get these indices, so LoadScene(3) builds CarSelection; an index
    /// with no scene here, such as 1, makes NameOf throw ArgumentException.
    /// </summary>
    public static void AddToBuild()
    {
        SceneManager.AddToBuild("MainMenu", 0, MainMenu);
        SceneManager.AddToBuild("CarSelection", 3, CarSelection);
        SceneManager.AddToBuild("GamePlay", 4, Gameplay);
    }

    /// <summary>
    /// The parent is set before SetActive, so a child made inactive stays off under an active
    /// parent; a null parent leaves a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform);
        }
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Of the menu panels only mainMenu starts active. Load wakes only active objects, so
    /// LevelSelection, on the hidden levelSelection panel, gets no Awake at load.
    /// </summary>
    static void MainMenu()
    {
        GameObject root = Obj("MainMenuUI", null);
        MainMenuUI ui = root.AddComponent<MainMenuUI>();
        ui.mainMenu = Obj("mainMenu", root);
        ui.levelSelection = Obj("levelSelection", root, false);
        ui.exitDial = Obj("exitDial", root, false);
        ui.rateUsDial = Obj("rateUsDial", root, false);
        ui.HelpScreen = Obj("HelpScreen", root, false);
        ui.controllSelection = Obj("controllSelection", root, false);
        ui.modeSelection = Obj("modeSelection", root, false);
        ui.Loading = Obj("Loading", root, false);
        LevelSelection levels = ui.levelSelection.AddComponent<LevelSelection>();
        // The sprite's name is what Show prints for a lock image that uses it.
        levels.lockSprite = new Sprite { name = "Lock" };
        // Level1 to Level6 go into selectionButtons in order, index 0 being Level1, each with a
        // hidden Lock image child.
        for (int i = 1; i <= 6; i++)
        {
            GameObject button = Obj("Level" + i, ui.levelSelection);
            levels.selectionButtons.Add(button.AddComponent<Button>());
            Obj("Lock", button).AddComponent<Image>().enabled = false;
        }
    }

    static void CarSelection()
    {
        GameObject root = Obj("PlayerSelection", null);
        root.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        PlayerSelection s = root.AddComponent<PlayerSelection>();
        s.speedSlider = Obj("speedSlider", root).AddComponent<Slider>();
        s.handlingSlider = Obj("handlingSlider", root).AddComponent<Slider>();
        s.accelerationSlider = Obj("accelerationSlider", root).AddComponent<Slider>();
        s.brakingSlider = Obj("brakingSlider", root).AddComponent<Slider>();
        s.player1 = Obj("player1", root);
        s.player2 = Obj("player2", root);
        s.player3 = Obj("player3", root);
        s.NextPlayButton = Obj("NextPlayButton", root);
        s.NextPlayButton.AddComponent<Button>();
        s.UnLockButton = Obj("UnLockButton", root);
        s.UnLockButton.AddComponent<Button>();
        s.coinsText = Label("coinsText", root);
        s.LockUnlockText = Label("LockUnlockText", root);
        s.Lock2 = Obj("Lock2", root);
        s.Lock3 = Obj("Lock3", root);
        s.pleaseWait = Obj("pleaseWait", root);
        // Image fill defaults to 1, so it is set to 0 for the fill to start empty; fillAmount
        // clamps any value into 0..1.
        s.Fill = Obj("Fill", s.pleaseWait).AddComponent<Image>();
        s.Fill.fillAmount = 0;
    }

    /// <summary>A trigger point with its minimap marker.</summary>
    static GameObject Point(string name, string tag, GameObject level, float x, float z)
    {
        // Tagged and placed at (x, 0, z); the trigger collider lets Host's enter command send
        // OnTriggerEnter instead of reporting a bump.
        GameObject g = Obj(name, level);
        g.tag = tag;
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<Collider>().isTrigger = true;
        g.AddComponent<bl_MiniMapItem>();
        return g;
    }

    /// <summary>A crowd person.</summary>
    static GameObject Person(string name, GameObject parent, bool active, float x, float z)
    {
        GameObject g = Obj(name, parent, active);
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<PapulationControll>();
        g.AddComponent<CapsuleCollider>();
        g.AddComponent<Animation>();
        return g;
    }

    static void Gameplay()
    {
        GameObject map = Obj("MiniMap", null);
        map.AddComponent<bl_MiniMap>();
        Obj("RCCMainCamera", null).AddComponent<RCCCarCamera>();
        GameObject fader = Obj("Fader", null);
        // The overlay starts as clear black: Fade keeps the colour and moves only alpha, so FadeIn
        // darkens to opaque black.
        fader.AddComponent<Fader>().overlay = fader.AddComponent<Image>();
        fader.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        GameObject root = Obj("GameLogic", null);
        GameLogic logic = root.AddComponent<GameLogic>();
        logic.map = map;
        // The four dialogs and GeneralPanel start hidden, while helpScreen, Loading, timePanel and
        // BgSound start shown.
        logic.pausedDial = Obj("pausedDial", root, false);
        logic.GameOverDial = Obj("GameOverDial", root, false);
        logic.LevelCompleteDial = Obj("LevelCompleteDial", root, false);
        logic.FinalDial = Obj("FinalDial", root, false);
        logic.helpScreen = Obj("helpScreen", root);
        logic.Loading = Obj("Loading", root);
        logic.GeneralPanel = Obj("GeneralPanel", root, false);
        logic.GeneralText = Label("GeneralText", logic.GeneralPanel);
        logic.timePanel = Obj("timePanel", root);
        logic.timerText = Label("timerText", logic.timePanel);
        logic.BgSound = Obj("BgSound", root);
        logic.achievmentsText = Label("achievmentsText", root);
        logic.fuelSlider = Obj("fuelSlider", root).AddComponent<Slider>();

        GameObject crowd = Obj("People", null);
        // Three crowd people, Person1 to Person3 at x = 0, 10 and 20 with z = 5, all inactive;
        // every car's PlayerTask shares this one array.
        GameObject[] people = new GameObject[3];
        for (int i = 0; i < people.Length; i++)
        {
            people[i] = Person("Person" + (i + 1), crowd, false, 10 * i, 5);
        }

        GameObject cars = Obj("PlayerActivation", null);
        PlayerActivation activation = cars.AddComponent<PlayerActivation>();
        GameObject[] car = new GameObject[3];
        // All three cars are active and tagged Player, so Host's enter command takes the first
        // active one. Each car's collider is solid and its Rigidbody has every axis frozen, so
        // only trigger points answer enter with OnTriggerEnter.
        for (int i = 0; i < car.Length; i++)
        {
            car[i] = Obj("Player" + (i + 1), cars);
            car[i].tag = "Player";
            car[i].AddComponent<Collider>();
            car[i].AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            car[i].AddComponent<Animator>();
            car[i].AddComponent<RCCCarControllerV2>();
            car[i].AddComponent<PlayerTask>().People = people;
        }
        activation.Player1 = car[0];
        activation.Player2 = car[1];
        activation.Player3 = car[2];

        GameObject stations = Obj("StationActivator", null);
        StationActivator activator = stations.AddComponent<StationActivator>();
        activator.traffic = Obj("traffic", stations);

        GameObject manager = Obj("LevelManager", null);
        LevelManager levels = manager.AddComponent<LevelManager>();
        levels.storyBoard = new GameObject[6];
        levels.playerSpown = new Transform[6];
        levels.player = new Transform[] { car[0].transform, car[1].transform, car[2].transform };
        // Level i uses index i - 1 in storyBoard and playerSpown: level 3 spawns at (300, 0, 0).
        // Levels 1 to 3 each get one Finish point at (100 i, 0, 300).
        for (int i = 1; i <= 6; i++)
        {
            GameObject level = Obj("Level" + i, manager, false);
            levels.Levels.Add(level);
            levels.storyBoard[i - 1] = Obj("storyBoard" + i, manager, false);
            levels.playerSpown[i - 1] = Obj("playerSpown" + i, manager).transform;
            levels.playerSpown[i - 1].position = new Vector3(100 * i, 0, 0);
            if (i <= 3)
            {
                Point("Finish", "Finish", level, 100 * i, 300);
            }
        }
        // Levels[3] is Level4: two pickup and drop-off pairs, at x = 400 and 450, each with an
        // active person 10 units past its start point, all hidden while the level object is off.
        GameObject level4 = levels.Levels[3];
        activator.startOne = Point("StartPointOne", "Start", level4, 400, 100);
        activator.startTwo = Point("StartPointTwo", "Start", level4, 450, 100);
        activator.endOne = Point("FinishPointOne", "Finish", level4, 400, 300);
        activator.endTwo = Point("FinishPointTwo", "Finish", level4, 450, 300);
        activator.manA = Person("manA", level4, true, 400, 110);
        activator.manB = Person("manB", level4, true, 450, 110);
        // Level5 gets six stations at x = 500 and Level6 eight at x = 600.
        activator.stationObjectives = Stations(levels.Levels[4], 6, 500);
        activator.stationObjectivesLast = Stations(levels.Levels[5], 8, 600);
    }

    /// <summary>Stations in turn a pickup ("Start") and a drop-off ("Finish").</summary>
    static GameObject[] Stations(GameObject level, int count, float x)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 1; i <= count; i++)
        {
            // Odd numbers are pickups and even ones drop-offs, 100 units apart along z: for x =
            // 500, Station1 is a Start at (500, 0, 100) and Station2 a Finish at (500, 0, 200).
            list.Add(Point("Station" + i, i % 2 == 1 ? "Start" : "Finish", level, x, 100 * i));
        }
        return list.ToArray();
    }
}
