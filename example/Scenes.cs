/*
 * Builds the menu scene and the game scene in code and hands them to the host by index. Each build
 * runs while the host is loading, so fields set right after AddComponent are already in place when
 * Awake and OnEnable run once the whole scene exists. Objects made with Prefab stay out of the
 * live scene and only serve as sources for Instantiate.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The program's two scenes, the menu (0) and the game (1), built as their scene files would build
/// them. Prefabs and clips are blank placeholders.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Any index but 0 builds the game. CreateDirectory also accepts an existing folder, so a
    /// PlayerPrefs.json left from an earlier run is read again.
    /// </summary>
    public static void Open(string dataPath) {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateDirectory(dataPath).FullName;
        Host.buildScene = n => {
            if (n == 0) {
                Menu();
            } else {
                Game();
            }
        };
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// A null parent leaves a root object, whose local position is its world position; with a
    /// parent the position is an offset from it.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static AudioClip Clip(string name) {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The asset flag keeps the object out of activeInHierarchy, so it gets no Awake or Update;
    /// copies made by Instantiate do not carry the flag.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") {
        GameObject g = Make(name, tag);
        g.asset = true;
        return g;
    }

    static void Menu() {
        GameObject maker = Make("PlayerMaker");
        maker.AddComponent<AudioSource>();
        Make("Loading", parent: maker).AddComponent<Animator>();
        maker.AddComponent<PlayerMaker>().realCars = new[] { Car("Car0"), Car("Car1") };
        ProgressManager progress = maker.AddComponent<ProgressManager>();
        Make("Bank").AddComponent<Bank>();

        GameObject ui = Make("UI", "UI");
        ui.AddComponent<AudioSource>();
        MenuUIManager menuUI = ui.AddComponent<MenuUIManager>();
        menuUI.click = Clip("click");
        menuUI.wobble = Clip("wobble");
        GameObject shop = Make("Shop");
        shop.AddComponent<ShopAnimator>().menuMan = Make("MenuManager").AddComponent<MenuManager>();
        progress.cars = new[] { Make("ShopCar0", parent: shop).AddComponent<CarMenuId>(), Make("ShopCar1", parent: shop).AddComponent<CarMenuId>() };

        // With the camera at z -10 and rays starting at the screen point, a tap at (210, 290)
        // meets the radio's 100-unit box at (200, 300) 10 units ahead; the MainCamera tag is how
        // Camera.main finds this camera.
        GameObject cam = Make("Main Camera", "MainCamera", z: -10);
        cam.AddComponent<Camera>();
        GameObject radio = Make("Radio", x: 200, y: 300);
        radio.AddComponent<Collider>().size = new Vector3(100, 100, 1);
        GameObject lamp = Make("Lamp", "Shadow", x: 600, y: 300);
        lamp.AddComponent<Collider>().size = new Vector3(100, 100, 1);
        GameObject set = Make("Settings");
        set.AddComponent<Animator>();
        Settings settings = set.AddComponent<Settings>();
        settings.suns = new[] { Make("Sun", parent: Make("SunPivot")).transform, Make("Sun", parent: Make("SunPivot")).transform };
        settings.light = Make("Light").AddComponent<Light>();
        settings.light.shadows = LightShadows.Hard;
        settings.listener = cam.AddComponent<AudioListener>();
        settings.radioPlayer = radio.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The car is a prefab, so Instantiate points the copy's CarBody.controller at the copy's own
    /// CarController.
    /// </summary>
    static GameObject Car(string name) {
        GameObject car = Prefab(name, "Player");
        car.AddComponent<CarBody>().controller = car.AddComponent<CarController>();
        Make("Body", "CarBody", car).AddComponent<Collider>();
        GameObject near = Make("NearMiss", parent: car);
        near.AddComponent<Animator>();
        near.AddComponent<Collider>();
        near.AddComponent<NearMiss>();
        return car;
    }

    /// <summary>
    /// Instantiate remaps the npcs array to the copy's own inactive NPC children.
    /// </summary>
    static GameObject Land(string name) {
        GameObject land = Prefab(name);
        GameObject[] npcs = new GameObject[3];
        for (int i = 0; i < npcs.Length; i++) {
            npcs[i] = Make("NPC" + i, parent: land);
            npcs[i].SetActive(false);
        }
        land.AddComponent<NPCSpawner>().npcs = npcs;
        return land;
    }

    /// <summary>
    /// GameManager's Awake asks PlayerMaker.pMaker for the player car, so this scene needs the
    /// menu's PlayerMaker, which outlives the menu.
    /// </summary>
    static void Game() {
        GameObject gm = Make("GameManager");
        gm.AddComponent<GameManager>().newBest = Make("NewBest", parent: gm);
        // Set inactive during the build, NewBest stays out of activeInHierarchy, so Host.Frame
        // skips it until something activates it.
        gm.GetComponent<GameManager>().newBest.SetActive(false);

        GameObject fx = Make("FxManager");
        fx.AddComponent<AudioSource>();
        FxManager fxMan = fx.AddComponent<FxManager>();
        fxMan.horn = Clip("horn");
        fxMan.whip = Clip("whip");
        fxMan.shutter = Clip("shutter");
        fxMan.dustPs = Make("Dust", parent: fx).AddComponent<ParticleSystem>();
        fxMan.bombFx = Make("Bomb", parent: fx).AddComponent<ParticleSystem>();

        MyPoolOld pool = Make("Pool").AddComponent<MyPoolOld>();
        pool.Land_100 = Land("Land_100");
        pool.Land_50 = Land("Land_50");
        pool.LAND_50_Double = Land("Land_50_Double");
        pool.LAND_50_TRAIN = Land("Land_50_Train");
        pool.LAND_50_BrokenTrain = Land("Land_50_BrokenTrain");
        pool.LAND_50_Broken = Land("Land_50_Broken");
        pool.chicken = Prefab("Chicken");
        pool.brokenCar = Prefab("BrokenCar");
        pool.canGrow = true;
        // Traffic cars are live scene objects, not prefabs, and are listed in the pool already
        // inactive.
        pool.cars = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            GameObject traffic = Make("TrafficCar" + i, "TrafficCar", z: 60);
            traffic.AddComponent<Collider>();
            traffic.AddComponent<TrafficCar>();
            traffic.SetActive(false);
            pool.cars.Add(traffic);
        }

        GameObject cone = Make("Cone", z: 30);
        cone.AddComponent<AudioSource>();
        cone.AddComponent<Rigidbody>();
        cone.AddComponent<Collider>();
        cone.AddComponent<PhysicsObject>().hit = Clip("thud");
        pool.physicsObjects.Add(cone);
        Make("Coin", z: 20).AddComponent<Pickup>().IsCoin = true;
        Make("Star", z: 40).AddComponent<Pickup>();
        Make("Rocket", y: 10, z: 200).AddComponent<Rocket>();

        GameObject preview = Make("Preview");
        preview.AddComponent<RawImage>();
        Make("Hint", parent: preview);
        Make("Share").AddComponent<ShareImage>().image = preview.GetComponent<RawImage>();
    }
}
