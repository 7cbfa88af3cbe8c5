/*
 * Builds in code what the game's scenes and Resources would hold, and registers the builders with
 * Host for loading by name. The names tie everything together. Character names are the prefab
 * names CarPreloader loads and the toggle names Program finds. Area names are what the preloader
 * loads for the next area, and piece paths are the files each area lists. Positions along z lay
 * out the course the example drives. Contacts reads these positions, giving a collider 2 either
 * side of its z, or the span up to its child "End".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the game's scenes and assets hold, built in code as Unity would load them: the
/// data_exchange object, the "MainMenu" and "Sample_LevelTest" scenes, and the prefabs and level
/// areas in Resources. Art is blank placeholders.
/// </summary>
public static class Scenes {
    public const string Menu = "MainMenu";
    public const string Game = "Sample_LevelTest";
    /// <summary>
    /// The order matters. Index i sets each character's car level and car stats below, so Lady is 0
    /// and Skullman is 3.
    /// </summary>
    public static readonly string[] Characters = { "Lady", "Racer", "Giant", "Skullman" };

    /// <summary>Registers the assets and the scene builders.</summary>
    public static void Register() {
        Host.Assets(BuildAssets);
        Host.Scene(Menu, BuildMenu);
        Host.Scene(Game, BuildGame);
    }

    /// <summary>The shared data object, made once before the menu and kept across scenes.</summary>
    public static data_exchange DataExchange() {
        // The object is named "data_exchange", where the game's scripts expect the shared data.
        // LeaderboardGoogle sits on the same object, so it survives scene loads along with it.
        GameObject go = new GameObject("data_exchange");
        data_exchange data = go.AddComponent<data_exchange>();
        data.characters_list = new character_equipment[Characters.Length];
        for (int i = 0; i < Characters.Length; ++i) {
            // Car levels alternate 1 + i % 2: Lady 1, Racer 2, Giant 1, Skullman 2.
            data.characters_list[i] = new character_equipment { Name = Characters[i], Car_level = 1 + i % 2 };
        }
        // There is one entry per car level used here, levels 1 and 2, with entry 0 for level 1.
        data.levelDeltaTimes = new float[] { 2, 4 };
        data.MusicVolume = 0.6f;
        data.SoundVolume = 0.8f;
        go.AddComponent<LeaderboardGoogle>();
        return data;
    }

    static GameObject Make(string name, float z = 0, Transform parent = null) {
        GameObject go = new GameObject(name);
        // The parent is set before the local position, so z is measured from the parent. With no
        // parent, z is the world z.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    static T Label<T>(string name, Transform parent) where T : Component {
        return Make(name, 0, parent).AddComponent<T>();
    }

    static void BuildMenu() {
        Make("MainMenu").AddComponent<MainMenu>();
        GameObject buttons = Make("Characters");
        List<GameObject> toggles = new List<GameObject>();
        foreach (string character in Characters) {
            // Each toggle is named after its character, so GameObject.Find("Lady") or
            // Find("Racer") reaches it. The buttons array keeps the Characters order.
            GameObject toggle = Make(character, 0, buttons.transform);
            toggle.AddComponent<UIToggle>();
            toggles.Add(toggle);
        }
        buttons.AddComponent<setCharactersButtons>().buttons = toggles.ToArray();
        Make("Coins").AddComponent<coinsDisplay>().coinsLabel = Label<UILabel>("CoinsLabel", buttons.transform);
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<musicVolume>();
        Make("LeaderboardButton").AddComponent<leaderbordMenuButton>();
    }

    static void BuildGame() {
        Make("TimeManager").AddComponent<TimeManager>();

        GameObject result = Make("ResultScreen");
        ResultScreen screen = result.AddComponent<ResultScreen>();
        screen.UI = result.AddComponent<UIWidget>();
        // Starts hidden. Program waits for this alpha to reach 1 to know the result screen is up.
        screen.UI.alpha = 0;
        screen.TimePlayedLabel = Label<UILabel>("Time", result.transform);
        screen.CoinsCollectedLabel = Label<UILabel>("Coins", result.transform);
        screen.BonusLabel = Label<UILabel>("Bonus", result.transform);
        screen.ScoresLabel = Label<UILabel>("Score", result.transform);
        // Named "Restart" so that Program can send it OnClick by name.
        Make("Restart", 0, result.transform).AddComponent<RestartLevelOnClick>();
        Make("GameCoordinator").AddComponent<GameCoordinator>().ResultScreenUI = screen;
        Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();

        GameObject hudObject = Make("HUD");
        HUD hud = hudObject.AddComponent<HUD>();
        hud.timeLeftLbl = Label<UILabel>("TimeLeft", hudObject.transform);
        hud.coinsCountLbl = Label<UILabel>("CoinsCount", hudObject.transform);

        GameObject boostButton = Make("Boost");
        Boost boost = boostButton.AddComponent<Boost>();
        boost.progBar = Label<UIProgressBar>("NitroBar", boostButton.transform);
        boost.labelCount = Label<UILabel>("NitroCount", boostButton.transform);
        boost.tweenScale = boostButton.AddComponent<TweenScale>();
        // Starts disabled. Program reads enabled as "Boost button pulsing" after the nitro pickup.
        boost.tweenScale.enabled = false;

        GameObject weaponButton = Make("WeaponButton");
        WeaponButton weapon = weaponButton.AddComponent<WeaponButton>();
        weapon.weaponVisualButton = Label<UIButton>("Visual", weaponButton.transform);
        weapon.weaponCountButton = Label<UIButton>("Count", weaponButton.transform);
        weapon.weaponButtonScale = weaponButton.AddComponent<UIButtonScale>();
        weapon.weaponButtonTweenScale = weaponButton.AddComponent<TweenScale>();
        weapon.weaponCount = Label<UILabel>("CountLabel", weaponButton.transform);
        // Loads the prefab that BuildAssets registered as "MissileProjectile". This works only if
        // the assets were registered before this scene was built.
        Make("WeaponController").AddComponent<WeaponController>().missilePrefab = Resources.Load("MissileProjectile") as GameObject;

        // The preloader builds its first piece at this pose. With pieces 40 long, the first one
        // spans z -20 to 20 around the car's start at 0.
        GameObject level = Make("Level", -20);
        LevelPiecePreloader preloader = level.AddComponent<LevelPiecePreloader>();
        preloader.Pool = level.AddComponent<LevelPiecePool>();
        preloader.StartArea = Resources.Load("AreaA", typeof(LevelArea)) as LevelArea;
        GameObject loading = Make("Loading");
        LoadingMapProgress progress = loading.AddComponent<LoadingMapProgress>();
        // Placed at z 0, which is where the player's car is spawned.
        progress.carPreloader = Make("CarPreloader").AddComponent<CarPreloader>();
        progress.levelpiecePreloader = preloader;
        progress.ProgressBar = Label<UIProgressBar>("LoadingBar", loading.transform);

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Skybox>();
        cam.AddComponent<CarCamera>();

        // The start checkpoint at z 0 spans -2 to 2 in Contacts. The car starts inside it, so it
        // is entered on the first step.
        Checkpoint("StartCheckpoint", 0, 20);
        Checkpoint("Checkpoint", 300, 15);
        Spawner(CollectableSpawner.CollectableType.Coin, 30);
        Spawner(CollectableSpawner.CollectableType.Coin, 35);
        Spawner(CollectableSpawner.CollectableType.Missile, 50);
        Spawner(CollectableSpawner.CollectableType.Missile, 55);
        Spawner(CollectableSpawner.CollectableType.Turbo, 70);
        Solid("TurboPad", "turbo", 90);
        // Moved to x 5 after creation. Contacts turns the sign of wall x minus car x into the
        // collision normal, giving (-1, 0, 0) while the car is left of the wall.
        Solid("Wall", "walls", 120).transform.position = new Vector3(5, 0, 120);
        // The "DynamicObject" tag makes Contacts send both collision and trigger messages. The
        // trigger starts the barrel's "hit" animation.
        GameObject dynamicObject = Solid("Barrel", "DynamicObject", 150);
        dynamicObject.AddComponent<Animator>();
        dynamicObject.AddComponent<PlayAnimOnTrigger>().ImpactPower = 0.6f;
        // End sits at -10 + 100000 = 99990, so Contacts treats the ground as reached over that
        // whole span.
        Make("End", 100000, Solid("Ground", "Ground", -10).transform);
    }

    static void Checkpoint(string name, float z, float timeToAdd) {
        CheckpointBridge bridge = Make(name, z).AddComponent<CheckpointBridge>();
        bridge.gameObject.AddComponent<Collider>();
        // Matches the "Player" tag that every car prefab gets.
        bridge.InterestedTags = new[] { "Player" };
        bridge.checkpointInfo = new CheckpointInfo_AddTime { TimeToAdd = timeToAdd };
    }

    static void Spawner(CollectableSpawner.CollectableType type, float z) {
        Make(type + "Spawner", z).AddComponent<CollectableSpawner>().Type = type;
    }

    static GameObject Solid(string name, string tag, float z) {
        GameObject go = Make(name, z);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    static void BuildAssets() {
        GameObject fx = new GameObject("CollisionFx");
        fx.AddComponent<ParticleSystem>();
        AudioClip engine = new AudioClip { name = "engine" }, crash = new AudioClip { name = "crash" };
        for (int i = 0; i < Characters.Length; ++i) {
            GameObject car = new GameObject(Characters[i]);
            car.tag = "Player";
            // Car.FixedUpdate multiplies its force by mass, so the mass does not change how fast
            // the car speeds up.
            car.AddComponent<Rigidbody>().mass = 1000;
            Car driver = car.AddComponent<Car>();
            // Stats grow with the index: top speed 28, 30, 32 and 34, and resistance 0.3, 0.5, 0.7
            // and 0.9. Only Giant, index 2, starts with 2 shields.
            driver.topSpeed = 28 + 2 * i;
            driver.resistance = 0.3f + 0.2f * i;
            driver.Shield.shieldCount = i == 2 ? 2 : 0;
            CarCollisions collisions = car.AddComponent<CarCollisions>();
            collisions.collision_fx = fx;
            collisions.maxAngle = 1;
            GameObject model = Make("Model", 0, car.transform);
            car.AddComponent<animationsController>().animator = model.AddComponent<Animator>();
            carAudioController audio = car.AddComponent<carAudioController>();
            audio.engineClip = engine;
            audio.crashClip = crash;
            // The root has no collider, so Body is the first collider Contacts.Deliver finds on
            // the car. Contacts also skips any collider whose root is the car.
            Make("Body", 0, car.transform).AddComponent<Collider>();
            // Registered under the character's name, which is how CarPreloader loads it.
            Host.Resource(Characters[i], car);
        }

        Pickup<CollectableCoin>("Coin");
        Pickup<CollectableMissile>("Missile");
        Pickup<CollectableTurbo>("Turbo");
        GameObject missile = new GameObject("MissileProjectile");
        missile.AddComponent<Rigidbody>();
        missile.AddComponent<Collider>();
        Host.Resource(missile.name, missile);

        LevelArea areaA = Area("AreaA", "AreaB");
        LevelArea areaB = Area("AreaB", "AreaA");
        Host.Resource(areaA.name, areaA);
        // The two areas name each other as next, so the road alternates AreaA, AreaB, AreaA and so
        // on. Each is registered under its own name, which the preloader loads.
        Host.Resource(areaB.name, areaB);
    }

    static void Pickup<T>(string name) where T : CollectableCollider {
        GameObject pickup = new GameObject(name);
        pickup.AddComponent<Collider>();
        T collectable = pickup.AddComponent<T>();
        collectable.particlesBeforeCollect = new[] { Make("Glow", 0, pickup.transform).AddComponent<ParticleSystem>() };
        collectable.particlesOnCollect = new[] { Make("Burst", 0, pickup.transform).AddComponent<ParticleSystem>() };
        collectable.SoundToPlay = new AudioClip { name = name + "Sound" };
        pickup.AddComponent<CollectableSineMotion>();
        pickup.AddComponent<CollectableSpinMotion>();
        Host.Resource(name, pickup);
    }

    /// <summary>A straight piece 40 long with joints at its far end, registered as path.</summary>
    static string Piece(string path, bool connector, params string[] joints) {
        // The piece object takes the last path segment as its name, for example
        // "Pieces/AreaA/Fork" becomes "Fork".
        GameObject geom = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        geom.AddComponent<Collider>();
        geom.AddComponent<LevelPieceInstance>().IsConnector = connector;
        Make("Mesh", 20, geom.transform).AddComponent<Renderer>();
        LevelPieceDef def = new LevelPieceDef { geomPrefab = geom, connections = new LevelPieceConnection[joints.Length] };
        for (int i = 0; i < joints.Length; ++i) {
            // Joints sit across the far end at x = 2i - n + 1. A single End sits at x 0, while
            // Left and Right sit at x -1 and +1. Weights grow with the index, so Right gets 2 and
            // Left gets 1.
            Make(joints[i], 40, geom.transform).transform.localPosition = new Vector3(i * 2 - joints.Length + 1, 0, 40);
            def.connections[i] = new LevelPieceConnection { jointName = joints[i], weight = i + 1 };
        }
        GameObject holder = new GameObject(path);
        // The holder keeps the full path as its name and carries the definition, so loading the
        // path yields the piece definition.
        holder.AddComponent<NextLevelPiece>().PieceDef = def;
        Host.Resource(path, holder);
        return path;
    }

    static LevelArea Area(string name, string next) {
        LevelArea area = ScriptableObject.CreateInstance<LevelArea>();
        area.name = name;
        string[] intro = { Piece("Pieces/" + name + "/Intro", false, "End") };
        string[] pieces = { Piece("Pieces/" + name + "/Straight", false, "End"), Piece("Pieces/" + name + "/Fork", false, "Left", "Right") };
        area.SetIntroPieceFiles(ref intro);
        area.SetLevelPieceFiles(ref pieces);
        area.MinLevelPieceToSpawn = 1;
        // With these bounds the preloader's Random.Range(1, 4) builds 1 to 3 pieces between the
        // intro and the connector.
        area.MaxLevelPieceToSpawn = 3;
        area.SkyboxMaterial = new Material { name = name + "Sky" };
        area.AreaLight = new GameObject(name + "Light");
        area.lightmaps.Add(new Texture2D { name = name + "-1" });
        // These are added as -1 then -0. MathUtility.Compare would order AreaA-0 before AreaA-1.
        area.lightmaps.Add(new Texture2D { name = name + "-0" });
        LevelAreaConnectors connector = new LevelAreaConnectors { NextLevelAreaName = next, ConnectorLevelPiecesAssetPath = "Pieces/" + name + "To" + next };
        // This is the only piece built with IsConnector set. It has a single End joint and lives
        // under a path such as "Pieces/AreaAToAreaB".
        string[] connectorPieces = { Piece(connector.ConnectorLevelPiecesAssetPath, true, "End") };
        connector.SetConnectorPieceFiles(ref connectorPieces);
        connector.Lightmaps.Add(new Texture2D { name = name + "To" + next });
        area.NextAreaConnectors = new[] { connector };
        return area;
    }
}
