// Builds what the ride's scene holds, as Unity loads it: an object for each field that the scripts read,
// wired as the inspector would. Art and sound are blank placeholders. The player stands at the origin;
// the objects that the rays look for stand around it, each in its own direction.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Construction order matters: AddComponent calls Awake at once, before the fields below are wired,
/// while Start waits for the first Engine.Play frame, when all the wiring is done.
/// </summary>
public class Scene {
    public readonly ScareElements se;
    public readonly AdvrEventSystem cube;
    /// <summary>
    /// Holds the objects that Look can aim at, keyed by name. Only Target adds to it, and its count
    /// sets each new target's position.
    /// </summary>
    readonly Dictionary<string, GameObject> targets = new Dictionary<string, GameObject>();

    public Scene() {
        var manager = new GameObject("GameManager");
        se = manager.AddComponent<ScareElements>();
        var customAds = manager.AddComponent<CustomAdsScript>();
        // Adding lightningStorm runs its Awake, which sets the static instance, so after a restart
        // instance refers to the newest scene's component.
        manager.AddComponent<lightningStorm>().lightning = Off("lightning");
        cube = new GameObject("AdCube").AddComponent<AdvrEventSystem>();
        var callbacks = cube.gameObject.AddComponent<CallbackTest>();
        callbacks.myCube = cube;
        callbacks.SE = se;

        se._CustomAdsScript = se.customAds = customAds;
        customAds.SE = se;
        customAds.Vidmanager = new GameObject("Vidmanager");
        customAds.BackGround = new GameObject("BackGround");
        customAds.CanvasAds = new GameObject("CanvasAds");
        // The chained assignment gives both scripts the same object, so a SetActive made by either
        // one is what the other reads.
        customAds.Instructionscreen = se.InstructionCanvas = Off("InstructionCanvas");
        customAds.InstructionCam = se.InstructionCamera = new GameObject("InstructionCamera");
        customAds.GVR_1 = Off("GVR_1");
        customAds.GVR_2 = Off("GVR_2");

        se.ads = new GameObject("ads");
        se.TheBet = new GameObject("TheBet");
        se._GVRHead = new GameObject("GvrHead").AddComponent<GvrHead>();
        se.gvrsoundlistener = new GameObject("gvrsoundlistener");
        se.gvrsoundlistener.AddComponent<GvrAudioListener>();
        se.skull = new GameObject("skull");
        // skullFace is the skull's only child, read back with GetChild(0). It starts inactive
        // itself, not because of its parent.
        Off("skullFace").transform.SetParent(se.skull.transform);
        se.torchSpotlight = Off("torchSpotlight");
        se.flashlightAndHand = Off("flashlightAndHand");
        var hand = se.flashlightAndHand.AddComponent<Animation>();
        // Clips are stored under these names. The indexer and GetClip read the dictionary
        // directly, so they throw for any other name.
        hand.AddClip(new AnimationClip { length = 3f }, "torchanim");
        hand.AddClip(new AnimationClip { length = 2f }, "walkhands");
        hand.AddClip(new AnimationClip { length = 1f }, "runhands");
        se.GhostPng = Off("GhostPng");
        se.bats = Off("bats");
        se.FogParticleEffect = new GameObject("FogParticleEffect");
        se.ScareCat = Off("ScareCat");
        se.RaycastOriginHandObject = new GameObject("RaycastOriginHandObject");
        se.Raycastplaycamera = new GameObject("Raycastplaycamera");
        se.MainGameCamera = Off("MainGameCamera");
        se.playSceneCamera = Off("playSceneCamera");
        se.playSceneCamera.AddComponent<AudioSource>();
        se.cameraPath1 = Off("cameraPath1");
        se.jeep = Off("jeep");
        se.cameraPath3 = Off("cameraPath3");
        se.JeepPath = Off("JeepPath");
        se.JeepPath2 = Off("JeepPath2");

        se.grave1 = new GameObject("grave1").AddComponent<Animator>();
        se.handTorch = new GameObject("handTorch").AddComponent<Animator>();
        se.MansionDoor = new GameObject("MansionDoor").AddComponent<Animator>();
        se.loader = Off("loader").AddComponent<Animator>();

        se.walk = new AudioClip { length = 1f };
        se.dialogues = new AudioClip { length = 40f };
        se.heartbeatsound = new AudioClip { length = 1f };
        se.PlayRedTexture = new Texture();

        // Targets line up at z = 10, five units apart in creation order: play at x = 5, Unplay 10,
        // chucky rigged 15, GraveCat 20, WellBats 25, swingsrightside 30 and Swings 35.
        se.playBtn = Target("play");
        se.playBtn.AddComponent<MeshRenderer>();
        Target("Unplay");
        Target("chucky rigged");
        Target("GraveCat");
        Target("WellBats");
        se.swingsRightSide = Target("swingsrightside");
        // Raycast skips inactive objects, so swingsrightside cannot be hit until a script turns it
        // on.
        se.swingsRightSide.SetActive(false);
        se.Swing = Target("Swings");
        // The Swings collider starts disabled, so rays aimed at it hit nothing until it is
        // enabled.
        se.Swing.GetComponent<BoxCollider>().enabled = false;
        se.Swing.AddComponent<Animation>().Play("swing");

        se.footSteps = Sound("footSteps");
        se.treeOwl = Sound("treeOwl");
        se.whispers = Sound("whispers");
        se.swings = Sound("swings");
        se.swings.transform.SetParent(se.Swing.transform);
        se.swingskids = Sound("swingskids");
        se.swingskids.transform.SetParent(se.Swing.transform);
        se.door = Sound("door");
        se.chucky = Sound("chucky");
        se.thunderOnentrance = Sound("thunderOnentrance");
        se.graveSound = Sound("graveSound");
        se.gravewispersSound = Sound("gravewispersSound");
        se.GirlLaughAtSwings = Sound("GirlLaughAtSwings");
        se.heartbeat = Sound("heartbeat");
        se.dialogueSound = Sound("dialogueSound");
        // Unlike the sources made by Sound, this one is left enabled.
        se.jeep2sound = new GameObject("jeep2sound").AddComponent<GvrAudioSource>();
        // Off and Sound reported each object they switched off; clearing here makes the first
        // frame's lines the first output.
        Engine.lines.Clear();
    }

    /// <summary>
    /// Turns the player to the named object: the gaze ray and the hand ray both point at it.
    /// False when no object that the rays look for has that name.
    /// </summary>
    public bool Look(string name) {
        GameObject target;
        // An unknown name leaves both rays pointing where they were.
        if (!targets.TryGetValue(name, out target)) return false;
        // With the player at the origin, a target's position is also the direction to it, and
        // Raycast normalizes it. Aiming at play gives (5, 0, 10), and a ray to any target passes
        // well over half a unit from the others.
        se.Raycastplaycamera.transform.forward = se.RaycastOriginHandObject.transform.forward = target.transform.position;
        return true;
    }

    static GameObject Off(string name) {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    GameObject Target(string name) {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(5f * targets.Count + 5f, 0f, 10f);
        // BoxCollider starts enabled, so a target can be hit as soon as it is active.
        gameObject.AddComponent<BoxCollider>();
        targets[name] = gameObject;
        return gameObject;
    }

    static GvrAudioSource Sound(string name) {
        var source = new GameObject(name).AddComponent<GvrAudioSource>();
        // Sources start disabled, so a later enable is reported as "<name> GvrAudioSource
        // enabled".
        source.enabled = false;
        return source;
    }
}
