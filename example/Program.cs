// The host: does the engine's part for the game's scripts. It builds the objects that the scenes
// would hold (blank placeholders for art), runs the stand-in's frames from typed input and prints
// what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Assets.Pixelation.Scripts;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game builds every scene's objects in code and drives the game from console lines. Main calls
/// Start once and then alternates Play and Status. The sceneLoaded handler OnSceneLoaded switches
/// which scene's objects are active. The Init scene rebuilds the objects that persist across
/// scenes.
/// </summary>
public static class Game
{
    // Each scene's own objects, built the first time it loads.
    public static readonly Dictionary<string, List<GameObject>> Scenes = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Null until the Init scene runs BuildPersistent. Status and OnSceneLoaded test it before
    /// touching the player.
    /// </summary>
    public static GameObject Player;

    // Where the player stands when a scene loads, as its door would put it.
    static readonly Dictionary<string, Vector3> Spawn = new Dictionary<string, Vector3>
    {
        ["MumsPlace"] = new Vector3(200, 0, 200), ["World"] = new Vector3(500, 0, 400), ["SuperMarkets"] = new Vector3(800, 0, 800),
    };

    /// <summary>
    /// Object names that Status looks up with GameObject.Find. Names that Find does not return are
    /// left out of the hud list, so the list shows which of these panels are up.
    /// </summary>
    static readonly string[] HudNames = { "Weapons", "AmmoBackground", "Map", "MapUI", "TalkUI", "MoletteTuto", "ReloadTuto", "HealingTuto", "InteractTuto", "CheckSoup", "CheckMeatballs", "CheckMilk", "Belly" };

    /// <summary>
    /// One status line is printed before any input and one after each input line. The loop ends
    /// when quitRequested is set or when ReadLine returns null at the end of input. quitRequested
    /// is tested first, so no further line is read after a quit.
    /// </summary>
    public static void Main()
    {
        // Start is expected to run once per process. Each call adds OnSceneLoaded to sceneLoaded
        // again.
        Start();
        Console.WriteLine(Status());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        // Stored scenes and the player are dropped before the handler is added and MainMenu is
        // loaded, so the menu is built from a clean table.
        EngineLoop.Reset();
        Scenes.Clear();
        Player = null;
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene("MainMenu");
        // One frame with no buttons and no axes follows the load, as with the scene command.
        Frames(1, new string[0], new Dictionary<string, float>());
    }

    // One line of typed input: "Fire, Vertical=1 *N", "wait S", "scene NAME" or empty.
    public static void Play(string line)
    {
        // An empty line falls through to the button parsing at the end. That parsing finds no
        // parts, so it runs one frame with nothing held.
        line = line.Trim();
        if (line.StartsWith("wait "))
        {
            // Seconds are turned into a whole number of frames by rounding S divided by FrameTime.
            // For example, with a frame time of 0.02, "wait 1.5" gives 75 frames. The parse uses
            // the invariant culture, so the decimal point is always '.'. A malformed number throws
            // FormatException.
            Frames((int)Math.Round(float.Parse(line.Substring(5), CultureInfo.InvariantCulture) / EngineLoop.FrameTime), new string[0], new Dictionary<string, float>());
            return;
        }
        if (line.StartsWith("scene "))
        {
            // Any typed name is passed to LoadScene. Build returns an empty object list for names
            // it does not know.
            SceneManager.LoadScene(line.Substring(6).Trim());
            Frames(1, new string[0], new Dictionary<string, float>());
            return;
        }
        // The count comes after the last '*'. For "Fire, Vertical=1 *10", count is 10 and the rest
        // is "Fire, Vertical=1 ". A count of 0 or less runs no frames.
        int count = 1, star = line.LastIndexOf('*');
        if (star >= 0) { count = int.Parse(line.Substring(star + 1)); line = line.Substring(0, star); }
        var buttons = new List<string>();
        var axes = new Dictionary<string, float>();
        // Empty parts, as from a trailing comma, are dropped. A part without '=' is a held button.
        // "Name=value" sets an axis, and a repeated axis name keeps its last value.
        foreach (var part in line.Split(',').Select(p => p.Trim()).Where(p => p != ""))
        {
            int eq = part.IndexOf('=');
            if (eq < 0) buttons.Add(part);
            else axes[part.Substring(0, eq).Trim()] = float.Parse(part.Substring(eq + 1), CultureInfo.InvariantCulture);
        }
        // The same buttons and axes are held for every one of the count frames.
        Frames(count, buttons, axes);
    }

    static void Frames(int count, IEnumerable<string> buttons, Dictionary<string, float> axes)
    {
        // The loop stops early when a frame requests quit, so the remaining frames are skipped.
        for (int i = 0; i < count && !Application.quitRequested; i++)
        {
            // Input is set before the frame runs, so every script's Update in that frame reads
            // these values.
            Input.SetFrame(buttons, axes);
            EngineLoop.RunFrame();
        }
    }

    public static string Status()
    {
        // Time is shown with two decimals. The scene is the one SceneManager reports as active.
        string s = $"t={Time.time:F2} scene={SceneManager.GetActiveScene().name}";
        // Player details appear only after a new game has built the player. Heading is the yaw
        // rounded to whole degrees. Ammo is the text the two ammo labels show, not a stored count.
        if (Player)
        {
            var weapons = Player.GetComponent<WeaponManager>();
            // Where(g => g) drops names that Find did not return, before their names are read.
            var hud = HudNames.Select(GameObject.Find).Where(g => g).Select(g => g.name);
            var talk = GameObject.Find("TalkText");
            s += $" pos={Player.transform.position} heading={Player.transform.eulerAngles.y:F0} health={Player.GetComponent<PlayerHealth>().GetCurrentHealth()}"
               + $" weapon={(weapons.activeWeapon ? weapons.activeWeapon.name : "none")} ammo={weapons.AmmoCountText.text}/{weapons.CartridgeAmmoText.text}"
               + $" hud=[{string.Join(",", hud)}] talk=\"{(talk ? talk.GetComponent<Text>().text : "")}\"";
        }
        // The enemy part is shown only while an object named EnemyManager can be found. Each enemy
        // is shown as type:state:health.
        var manager = GameObject.Find("EnemyManager");
        if (manager)
            s += " enemies=[" + string.Join(", ", manager.GetComponent<EnemyManager>().AllSpawnedEnemies.Select(e => $"{e.enemyData.myEnemyType}:{e._state}:{e.health}")) + "]";
        // Only crates whose Parent is active in the hierarchy are listed, each as its type and hit
        // count.
        s += " crates=[" + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Crate>().Where(c => c.Parent.activeInHierarchy).Select(c => $"{c.crateType}:{c.CurrentHitCount}")) + "]";
        // This is the number of enemies currently listed as attacking the player.
        if (Player) s += $" tracked={Player.GetComponent<EnemyTracker>().AllEnemiesAttackingMe.Count}";
        return s;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Every other scene's objects are turned off first, so only the loaded scene's objects
        // run.
        foreach (var other in Scenes.Where(p => p.Key != scene.name)) other.Value.ForEach(g => g.SetActive(false));
        // A scene's objects are built on its first load and reused on later loads. Init, which has
        // no case in Build, gets an empty list.
        if (!Scenes.ContainsKey(scene.name)) Scenes[scene.name] = Build(scene.name);
        Scenes[scene.name].ForEach(g => g.SetActive(true));
        // This runs after the World objects are activated, so its PatrolPath objects are among
        // those found. It needs the EnemyManager from BuildPersistent, so World must not load
        // before a new game has started.
        if (scene.name == "World") GameObject.Find("EnemyManager").GetComponent<EnemyManager>().allPatrolPaths = UnityEngine.Object.FindObjectsOfType<PatrolPath>();
        // Only scenes listed in Spawn move the player. Menu, intro and outro loads leave the
        // player where it stands.
        if (Player && Spawn.TryGetValue(scene.name, out var at)) { Player.transform.position = at; Player.transform.rotation = Quaternion.identity; }
        if (scene.name == "Init")
        {
            // A new game: what the last one left outside the menu goes, and its scenes are built anew.
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name.EndsWith("(Clone)"))) UnityEngine.Object.DestroyImmediate(t.gameObject);
            // ToList copies the entries first because Scenes is changed inside the loop. Removing
            // while enumerating the dictionary itself would throw. The Init entry added just above
            // is removed here too.
            foreach (var old in Scenes.Where(p => p.Key != "MainMenu").ToList()) { old.Value.ForEach(UnityEngine.Object.DestroyImmediate); Scenes.Remove(old.Key); }
            // A new player and new managers are made for each new game.
            BuildPersistent();
            // Intro is loaded from inside the handler, so the game moves straight on from Init.
            SceneManager.LoadScene("Intro");
        }
    }

    /// <summary>
    /// Returns the root objects of one scene. Children go with their roots through activation and
    /// destruction.
    /// </summary>
    static List<GameObject> Build(string scene)
    {
        switch (scene)
        {
            case "MainMenu": { var menu = Obj("Menu"); menu.AddComponent<LoadGame>(); return new List<GameObject> { menu }; }
            case "Intro": { var anim = Obj("AnimationStart"); anim.AddComponent<Animator>(); return new List<GameObject> { anim }; }
            case "Outro":
                {
                    var anim = Obj("AnimationEND"); anim.AddComponent<Animator>();
                    var outro = Obj("Outro"); outro.AddComponent<OUTRO>();
                    return new List<GameObject> { anim, outro };
                }
            case "MumsPlace":
                {
                    // Mum stands 4 units north of the MumsPlace spawn (200,0,200), facing the
                    // player on arrival. Her collider is solid rather than a trigger.
                    var mum = Obj("Mum", null, new Vector3(200, 0, 204), "NPC");
                    Box(mum, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
                    var monologue = ScriptableObject.CreateInstance<MonologueTemplate>();
                    monologue.StoryText = "Son, fetch me soup, meatballs and milk. Take your claws on the way out.";
                    mum.AddComponent<DialogueHolder>().Monologue = monologue;
                    mum.AddComponent<LookAt>().lookatPlayer = true;
                    var door = Obj("DoorAtMumInside", null, new Vector3(200, 0, 196));
                    // The door's trigger collider is built disabled. Box returns the collider so
                    // it can be switched off here.
                    Box(door, new Vector3(0, 1, 0), new Vector3(2, 2, 0.5f), true).enabled = false;
                    return new List<GameObject> { mum, door };
                }
            case "World": return BuildWorld();
            case "SuperMarkets":
                {
                    var list = new List<GameObject>();
                    // The three spawners sit 3 units from (800,1,800) on different sides. Each is
                    // named after its Props value, such as SoupSpawner.
                    foreach (var (prop, at) in new[] { (Props.Soup, new Vector3(800, 1, 803)), (Props.Meatballs, new Vector3(803, 1, 800)), (Props.Milk, new Vector3(797, 1, 800)) })
                    {
                        var spawner = Obj(prop + "Spawner", null, at);
                        spawner.AddComponent<IngredientSpawner>().myProp = prop;
                        list.Add(spawner);
                    }
                    return list;
                }
            default: return new List<GameObject>();
        }
    }

    /// <summary>
    /// The world holds one patrol path, enemy spawners, crate points, organ spawners and a reload
    /// zone.
    /// </summary>
    static List<GameObject> BuildWorld()
    {
        var list = new List<GameObject>();
        var path = Obj("PatrolPath1");
        path.AddComponent<PatrolPath>().myID = 1;
        // The path root is at the origin, so these waypoints' local positions are also their world
        // positions. They go with the path as its children.
        foreach (var at in new[] { new Vector3(560, 0, 470), new Vector3(580, 0, 470), new Vector3(580, 0, 490) }) Obj("Waypoint", path.transform, at);
        list.Add(path);

        // The goose's spawner is on the path's first waypoint. Every spawner is given path 1, but
        // only the goose uses Patrol; the others Wait.
        foreach (var (type, at) in new[] { (EnemyType.goose, new Vector3(560, 0, 470)), (EnemyType.Onipham, new Vector3(500, 0, 470)), (EnemyType.minotaur, new Vector3(440, 0, 470)), (EnemyType.worm, new Vector3(470, 0, 480)), (EnemyType.Cerbere, new Vector3(530, 0, 480)) })
        {
            var spawner = Obj(type + "Spawner", null, at).AddComponent<EnemySpawner>();
            spawner.enemyType = type;
            spawner.enemyBehaviorType = type == EnemyType.goose ? EnemyBehaviorType.Patrol : EnemyBehaviorType.Wait;
            spawner.attachedPatrolPathID = 1;
            list.Add(spawner.gameObject);
        }
        foreach (var (type, at) in new[] { (CrateType.Ammo, new Vector3(500, 0, 406)), (CrateType.Health, new Vector3(503, 0, 403)) })
        {
            var point = Obj(type + "CratePoint", null, at).AddComponent<CrateSpawnPoint>();
            point.crateType = type;
            // DebugCube is a child at the point's own position.
            point.DebugCube = Obj("DebugCube", point.transform);
            list.Add(point.gameObject);
        }
        foreach (var (organ, at) in new[] { (Organs.shotgunHand, new Vector3(500, 0, 412)), (Organs.sniperHand, new Vector3(520, 0, 400)) })
        {
            var spawner = Obj(organ + "Spawner", null, at);
            spawner.AddComponent<OrganSpawner>().myOrgan = organ;
            list.Add(spawner);
        }
        // A 4 by 2 by 4 trigger zone with ReloadLevel, west of the World spawn.
        var reload = Obj("ReloadLevel", null, new Vector3(420, 0, 400));
        Box(reload, new Vector3(0, 1, 0), new Vector3(4, 2, 4), true);
        reload.AddComponent<ReloadLevel>();
        list.Add(reload);
        return list;
    }

    // The objects that live across scenes, cleared by MainMenuDelete back in the menu.
    static void BuildPersistent()
    {
        // Hand arguments are damage, range, cooldown, cartridge size, starting ammo and ammo per
        // crate. Claws, for example, deal 25 at range 3 every 0.5 s, with a cartridge of 1 and no
        // starting or crate ammo.
        var hands = new Dictionary<Weapons, WeaponHand>
        {
            [Weapons.Claws] = Hand(Weapons.Claws, 25, 3, 0.5f, 1, 0, 0),
            [Weapons.shotgunhand] = Hand(Weapons.shotgunhand, 10, 20, 0.8f, 2, 10, 4),
            [Weapons.sniperhand] = Hand(Weapons.sniperhand, 40, 60, 1.5f, 1, 5, 2),
            [Weapons.magicHand] = Hand(Weapons.magicHand, 15, 30, 0.4f, 6, 18, 6),
        };
        // The player's Weapon objects hold these same WeaponHand instances. That is why
        // scenario.startWeapon, handed to ActivateHand by InteractCast, matches the Claws weapon.
        Player = BuildPlayer(hands);

        // InteractCast finds this object by this exact name, so renaming it breaks interaction.
        var data = Obj("DontDestroyOnLoadGameData");
        data.AddComponent<SceneTeleport>();
        var anim = data.AddComponent<AnimStart>();
        anim.timeITTakes = 5;
        anim.PlayerObj = Player;
        var scenario = data.AddComponent<BeginningScenario>();
        // The map and claws lie 3 units either side of the MumsPlace spawn.
        scenario.Mapa = Obj("MapOnTable", data.transform, new Vector3(197, 1, 200));
        scenario.Clawsa = Obj("ClawsOnTable", data.transform, new Vector3(203, 1, 200));
        // Only the claws get a solid collider. InteractCast's ray hits it and compares the hit
        // object with Clawsa.
        Box(scenario.Clawsa, new Vector3(0, 0.5f, 0), Vector3.one);
        scenario.startWeapon = hands[Weapons.Claws];

        var enemies = Obj("EnemyManager");
        var factory = enemies.AddComponent<EnemyFactory>();
        var manager = enemies.AddComponent<EnemyManager>();
        manager.enemyFactory = factory;
        // This stays empty until World loads and OnSceneLoaded fills it.
        manager.allPatrolPaths = new PatrolPath[0];
        factory.deathVFX = Vfx("DeathVFX", 1);
        // These are private fields filled by reflection through Set. Each name must match the
        // field exactly, or Set throws.
        Set(factory, "enemyManager", manager);
        Set(factory, "GoosePrefab", EnemyPrefab(EnemyType.goose));
        Set(factory, "CerberePrefab", EnemyPrefab(EnemyType.Cerbere));
        Set(factory, "GoulPrefab", EnemyPrefab(EnemyType.worm));
        Set(factory, "MinotorPrefab", EnemyPrefab(EnemyType.Onipham));

        var crates = Obj("CrateManager");
        var crateFactory = crates.AddComponent<CrateFactory>();
        crates.AddComponent<CrateManager>()._crateFactory = crateFactory;
        Set(crateFactory, "CratePrefab", CratePrefab());

        var organs = Obj("OrganSpawnerManager");
        var organFactory = organs.AddComponent<OrganWorldFactory>();
        organs.AddComponent<OrganSpawnerManager>().organFactory = organFactory;
        // Each organ type maps to its factory field and the weapon it grants. The three boosts map
        // to Weapons.none.
        var organFields = new Dictionary<Organs, (string field, Weapons weapon)>
        {
            [Organs.claws] = ("claws", Weapons.Claws), [Organs.shotgunHand] = ("shotgun", Weapons.shotgunhand), [Organs.sniperHand] = ("sniper", Weapons.sniperhand),
            [Organs.mitrailletteHand] = ("handmagic", Weapons.magicHand), [Organs.damageBoost] = ("damageboost", Weapons.none),
            [Organs.healthBoost] = ("healthboost", Weapons.none), [Organs.speedBoost] = ("speedboost", Weapons.none),
        };
        foreach (var pair in organFields)
        {
            var organ = ScriptableObject.CreateInstance<Organ>();
            organ.name = pair.Key.ToString();
            organ.myOrganType = pair.Key;
            organ.myWeaponType = pair.Value.weapon;
            // The pickup prefab is tagged pickableOrgan and has a trigger box two units tall. Its
            // OrganPickup points back at the same Organ asset.
            organ.WorldPrefab = Prefab(pair.Key + "Pickup", "pickableOrgan");
            Box(organ.WorldPrefab, new Vector3(0, 1, 0), new Vector3(1, 2, 1), true);
            organ.WorldPrefab.AddComponent<OrganPickup>().myOrgan = organ;
            organ.WorldPrefab.AddComponent<rotate>().rot = new Vector3(0, 90, 0);
            // The sprite child turns only around Y through billboard.
            Obj("Sprite", organ.WorldPrefab.transform, new Vector3(0, 1, 0)).AddComponent<billboard>().freeRotation = new Vector3(0, 1, 0);
            Set(organFactory, pair.Value.field, organ);
        }

        var ingredients = Obj("IngredientManager");
        var ingredientFactory = ingredients.AddComponent<IngredientFactory>();
        ingredients.AddComponent<IngredientManager>().ingredientFactory = ingredientFactory;
        foreach (var (field, prop) in new[] { ("IngredientSoup", Props.Soup), ("IngredientMeatballs", Props.Meatballs), ("IngredientMilk", Props.Milk) })
        {
            var prefab = Prefab(prop.ToString());
            // The box collider is solid, so InteractCast's ray stops on it. The Prop sits on the
            // same object the ray hits.
            Box(prefab, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 1, 0.8f));
            var p = prefab.AddComponent<Prop>();
            p.PropName = prop;
            p.myGameObject = prefab;
            Set(ingredientFactory, field, p);
        }

        // All six roots get MainMenuDelete, including the game data object itself.
        foreach (var g in new[] { Player, data, enemies, crates, organs, ingredients }) g.AddComponent<MainMenuDelete>();
        // All that persists lives under the object that SceneTeleport keeps.
        foreach (var g in new[] { Player, enemies, crates, organs, ingredients }) g.transform.parent = data.transform;
    }

    static GameObject BuildPlayer(Dictionary<Weapons, WeaponHand> hands)
    {
        // InteractCast finds the player by the name Player. The tag Player is set as well.
        var player = Obj("Player", null, Spawn["MumsPlace"], "Player");
        Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        player.AddComponent<Animator>();
        var source = player.AddComponent<AudioSource>();
        // HeadBoby takes this 1.6 local height as the rest height and bobs around it.
        var cam = Obj("Main Camera", player.transform, new Vector3(0, 1.6f, 0), "MainCamera");
        var hud = Obj("HUD", player.transform);
        // UI objects go under the HUD unless a parent is given.
        GameObject Ui(string name, Transform parent = null) => Obj(name, parent ?? hud.transform);
        // Each text object gets a 200 by 30 RectTransform before its Text component.
        Text UiText(string name, Transform parent) { var t = Ui(name, parent); t.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 30); return t.AddComponent<Text>(); }

        player.AddComponent<PlayerHealth>().MaxHealth = 100;

        // Each hand gets a Weapon child under a root on the camera, named after its HandType. Map
        // is also handed this root.
        var weaponsRoot = Obj("Weapons", cam.transform);
        var weapons = player.AddComponent<WeaponManager>();
        foreach (var hand in hands.Values)
        {
            var w = Obj(hand.HandType.ToString(), weaponsRoot.transform);
            var weapon = w.AddComponent<Weapon>();
            weapon.myWeapon = hand;
            weapon.weaponAnim = w.AddComponent<Animator>();
            weapon.harpoonAmmo = Obj("Harpoon", w.transform);
            weapons.weaponsGameObjects.Add(w);
        }
        weapons.AmmoBackground = Ui("AmmoBackground");
        // Status prints these two labels as ammo.
        weapons.AmmoCountText = UiText("AmmoCount", weapons.AmmoBackground.transform);
        weapons.CartridgeAmmoText = UiText("CartridgeAmmo", weapons.AmmoBackground.transform);

        var sounds = player.AddComponent<SoundManager>();
        sounds._audioSourcePlayer = source;
        sounds._audioClipPickupObject = Clip("PickupObject");
        sounds._audioClipMapOutIn = Clip("MapOutIn");
        sounds._audioClipAttackGunClaw = Clip("AttackGunClaw");
        sounds._audioClipReload = Clip("Reload");
        sounds._audioClipSwitchGun = Clip("SwitchGun");
        sounds._audioClipDetected = Clip("Detected");
        // SoundManager picks these clips with (int)enemyType. Enum.GetValues returns values in
        // numeric order, so this only lines up while EnemyType's values run 0, 1, 2 and so on with
        // no gaps.
        var types = (EnemyType[])Enum.GetValues(typeof(EnemyType));
        sounds._audioClipsAttackEnemy = types.Select(t => Clip("Attack" + t)).ToArray();
        sounds._audioClipsHitEnemy = types.Select(t => Clip("Hit" + t)).ToArray();
        sounds._audioClipsDeathEnemy = types.Select(t => Clip("Death" + t)).ToArray();

        var map = player.AddComponent<Map>();
        map.MapGameObj = Ui("Map");
        map.MapUI = Ui("MapUI");
        map.weapons = weaponsRoot;
        player.AddComponent<MoletteTutoWeapon>().MapTutoPopup = Ui("MoletteTuto");
        player.AddComponent<TutoRecharge>().tutoRecharge = Ui("ReloadTuto");
        player.AddComponent<tutoHealingh>().tutoHaeling = Ui("HealingTuto");
        player.AddComponent<TutoInteract>().tutoInteract = Ui("InteractTuto");
        var tracker = player.AddComponent<IngredientTracker>();
        tracker.checkSoup = Ui("CheckSoup");
        tracker.checkMeatball = Ui("CheckMeatballs");
        tracker.checkMilk = Ui("CheckMilk");
        // The list starts empty, so Status can count it before any enemy attacks.
        player.AddComponent<EnemyTracker>().AllEnemiesAttackingMe = new List<Enemy>();
        var pickup = player.AddComponent<HealthAmmoPickup>();
        pickup.animatorUI_Gun = Ui("GunUI").AddComponent<Animator>();
        pickup.effectParticleSystem = player.AddComponent<ParticleSystem>();
        var inventory = player.AddComponent<InventoryController>();
        inventory.Belly = Ui("Belly");
        inventory.InventoryOpenAnimator = inventory.Belly.AddComponent<Animator>();
        player.AddComponent<InputManager>();
        player.AddComponent<PlayerController>();
        player.AddComponent<HeadBoby>().cameraTransform = cam.transform;

        var camera = cam.AddComponent<Camera>();
        camera.fieldOfView = 85;
        cam.AddComponent<Animator>();
        cam.AddComponent<ShootingManager>();
        // TalkText sits under TalkBox under TalkUI. Status reads TalkText by name, and
        // AnimatedText on the HUD types into it.
        var talkUI = Ui("TalkUI");
        var box = Ui("TalkBox", talkUI.transform);
        box.AddComponent<RectTransform>();
        box.AddComponent<ContentSizeFitterChildren>();
        var animatedText = hud.AddComponent<AnimatedText>();
        animatedText.textUI = UiText("TalkText", box.transform);
        var dialogue = cam.AddComponent<DialogueManager>();
        dialogue.TalkUI = talkUI;
        // DialogueManager's animatedText field is private, so it is set by reflection.
        Set(dialogue, "animatedText", animatedText);
        cam.AddComponent<InteractCast>();
        cam.AddComponent<Pixelation>().shader = Shader.Find("Pixelation");
        return player;
    }

    static Enemy EnemyPrefab(EnemyType type)
    {
        var data = ScriptableObject.CreateInstance<EnemyData>();
        data.myEnemyType = type;
        // Each enemy type's ragdoll carries DestroyAfterSec set to 5 seconds.
        data.MyDeathRagdoll = Vfx(type + "Ragdoll", 5);
        var root = Prefab(type.ToString(), "enemy");
        Box(root, new Vector3(0, 1, 0), new Vector3(1.5f, 2, 1.5f));
        var enemy = root.AddComponent<Enemy>();
        enemy.enemyData = data;
        enemy.navMeshAgent = root.AddComponent<NavMeshAgent>();
        enemy.navMeshAgent.speed = 4;
        // One AudioSource is shared by the hit, death and attack sounds.
        enemy._audioSourceEnemyHit = enemy._audioSourceEnemyDeath = enemy._audioSourceEnemyAttack = root.AddComponent<AudioSource>();
        enemy.myVisuals = Obj("Visuals", root.transform);
        enemy.myAnimator = enemy.myVisuals.AddComponent<Animator>();
        var hitBox = Obj("HitBox", root.transform);
        // The trigger is centered 3 units ahead and 4 deep, so it spans from 1 to 5 units in front
        // of the enemy.
        Box(hitBox, new Vector3(0, 1, 3), new Vector3(2, 2, 4), true);
        enemy.PlayerAttackHitBox = hitBox.AddComponent<EnemyPlayerDetection>();
        enemy.myAnimator.AddClip("Attack", 0.5f, hitBox);
        enemy.emitorPointParticle = Obj("Emitter", root.transform, new Vector3(0, 1, 0));
        enemy.WalkingVFXPoint = Obj("WalkingPoint", root.transform);
        enemy.VFXSand = Vfx("Sand", 0.5f);
        enemy.VFXSandWorm = Vfx("SandWorm", 0.5f);
        // Types other than Onipham keep these empty arrays instead of null.
        enemy.myAnimatorWing = new Animator[0];
        enemy.HomingMissileStartingPoint = new GameObject[0];
        if (type == EnemyType.Onipham)
        {
            enemy.myAnimatorWing = new[] { Obj("WingL", enemy.myVisuals.transform).AddComponent<Animator>(), Obj("WingR", enemy.myVisuals.transform).AddComponent<Animator>() };
            // The missiles start from points 1 unit left and right, 3 units up. Each missile gets
            // a Rigidbody and shares the enemy's data.
            enemy.HomingMissileStartingPoint = new[] { Obj("MissilePointL", root.transform, new Vector3(-1, 3, 0)), Obj("MissilePointR", root.transform, new Vector3(1, 3, 0)) };
            enemy.HomingMissilePrefab = Prefab("HomingMissile");
            Box(enemy.HomingMissilePrefab, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
            enemy.HomingMissilePrefab.AddComponent<Rigidbody>();
            enemy.HomingMissilePrefab.AddComponent<HomingMissile>().myEnemyData = data;
        }
        if (type == EnemyType.Cerbere)
        {
            var ground = Obj("GroundAttack", root.transform);
            var ring = Obj("GroundRing", ground.transform);
            // The Cerbere's damage ring starts inactive.
            ring.SetActive(false);
            ring.AddComponent<DamagePlayerOnRange>().myEnemyData = data;
            enemy.myAnimatorAttackGround = ground.AddComponent<Animator>();
            enemy.myAnimatorAttackGround.AddClip("CloseAttackActivate", 0.3f, ring);
        }
        return enemy;
    }

    static GameObject CratePrefab()
    {
        var root = Prefab("Crate");
        Box(root, new Vector3(0, 1, 0), new Vector3(1.5f, 2, 1.5f));
        var crate = root.AddComponent<Crate>();
        // Both box variants, the pickups and the falling parts are under Parent, and Status lists
        // a crate only while Parent is active.
        crate.Parent = Obj("Parent", root.transform);
        crate.CrateBox = Obj("CrateBox", crate.Parent.transform);
        crate.CrateBoxDestroyed = Obj("CrateBoxDestroyed", crate.Parent.transform);
        // Three falling parts, Part0 to Part2, each with its own Rigidbody.
        crate.AllFallingParts = Enumerable.Range(0, 3).Select(i => Obj("Part" + i, crate.CrateBoxDestroyed.transform)).ToArray();
        foreach (var part in crate.AllFallingParts) part.AddComponent<Rigidbody>();
        // The health and ammo boxes are tagged health and Ammo, and each has a 2 by 2 by 2
        // trigger.
        crate.HealthBox = Obj("HealthBox", crate.Parent.transform, Vector3.zero, "health");
        crate.AmmoBox = Obj("AmmoBox", crate.Parent.transform, Vector3.zero, "Ammo");
        Box(crate.HealthBox, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
        Box(crate.AmmoBox, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
        crate.myAnimatorCrate = root.AddComponent<Animator>();
        crate._audioSource = root.AddComponent<AudioSource>();
        crate._audioClip = Clip("CrateHit");
        crate._audioClipDead = Clip("CrateBreak");
        return root;
    }

    static WeaponHand Hand(Weapons type, int damage, float range, float cooldown, int cartridge, int start, int inCrate)
    {
        var hand = ScriptableObject.CreateInstance<WeaponHand>();
        hand.name = type.ToString();
        hand.HandType = type;
        hand.Damage = damage;
        hand.Range = range;
        hand.cooldowntime = cooldown;
        hand.MaxAmmoPerCartridge = cartridge;
        hand.AmmoStartWith = start;
        hand.AmmoInCrate = inCrate;
        // The hit effect gets DestroyAfterSec set to 0.5 seconds and the floor decal 5 seconds.
        hand.VFXOnHit = Vfx(type + "HitVFX", 0.5f);
        hand.FloorDecal = Vfx(type + "Decal", 5);
        hand.Bullet = Prefab(type + "Bullet");
        Box(hand.Bullet, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), true);
        // The Rigidbody is added first and then put into Bullet's private m_Rigidbody field.
        Set(hand.Bullet.AddComponent<Bullet>(), "m_Rigidbody", hand.Bullet.AddComponent<Rigidbody>());
        // Every bullet gets DestroyAfterSec set to 3 seconds.
        hand.Bullet.AddComponent<DestroyAfterSec>().SetTime(3);
        return hand;
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so position is relative to the parent. Without a
        // parent it is the world position.
        g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var g = Obj(name, null, Vector3.zero, tag);
        // An unparented object at the origin, marked with isPrefab.
        g.isPrefab = true;
        return g;
    }

    static GameObject Vfx(string name, float seconds)
    {
        var g = Prefab(name);
        // A prefab carrying DestroyAfterSec with the given number of seconds.
        g.AddComponent<DestroyAfterSec>().SetTime(seconds);
        return g;
    }

    static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        // Returns the collider so callers can change it further.
        var box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A clip that carries only its name.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    // What the inspector sets on a serialized private field.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
