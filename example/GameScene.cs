/*
 * Builds the game's scene in code, starting from Engine.Reset so nothing from an earlier build
 * stays, and wires each component's fields as a scene file would. It creates the sound controller,
 * the game manager with two pears copied from a pear prefab, the scene manager's title, ready,
 * countdown, timer, percentage and name-input objects, and the title music. Build returns a
 * GameScene holding the objects a caller drives or checks. Several objects are made inactive, so
 * the engine gives their behaviours no Start or Update until they are activated. BuildPadTest
 * instead builds a lone cube for the pad test.
 */
using System.Reflection;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;

// The host's part: the scenes as the Unity scene files would hold them, built in code
public class GameScene
{
    /// <summary>
    /// Physics layer given to each pear's flesh sphere.
    /// </summary>
    public const int pearLayer = 8;
    /// <summary>
    /// Layer of the skin sphere, kept apart from the flesh's layer so a raycast mask can pick
    /// either one.
    /// </summary>
    public const int pearSkinLayer = 9;

    public GameManager gameManager;
    public SoundController soundController;
    public SceneManager sceneManager;
    /// <summary>
    /// Filled by Build in spawn order: pears[0] at the left spawn with controllerIndex 0, and
    /// pears[1] at the right spawn with 1.
    /// </summary>
    public PearController[] pears = new PearController[2];
    public Timer timer;
    public Percentage percentage;
    public AlphabetScript alphabet;

    public static GameScene Build()
    {
        // Clears the previous scene, clock, input and random seed first, so two builds in one run
        // start from the same state.
        Engine.Reset();
        GameScene scene = new GameScene();

        // Sounds: the library, the controller and its pooled source
        GameObject sound = new GameObject("Sound");
        SoundLibrary library = sound.AddComponent<SoundLibrary>();
        // Each group holds one generated clip, "Positive" under "Interaction" and "Spinout" under
        // "Feedback", and each clip is 0.5 s long (see Group).
        library.SoundEffectGroup = new[] { Group("Interaction", "Positive"), Group("Feedback", "Spinout") };
        library.MusicGroup = new MusicGroup[0];
        scene.soundController = sound.AddComponent<SoundController>();
        AudioSource source = new GameObject("AudioSource").AddComponent<AudioSource>();
        // Taken out of the scene, as a prefab asset is, so the engine's Step never updates this
        // template source.
        Engine.MakePrefab(source.gameObject);
        // The field is private, so it is set by reflection; if the field is renamed, GetField
        // returns null and SetValue throws a NullReferenceException here.
        typeof(SoundController).GetField("audioSourcePrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene.soundController, source);

        // The game manager at the centre, its spawn points, curves and the pear prefab
        GameManager game = scene.gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        // Root objects at x = -3 and x = 3, so their local positions are also their world
        // positions.
        game.pearSpawns = new[] { Make("Spawn 1", null, new Vector3(-3, 0, 0)).transform, Make("Spawn 2", null, new Vector3(3, 0, 0)).transform };
        // In this engine both curves rise linearly from 0 to 1 and then hold. The inward curve
        // reaches 1 at 0.6 and the outward one at 0.9, so Evaluate(0.3) gives 0.5 and about 0.33.
        game.movementCurveInwards = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 1), new Keyframe(1, 1));
        game.movementCurveOutwards = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.9f, 1), new Keyframe(1, 1));
        // The prefab must exist before the loop copies it, and Pear has already taken it out of
        // the scene.
        game.pearPrefab = Pear();
        for (int i = 0; i < 2; i++)
        {
            GameObject pear = Object.Instantiate(game.pearPrefab, game.pearSpawns[i].position, Quaternion.identity);
            pear.name = "Pear " + (i + 1);
            scene.pears[i] = pear.GetComponent<PearController>();
            // Set on each copy after Instantiate, so the prefab itself is left unchanged.
            scene.pears[i].controllerIndex = i;
        }

        // The title, the ready rings, the animations, the timer, the summary and the name input
        SceneManager scenes = scene.sceneManager = new GameObject("SceneManager").AddComponent<SceneManager>();
        scenes.titleImage = Add<Image>("Title", null).gameObject;
        scenes.controlsImage = Add<Image>("Controls", null).gameObject;
        // Players 1 and 2; the two single-player fields below point at the same objects as this
        // array.
        scenes.playerReadies = new[] { Ready(1), Ready(2) };
        scenes.playerOneReadyUi = scenes.playerReadies[0].gameObject;
        scenes.playerTwoReadyUi = scenes.playerReadies[1].gameObject;
        // Hidden returns the object already inactive; the two clips carry just a name and a
        // length, 3 s and 2 s.
        scenes.countDownAnimObj = Hidden(Add<Animator>("Countdown", null).gameObject);
        scenes.countDownClip = new AnimationClip { name = "Countdown", length = 3 };
        scenes.timesUpAnimObj = Hidden(Add<Animator>("TimesUp", null).gameObject);
        scenes.TimesUpClip = new AnimationClip { name = "TimesUp", length = 2 };
        scene.timer = Add<Timer>("Timer", null);
        // Both texts are children of the timer, so hiding the timer below also takes them out of
        // activeInHierarchy.
        scene.timer.text = Add<TextMesh>("Time", scene.timer.transform);
        scene.timer.shadowText = Add<TextMesh>("Time shadow", scene.timer.transform);
        scenes.timer = Hidden(scene.timer.gameObject);
        scenes.centreLine = Hidden(new GameObject("Centre line"));
        GameObject pie = new GameObject("Percentage pear");
        // Image and Percentage share one object, and the score text is its child.
        pie.AddComponent<Image>();
        scene.percentage = pie.AddComponent<Percentage>();
        scene.percentage.percentText = Add<TextMesh>("Score", pie.transform);
        scenes.percentagePear = Hidden(pie);

        AlphabetScript names = scene.alphabet = Add<AlphabetScript>("Name input", null);
        names.displayText = Add<TextMeshProUGUI>("P1 letter 1", names.transform);
        names.displayText2 = Add<TextMeshProUGUI>("P1 letter 2", names.transform);
        names.displayText3 = Add<TextMeshProUGUI>("P1 letter 3", names.transform);
        names.finalText = Add<TextMeshProUGUI>("P1 name", names.transform);
        names.p2DisplayText = Add<TextMeshProUGUI>("P2 letter 1", names.transform);
        names.p2DisplayText2 = Add<TextMeshProUGUI>("P2 letter 2", names.transform);
        names.p2DisplayText3 = Add<TextMeshProUGUI>("P2 letter 3", names.transform);
        names.p2FinalText = Add<TextMeshProUGUI>("P2 name", names.transform);
        // The two full-name texts start disabled, while the six letter texts start enabled.
        names.finalText.enabled = false;
        names.p2FinalText.enabled = false;
        names.confirmation = Add<Image>("P1 confirmation", names.transform);
        names.confirmation2 = Add<Image>("P2 confirmation", names.transform);
        // The scoreboard is a child of the name input, and both are hidden. Its Start reads the
        // letters and writes the score file, and it runs on the first Step after both objects are
        // active.
        Scoreboard board = Add<Scoreboard>("Scoreboard", names.transform);
        board.alphabetScript = names;
        board.scoreText = board.gameObject.AddComponent<TextMeshProUGUI>();
        names.scoreBoard = Hidden(board.gameObject);
        scenes.nameInputSystem = Hidden(names.gameObject);

        TitlescreenMusicController music = Add<TitlescreenMusicController>("Title music", null);
        // The emitter shares the music object, and SceneManager points back at the scene manager
        // built above.
        music.titlescreenMusic = music.gameObject.AddComponent<StudioEventEmitter>();
        music.SceneManager = scenes;
        return scene;
    }

    // The pad's test scene: a cube with a renderer
    public static XInputTestCS BuildPadTest()
    {
        // Resets the engine the same way, then builds only a cube, with the Renderer added before
        // XInputTestCS.
        Engine.Reset();
        GameObject cube = new GameObject("Cube");
        cube.AddComponent<Renderer>();
        return cube.AddComponent<XInputTestCS>();
    }

    // A half: the cut face at z = 0 looking along +z, the flesh behind it, the skin at the back
    static GameObject Pear()
    {
        // Tagged "Pear". The whole half is made a prefab at the end, after all its children exist,
        // so MakePrefab's walk over its tree removes every one of them.
        GameObject pear = new GameObject("Pear") { tag = "Pear" };
        PearController controller = pear.AddComponent<PearController>();
        // Flesh spans z = -1.05 to -0.05 and skin spans z = -1.2 to -0.6, so the skin overlaps the
        // flesh's back and reaches past it.
        Sphere(pear, "Flesh", pearLayer, new Vector3(0, 0, -0.55f), 0.5f);
        Sphere(pear, "Skin", pearSkinLayer, new Vector3(0, 0, -0.9f), 0.3f);
        // Five face points: left, top, centre, bottom, right, so index 2 is the centre. Each
        // starts outside both spheres (the centre is 0.55 from the flesh's centre, against a
        // radius of 0.5). This matters because the engine's raycast skips a sphere the ray starts
        // inside.
        Vector3[] face = { new Vector3(-0.2f, 0, 0), new Vector3(0, 0.2f, 0), Vector3.zero, new Vector3(0, -0.2f, 0), new Vector3(0.2f, 0, 0) };
        controller.points = new CollisionCaster[face.Length];
        for (int i = 0; i < face.Length; i++)
        {
            CollisionCaster point = Make("Point " + i, pear.transform, face[i]).AddComponent<CollisionCaster>();
            point.raycastDistance = 0.5f;
            // Masks are built from the layer numbers: 1 << 8 = 256 for flesh and 1 << 9 = 512 for
            // skin.
            point.pearLayer = 1 << pearLayer;
            point.pearSkinLayer = 1 << pearSkinLayer;
            // The index matches the point's slot in controller.points.
            point.index = i;
            controller.points[i] = point;
        }
        Splatter splatter = Add<Splatter>("Splatter", pear.transform);
        splatter.pear = controller;
        // The VisualEffect sits on the splatter's own object.
        splatter.vfx = splatter.gameObject.AddComponent<VisualEffect>();
        Engine.MakePrefab(pear);
        return pear;
    }

    /// <summary>
    /// The collider's center stays at its default of zero, so the sphere is centred on the part's
    /// local position.
    /// </summary>
    static void Sphere(GameObject pear, string name, int layer, Vector3 position, float radius)
    {
        GameObject part = Make(name, pear.transform, position);
        part.layer = layer;
        part.AddComponent<SphereCollider>().radius = radius;
    }

    /// <summary>
    /// The frame is a root object holding a SpriteRenderer. The returned PlayerReady is its child
    /// with an Image, numbered 1 or 2 by the caller.
    /// </summary>
    static PlayerReady Ready(int player)
    {
        GameObject frame = new GameObject("Ready " + player + " frame");
        frame.AddComponent<SpriteRenderer>();
        PlayerReady ready = Add<PlayerReady>("Ready " + player, frame.transform);
        ready.gameObject.AddComponent<Image>();
        ready.playerNumber = player;
        return ready;
    }

    /// <summary>
    /// 22050 samples at 44100 Hz give a 0.5 s clip, which this engine's AudioSource plays for
    /// Frames(0.5) = 30 frames.
    /// </summary>
    static SoundEffectGroup Group(string name, string clip)
    {
        SoundObject sound = new SoundObject { Name = clip, File = AudioClip.Create(clip, 22050, 1, 44100, false), VolumeMultiplier = 1 };
        return new SoundEffectGroup { Name = name, SoundEffects = new[] { sound } };
    }

    /// <summary>
    /// A null parent makes a root object, whose local position is its world position.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Creates a named object, parents it at the parent's origin and adds one T to it.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent, Vector3.zero).AddComponent<T>();
    }

    /// <summary>
    /// Deactivates the object and returns it, so a field can be assigned and hidden in one
    /// expression. Engine.Live skips the behaviours of inactive objects.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
