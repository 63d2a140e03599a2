/*
 * Registers three scene builders with the host and loads one of them by name. Each builder creates
 * objects through small helpers that place them and add colliders, tags and scripts, then links
 * the scripts by setting their public fields. Make is the base that Solid, Zone, Door, Lock, Item
 * and Jumpscare build on. A builder only creates objects; the host calls each script's Start on a
 * later step, after every link has been set. Sounds gives a script's clip fields something to
 * play.
 */
using System.Linq;
using System.Reflection;
using BriteFen;
using BriteFen.Misc;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Builds the game's scenes in code, as the engine's editor would lay them out. Main: the player
/// starts at the origin facing +z; on the row z = 2 lie the items (Cutter x -8, Red Key -4,
/// FireAxe 4, Gold Key 8) and the keypad keys 1 to 10 (x -2.25 to 2.25, 0.5 apart); on the row
/// z = 6 stand the fence with its cable (-8), the red door with its lock (-4), the keypad door (0)
/// and the exit door with the wood (4) and the golden lock (8). The secret camera watches its
/// cable at x -10; the hiding place and the jumpscares are behind the player; the enemy patrols
/// around z = 30 to 40, where the hall door stands.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Resets the engine, registers the scenes in build order and loads the one named.
    /// </summary>
    public static void Start(string scene)
    {
        // Reset also clears the scene list, so scenes must be registered after it. The order of
        // the AddScene calls sets the build indices (Main 0, EndGame 1, BriteFen 2), which
        // SceneIndex and SceneName use to turn names into indices and back.
        Host.Reset();
        Host.AddScene("Main", MainScene);
        Host.AddScene("EndGame", EndGameScene);
        Host.AddScene("BriteFen", BriteFenScene);
        Host.Load(scene);
    }

    /// <summary>
    /// The parent is set before the position, and position is in world space, so a child lands at
    /// the given world point rather than at an offset from its parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static GameObject Solid(string name, float x, float y, float z, float size, string tag = "Untagged")
    {
        GameObject made = Make(name, x, y, z, null, tag);
        // The cube collider is centred on the object, with edges of length size.
        made.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return made;
    }

    static void Button(string name, UnityAction onClick, Transform parent = null)
    {
        // The button sits at its parent's origin, and its only listener is the action passed in.
        // The host's press command finds the button by name and invokes that listener.
        Make(name, 0, 0, 0, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    // Sounds are blank placeholders named after their field.
    static T Sounds<T>(T script)
    {
        // GetFields with no binding flags returns only public fields, so a private AudioClip field
        // stays unset. Each public clip is named after its field, so lockedSound gets a clip named
        // lockedSound.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(script, new AudioClip(field.Name));
        }
        return script;
    }

    static Interactable Door(string name, float x, float z, float width, float depth, bool locked)
    {
        // PlayerRaycast recognises doors by the Door tag. A collider 2.5 high centred at y 1.25
        // spans from the floor up to 2.5.
        GameObject door = Make(name, x, 1.25f, z, null, "Door");
        door.AddComponent<BoxCollider>().size = new Vector3(width, 2.5f, depth);
        door.AddComponent<Animator>();
        Interactable interactable = door.AddComponent<Interactable>();
        interactable.locked = locked;
        return interactable;
    }

    static KeyLock Lock(string name, float x, string keyName, Interactable door)
    {
        // Every lock sits at z 5.7, 0.3 in front of the doors at z 6 on the player's side, so the
        // camera ray meets the lock first. KEY_BTN reads the KeyLock from that hit and unlocks its
        // keyInteractable.
        KeyLock keyLock = Solid(name, x, 1.6f, 5.7f, 0.3f).AddComponent<KeyLock>();
        keyLock.keyName = keyName;
        keyLock.keyInteractable = door;
        return keyLock;
    }

    static void Item(string name, string itemName, float x)
    {
        GameObject item = Solid(name, x, 1.6f, 2, 0.4f);
        item.AddComponent<Rigidbody>();
        item.AddComponent<AudioSource>();
        Obj obj = item.AddComponent<Obj>();
        // Carries and KEY_BTN compare itemName against fixed strings such as "Gold Key", so these
        // names must match them exactly.
        obj.itemName = itemName;
        obj.soundToPlay = new[] { new AudioClip("soundToPlay0"), new AudioClip("soundToPlay1") };
    }

    static GameObject Zone(string name, float x, float z, float size)
    {
        GameObject zone = Make(name, x, 1, z);
        BoxCollider box = zone.AddComponent<BoxCollider>();
        // A box of size × 2 × size centred at y 1 covers heights 0 to 2.
        box.size = new Vector3(size, 2, size);
        box.isTrigger = true;
        return zone;
    }

    static GameObject Jumpscare(string name, float x, float z)
    {
        GameObject zone = Zone(name, x, z, 2);
        // The ghost is a child of its zone, so destroying the zone also destroys the ghost.
        zone.AddComponent<Jumpscare>().animatedObj = Make(name + "Ghost", x, 1, z, zone.transform);
        return zone;
    }

    static void MainScene()
    {
        // Their Start must run before the other scripts' Start.
        Text dayText = Make("DayText").AddComponent<Text>();
        Make("GameManager").AddComponent<GameManager>();
        GameObject audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        Sounds(audio.AddComponent<AudioManager>());

        GameObject player = Make("Player", 0, 1, 0, null, "Player");
        // The player collider is 0.6 × 2 × 0.6, and the Player tag is set through Make.
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 2, 0.6f);
        player.AddComponent<PlayerMotor>();
        PlayerRaycast playerRay = player.AddComponent<PlayerRaycast>();
        MouseLook mouseLookX = player.AddComponent<MouseLook>();
        // The name Cam matters: PlayerRaycast.Start looks the camera up with
        // GameObject.Find("Cam").
        GameObject cam = Make("Cam", 0, 1.6f, 0, player.transform, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        MouseLook mouseLookY = cam.AddComponent<MouseLook>();
        // Only the camera's MouseLook reads Mouse Y, so looking up or down tilts the camera. The
        // MouseLook on the player body keeps its own axis.
        mouseLookY.axis = "Mouse Y";
        // Low and to the right of the view, so the camera's ray passes them.
        foreach (string holder in new[] { "placeHolder", "GoldenKeyHolder", "WoodenKeyHolder", "RedKeyHolder", "GreenKeyHolder",
            "FireAxeHolder", "ScrewdriverHolder", "CutterHolder", "LockPickHolder", "ChairHolder" })
        {
            // Make positions in world space, so each holder at y 1.25 sits below the camera's 1.6.
            Make(holder, 0.35f, 1.25f, 0.6f, cam.transform);
        }
        GameObject playerLeg = Make("PlayerLeg", 0, 0.3f, 0.2f, player.transform);

        GameObject faded = Make("Faded");
        faded.AddComponent<Animator>();
        GameObject bloodScreen = Make("BloodScreen");
        GameObject gameOverPanel = Make("GameOverPanel");
        GameObject pausePanel = Make("PausePanel");
        GameObject keyButton = Make("KeyButton");
        // The key and drop buttons call PlayerRaycast directly. PlayerRaycast.Start hides both
        // buttons until the player takes an item.
        keyButton.AddComponent<Button>().onClick.AddListener(playerRay.KEY_BTN);
        GameObject dropButton = Make("DropButton");
        dropButton.AddComponent<Button>().onClick.AddListener(playerRay.DROP_BTN);
        playerRay.keyButton = keyButton;
        playerRay.dropButton = dropButton;
        GameObject canvas = Make("Canvas");
        PausePanel pause = canvas.AddComponent<PausePanel>();
        pause.pausePanel = pausePanel;
        Button("CloseButton", pause.CLOSE_PAUSE_PANEL_BTN, pausePanel.transform);
        GameStartUI startUI = canvas.AddComponent<GameStartUI>();
        startUI.moveJoystick = Make("MoveJoystick");
        startUI.pauseButton = Make("PauseButton");
        startUI.pauseButton.AddComponent<Button>().onClick.AddListener(pause.OPEN_PAUSE_PANEL_BTN);

        GameObject deadCam = Make("DeadCam", 0, 1.6f, 0, player.transform);
        deadCam.AddComponent<Camera>();
        deadCam.AddComponent<Animator>();
        DeadCam dead = deadCam.AddComponent<DeadCam>();
        dead.mouseLookX = mouseLookX;
        dead.faded = faded;
        dead.dayText = dayText;
        dead.playerLeg = playerLeg;
        dead.bloodScreen = bloodScreen;
        // The host skips Start and Update on an inactive object, so DeadCam stays idle until
        // something activates it.
        deadCam.SetActive(false);

        GameStarter starter = Make("GameStarter").AddComponent<GameStarter>();
        // All three jumpscare zones lie behind the player's start point, at z -4 and z -8.
        starter.jumpscare = Jumpscare("Jumpscare", 4, -4);
        starter.jumpscare2 = Jumpscare("Jumpscare2", -4, -4);
        starter.jumpscare3 = Jumpscare("Jumpscare3", 0, -8);
        starter.faded = faded;
        starter.normalCam = cam;
        starter.dayText = dayText.gameObject;
        starter.gameOverPanel = gameOverPanel;
        starter.mouseLookx = mouseLookX;
        starter.mouseLooky = mouseLookY;
        starter.playerLeg = playerLeg;

        EndGameManager endGame = Make("EndGameManager").AddComponent<EndGameManager>();
        Button("RestartButton", endGame.RestartGame, gameOverPanel.transform);

        Item("Cutter", "Cutter", -8);
        Item("RedKey", "Red Key", -4);
        Item("FireAxe", "FireAxe", 4);
        Item("GoldKey", "Gold Key", 8);

        KeyPadManager keyPad = Make("KeyPad").AddComponent<KeyPadManager>();
        // The keypad door begins locked; the keypad manager holds it in interact.
        keyPad.interact = Door("KeypadDoor", 0, 6, 2, 0.2f, true);
        for (int number = 1; number <= 10; number++)
        {
            // x = -2.75 + 0.5n, so key 1 sits at -2.25 and key 10 at 2.25.
            GameObject keyObject = Solid("Key" + number, -2.75f + 0.5f * number, 1.6f, 2, 0.3f);
            keyObject.AddComponent<Renderer>().material = new Material("off");
            Key key = keyObject.AddComponent<Key>();
            key.keyNumber = number;
            key.keyPadManager = keyPad;
            key.on = new Material("on");
            // The renderer was given the "off" material when it was added, so off reads that same
            // material back.
            key.off = keyObject.GetComponent<Renderer>().material;
        }

        // Door runs first as the argument, so the door exists before the lock that points at it.
        Lock("RedLock", -4, "Red Key", Door("RedDoor", -4, 6, 2, 0.2f, true));
        // The exit door is centred at x 6 and is 6 wide, so it spans x 3 to 9 and stands behind
        // both the wood at 4 and the golden lock at 8.
        Lock("GoldenLock", 8, "Gold Key", Door("ExitDoor", 6, 6, 6, 0.2f, true)).gameObject.AddComponent<GoldenKeyLock>();
        // With the FireAxe carried, a tap deactivates anything tagged Wood and sets
        // EndGameManager.wood.
        Solid("Wood", 4, 1.6f, 5.7f, 0.3f, "Wood");

        GameObject fence = Make("Fence", -8, 1.25f, 6);
        fence.AddComponent<Animator>();
        CableManager cables = fence.AddComponent<CableManager>();
        cables.fence = fence;
        // With the Cutter carried, a tap deactivates anything tagged Cable, and CableManager
        // watches this cable.
        cables.cutable = Solid("FenceCable", -8, 1.6f, 5.7f, 0.3f, "Cable");
        // At the start the player's centre is about 12.26 from this camera (dx 12, dy 1.5, dz 2),
        // well outside SecretCam's range of 4.
        SecretCam secretCam = Make("SecretCam", -12, 2.5f, 2).AddComponent<SecretCam>();
        // Cutted links this cable to the secret camera, so cutting it leads to SecretCam.CUTTED,
        // which switches the camera off.
        Solid("CamCable", -10, 1.6f, 2, 0.3f, "Cable").AddComponent<Cutted>().myCam = secretCam;

        GameObject wardrobe = Zone("Wardrobe", 0, -4, 1.5f);
        // The hiding point is the centre of the 1.5-wide trigger zone.
        wardrobe.AddComponent<Hiddenable>().hiddenPoint = Make("HiddenPoint", 0, 1, -4, wardrobe.transform).transform;

        // The width and depth are swapped (0.2 × 2), so this door is turned across the z axis. It
        // is the one door that starts unlocked.
        Door("HallDoor", 0, 30, 0.2f, 2, false);
        GameObject enemy = Make("Granny", 0, 1, 35);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        Granny granny = enemy.AddComponent<Granny>();
        granny.player = player.transform;
        // The ray point sits 0.3 ahead of the enemy along z, at eye height 1.5.
        granny.raycastPoint = Make("RaycastPoint", 0, 1.5f, 35.3f, enemy.transform).transform;
        granny.GrannyFoodSteps = new[] { new AudioClip("GrannyFoodSteps0"), new AudioClip("GrannyFoodSteps1") };
        // The three patrol points form a triangle between z 30 and 40.
        granny.patrols = new[] { Make("Patrol0", -6, 1, 30).transform, Make("Patrol1", 6, 1, 30).transform, Make("Patrol2", 0, 1, 40).transform };
        granny.deadCam = deadCam;
        granny.normalCam = cam;
        // The head has to be a child of the enemy, so it is made only after the enemy exists and
        // then handed to DeadCam.
        dead.grannyHead = Make("GrannyHead", 0, 1.7f, 35, enemy.transform).transform;
    }

    static void EndGameScene()
    {
        AudioSource rain = Make("Rain").AddComponent<AudioSource>();
        GameObject last = Make("LastSceneManager");
        last.AddComponent<AudioSource>();
        // Sounds returns the same script, so its clips are filled before the rain and end objects
        // are linked.
        LastSceneManager manager = Sounds(last.AddComponent<LastSceneManager>());
        manager.rainObj = rain;
        manager.EndMaterials = Make("EndMaterials");
        Button("RestartButton", manager.RestartGame, manager.EndMaterials.transform);
    }

    static void BriteFenScene()
    {
        GameObject player = Make("LHPlayer");
        player.AddComponent<LHPlayer>();
        // The inventory holds a single empty slot.
        player.AddComponent<LHInventory>().inventory = new[] { new LHInventory.Inventory() };
        // The camera starts exactly at the follow offset from the player, who stands at the
        // origin.
        GameObject cam = Make("LHCamera", 0, 2, -6, null, "MainCamera");
        cam.AddComponent<Camera>();
        LHCamera follow = cam.AddComponent<LHCamera>();
        follow.target = player.transform;
        follow.offset = new Vector3(0, 2, -6);
        Make("Message").AddComponent<LHMessage>().guiSkin = new GUISkin();

        GameObject splat = Make("Splat", 0, 0, 3);
        splat.AddComponent<Renderer>().material = new Material("material");
        splat.AddComponent<LHSplat>().moveSpeed = new Vector3(0, 1, 0);

        GameObject box = Make("Box", 3, 0, 3);
        box.AddComponent<LHLookAt>().lookAtObject = player.transform;
        box.AddComponent<LHEnlarge>();
        box.AddComponent<LHDestroyObject>().delay = 1;
        // Only the first effect gets a createAt point.
        box.AddComponent<LHEffect>().effects = new[]
        {
            new LHEffect.LHEffects { effect = splat.transform, createAt = box.transform },
            new LHEffect.LHEffects { effect = splat.transform },
        };
    }
}
