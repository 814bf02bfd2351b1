// The scenes of the build settings, laid out in code in place of the scene files, with the fields
// that the inspector would set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using static GameUIManager;

public static class Scenes
{
    /// <summary>The bullet prefab, made before any scene is loaded.</summary>
    public static GameObject Bullet { get; private set; }

    /// <summary>Makes the prefab, then registers the scenes by build index: 0 title, 1 level, 2 shapes.</summary>
    public static void Register()
    {
        // Register may run more than once; the prefab is made only on the first call, so later
        // calls keep the same object that Head hands to each GunHead.
        if (Bullet is null)
        {
            // A trigger box, so Physics2D.Move never pushes it out of solid boxes, and its hits
            // arrive as OnTriggerEnter2D instead.
            Bullet = Box("Bullet", 0, 0, 0.2f, 0.2f, "Bullet", trigger: true);
            Bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            Bullet.AddComponent<playerBullet>().bulletSpeed = 10;
            Bullet.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        }
        // Clearing first stops a repeated call from appending the three builders a second time.
        SceneManager.builders.Clear();
        SceneManager.builders.AddRange(new Action[] { Title, Level, Shapes });
    }

    public static void Title()
    {
        var background = Make("Background");
        background.AddComponent<Animator>();
        var canvas = Make("Canvas");
        canvas.AddComponent<MainMenuLogic>().background = background;
        canvas.AddComponent<SelectLevelLogic>();
        // Select is lazy and the ToList below runs it once, so each panel object is made exactly
        // once; enumerating panels again would make a fresh set. Only the MainMenu panel starts
        // shown, which matches the state UIManager starts in.
        var panels = Enum.GetValues<UIState>().Select(state => new UIStateStruct { m_uiState = state, m_uiObject = Make(state.ToString(), active: state == UIState.MainMenu) });
        // UIManager.Awake copies this list into its state map, so the list must be in place before
        // that Awake runs. A state left out makes SetUIState throw when it looks that state up.
        Set(canvas.AddComponent<UIManager>(), ("m_uiStates", panels.ToList()));
    }

    public static void Level()
    {
        Ground();
        Make("KillZVolume", 0, -5, "KillZVolume");
        Make("KillYVolume", 0, 10, "KillYVolume");
        var foot = Foot(-10, 0.25f);
        Set(Box("Tutorial", -8, 0.5f, 0.5f, 1, trigger: true).AddComponent<LevelZeroTurotial>(), ("_hiddenGameObject1", Make("Hint", -8, 2)));
        Box("Butter", -5, 0, 2, 0.2f, trigger: true).AddComponent<ButterLogic>();
        Box("Pit", -13, 0.5f, trigger: true).AddComponent<DeathTrigger>();
        var button = Box("Button", 0, 3.5f, 0.5f, 0.5f, trigger: true);
        button.AddComponent<AudioSource>();
        Set(button.AddComponent<ButtonBase>(), ("m_movingPlatform", Box("Platform", 3, 2, 2, 0.5f)),
            ("m_startTransform", Make("PlatformStart", 3, 2).transform), ("m_endTransform", Make("PlatformEnd", 3, 4.5f).transform));
        Box("Block", 6, 0.5f, tag: "DestroyableBlock");

        var gunPoint = Make("GunPoint", 0, 5.2f).transform;
        // Turned 180 degrees about z, so the gun point's Transform.right is (-1, 0) and its
        // Transform.up is (0, -1).
        gunPoint.rotation = Quaternion.Euler(0, 0, 180);
        var head = Head(0, 5.75f, gunPoint);
        // While hidden, the head's behaviours get no Awake or Start and its box takes no part in
        // physics; that changes on SetActive(true).
        head.SetActive(false);
        var winZone = WinZone(2.5f, 5.5f, 1);
        winZone.SetActive(false);
        var goal = Box("Goal", 0, 1, 1, 2, trigger: true);
        goal.AddComponent<AudioSource>();
        Set(goal.AddComponent<WinningLogic>(), ("m_level", Make("Level")), ("m_winZone", winZone), ("m_head", head), ("m_foot", foot));
        UI();
    }

    /// <summary>The feet, which turn their body.</summary>
    public static GameObject Foot(float x, float y)
    {
        var foot = Box("Foot", x, y, tag: "Player");
        // Scale 0.5 halves the 1 by 1 box to half sizes of 0.25. A foot centred at y 0.25
        // therefore rests exactly on the ground's top at y 0, since the ground is centred at -0.5
        // with height 1.
        foot.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        foot.AddComponent<Rigidbody2D>();
        Set(foot.AddComponent<FootLogic>(), ("m_body", Make("FootBody", x, y)));
        return foot;
    }

    /// <summary>The head, whose gun fires the bullet prefab from the gun point.</summary>
    public static GameObject Head(float x, float y, Transform gunPoint)
    {
        var head = Box("Head", x, y, tag: "Player");
        head.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        head.AddComponent<Rigidbody2D>();
        head.AddComponent<AudioSource>();
        var gun = head.AddComponent<GunHead>();
        gun.bullet = Bullet;
        gun.bulletPos = gunPoint;
        Set(head.AddComponent<HeadLogic>(), ("m_body", Make("HeadBody", x, y)));
        return head;
    }

    public static void Shapes()
    {
        Ground();
        var circle = Box("Circle", -4, 0.5f, tag: "Player");
        circle.AddComponent<Rigidbody2D>();
        circle.AddComponent<CircleLogic>();
        circle.AddComponent<SpriteRenderer>();
        var triangle = Box("Triangle", -7, 0.5f);
        triangle.AddComponent<Rigidbody2D>();
        triangle.AddComponent<TriangleLogic>();
        triangle.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        var drill = Box("Drill", 10, 0.5f);
        // The drill and the block each have half width 0.5 and start 2 apart, which leaves a 1
        // unit gap. At 2 units a second and 0.02 s a step, the drill closes the gap in about 25
        // steps. Move then pushes it back to touching and zeroes its x velocity.
        drill.AddComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
        drill.GetComponent<Rigidbody2D>().gravityScale = 0;
        drill.AddComponent<DrillHead>();
        Box("Block", 12, 0.5f, tag: "DestroyableBlock");
        Make("Shadow", active: false).AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
        Make("Gravity").AddComponent<NewBehaviourScript>();
        Make("Colours").AddComponent<BlackWhiteTurnScript>();
        // A height of 6 centred at y 3 spans y 0 to 6, from the ground's top to the ceiling's
        // underside. Nothing moving between x 5.5 and 6.5 can pass above or below it.
        WinZone(6, 3, 6);
        UI();
    }

    /// <summary>A floor and a ceiling, since gravity may turn.</summary>
    static void Ground()
    {
        Box("Ground", 0, -0.5f, 30, 1);
        Box("Ceiling", 0, 6.5f, 30, 1);
    }

    static GameObject WinZone(float x, float y, float height)
    {
        var winZone = Box("WinZone", x, y, 1, height, trigger: true);
        winZone.AddComponent<WinZoneLogic>();
        return winZone;
    }

    public static void UI()
    {
        var hud = Make("HUD");
        hud.AddComponent<HUDLogic>();
        var options = Make("OptionsMenu", active: false);
        options.AddComponent<GameOptionMenu>();
        var win = Make("WinMenu", active: false);
        win.AddComponent<AudioSource>();
        win.AddComponent<WinUILogic>();
        Set(Make("UI").AddComponent<GameUIManager>(), ("m_uiStates", new List<GameUIStateStruct>
        {
            new GameUIStateStruct { m_uiState = GameUIState.None, m_uiObject = hud },
            new GameUIStateStruct { m_uiState = GameUIState.OptionsMenu, m_uiObject = options },
            new GameUIStateStruct { m_uiState = GameUIState.WinMenu, m_uiObject = win },
        }));
    }

    public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        // Deactivating right after creation, before any component is added, keeps later
        // AddComponent calls from waking the behaviours. They get Awake and OnEnable only when
        // SetActive(true) is called. For an active object this call changes nothing.
        go.SetActive(active);
        return go;
    }

    public static GameObject Box(string name, float x, float y, float width = 1, float height = 1, string tag = "Untagged", bool trigger = false)
    {
        var go = Make(name, x, y, tag);
        var box = go.AddComponent<BoxCollider2D>();
        // The size is given in unscaled units; the collider multiplies it by the transform's
        // scale, so Foot and Head end up with 0.5 by 0.5 boxes.
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>Sets fields as the engine's serializer does, private ones included.</summary>
    public static T Set<T>(T target, params (string field, object value)[] fields)
    {
        // The field is looked up by exact name on T. A misspelt name gives null, and then SetValue
        // throws NullReferenceException. A private field declared only on a base class of T is not
        // found.
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>The objects of the loaded scene, inactive ones included.</summary>
    public static List<GameObject> Loaded() =>
        ((GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject))).Where(o => o.scene.isLoaded).ToList();

    public static GameObject Find(string name) => Loaded().FirstOrDefault(o => o.name == name);
}
