/*
 * Builds each numbered scene from plain objects and components, and drives it from text commands.
 * Load empties the live object list and lays out scene 0 (credits), 4 (logo), 5 (menu), 1 to 3
 * (one shared track layout) or 6 (trailer). Frame runs one engine frame of 1/60 s and then loads
 * any level a script asked for during it. Step turns one command into held input, a sent message
 * or a direct change to a car's fields, and most commands are followed by frames. Names are looked
 * up in the scene loaded at that moment, so a step that changes the level changes what later steps
 * find.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: each scene's objects with their scripts, frames of 1/60 s, and the steps
/// that hand in taps and physics events. The scenes are laid out here; the engine's own scene
/// files are not.
/// </summary>
public static class Scenes
{
    public const float frameTime = 1 / 60f;

    /// <summary>
    /// The level loaded now.
    /// </summary>
    public static int level;

    /// <summary>
    /// Resetting levelAsked drops a request made by the scene being replaced, so Frame does not
    /// reload straight away. An unknown number throws ArgumentException after live has already been
    /// emptied.
    /// </summary>
    public static void Load(int number)
    {
        GameObject.live.Clear();
        Application.levelAsked = -1;
        level = number;
        switch (number)
        {
            case 0: Splash<CreditScript>("credits"); break;
            case 4: Splash<LogoScript>("logo"); break;
            case 5: Menu(); break;
            case 1: case 2: case 3: Track(); break;
            case 6: Trailer(); break;
            default: throw new ArgumentException("there is no scene " + number);
        }
    }

    /// <summary>
    /// A frame; the level asked for in it is loaded in place of this one.
    /// </summary>
    public static void Frame()
    {
        Engine.Frame(frameTime);
        // This check runs after the whole frame, so every behaviour of the old scene finishes its
        // Update and LateUpdate before the new objects exist. A load runs no frame of its own.
        if (Application.levelAsked >= 0)
        {
            Load(Application.levelAsked);
        }
    }

    /// <summary>
    /// tap:NAME, wait:SECONDS, enter|stay|exit:TRIGGER:ID, hit:ID:OTHER:NX or crash:ID:DIR.
    /// </summary>
    public static void Step(string step)
    {
        string[] part = step.Split(':');
        switch (part[0])
        {
            case "tap" when part.Length == 2:
                Tap(part[1]);
                break;
            case "wait" when part.Length == 2:
                // Seconds become a rounded count of frames: wait:0.5 gives 30, wait:0.25 gives 15
                // and wait:0.1 gives 6. Zero or a negative time runs no frames.
                for (int n = (int)Math.Round(Number(part[1]) / frameTime); n > 0; n--)
                {
                    Frame();
                }
                break;
            case "enter" or "stay" or "exit" when part.Length == 3:
                // The message name comes from the step word with its first letter raised, for
                // example stay becomes OnTriggerStay. The argument is car ID's collider, and one
                // frame follows.
                Find(part[1]).SendMessage("OnTrigger" + char.ToUpper(part[0][0]) + part[0].Substring(1), Car(part[2]).gameObject.GetComponent<Collider>());
                Frame();
                break;
            case "hit" when part.Length == 4:
                // Only the normal's x is given. The message goes to car ID with car OTHER as the
                // contact's collider, so hit:2:3:0.3 is car 2 hitting car 3 with normal (0.3, 0,
                // 0).
                ContactPoint contact = new ContactPoint { otherCollider = Car(part[2]).gameObject.GetComponent<Collider>(), normal = new Vector3(Number(part[3]), 0, 0) };
                Car(part[1]).gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact } });
                Frame();
                break;
            case "crash" when part.Length == 3:
                CarScript car = Car(part[1]);
                // DIR is truncated to an int. No frame runs here, so two crash steps in a row
                // start together, and the crash plays out only in later waits.
                car.crashdir = (int)Number(part[2]);
                car.iscrashing = 1;
                break;
            default:
                throw new ArgumentException("cannot read the step " + step);
        }
    }

    /// <summary>
    /// Pointer and button down on the tile's centre for one frame, then up for one.
    /// </summary>
    static void Tap(string name)
    {
        // The tile needs a Renderer because its bounds give the point that is pressed.
        Renderer tile = Find(name).renderer ?? throw new ArgumentException(name + " has no renderer to tap");
        // The pointer is measured from the object named cam, and Camera.ScreenPointToRay here adds
        // the camera's position back, so the ray starts at the tile's centre in x and y. Only the
        // menu scene makes cam, so tapping in any other scene fails in Find.
        Input.mousePosition = tile.bounds.center - Find("cam").transform.position;
        Input.buttons.Add("Fire1");
        // The press lasts exactly one frame and the release one more, so a tap costs about 0.033 s
        // of game time. Clear also drops any other held button.
        Frame();
        Input.buttons.Clear();
        Frame();
    }

    /// <summary>
    /// Returns the first object with that name in creation order. A missing name throws
    /// ArgumentException, which Program reports together with the usage line.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException($"scene {level} has no {name}");

    /// <summary>
    /// ID is parsed as a float and truncated, so "1.9" means car 1. Cars are matched by playerid,
    /// not by their order in the scene.
    /// </summary>
    static CarScript Car(string id) => GameObject.live.Select(o => o.GetComponent<CarScript>())
        .FirstOrDefault(car => car != null && car.playerid == (int)Number(id)) ?? throw new ArgumentException($"scene {level} has no car {id}");

    /// <summary>
    /// Uses the invariant culture, so "0.5" reads the same whatever the system culture is. Text
    /// that is not a number throws FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // With the Transform used here, a child's world position is its parent's position plus
        // this offset. For example, a tile at local x 0 under menus at x 30 sits at world x 30.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Tile(string name, float x, float y, GameObject parent = null, float width = 4, float height = 2)
    {
        GameObject tile = Make(name, x, y, 0, parent);
        // The size sets the bounds a tap aims at: 4 by 2 by default, and width 1 for the scroll
        // tiles, which puts their edges 0.5 from the centre.
        tile.AddComponent<Renderer>().size = new Vector3(width, height, 1);
        // forceOff is 1 on every tile made here. The tests show that such a tile's tapCount drops
        // back to 0 once the press ends.
        tile.AddComponent<CheapJoystick>().forceOff = 1;
        return tile;
    }

    static GameObject Sound(string name, string tag = null)
    {
        GameObject sound = Make(name, 0, 0);
        sound.tag = tag;
        sound.AddComponent<AudioSource>();
        return sound;
    }

    static TextMesh Text(string name, float x, float y, GameObject parent) => Make(name, x, y, 0, parent).AddComponent<TextMesh>();

    /// <summary>
    /// Every Texture field of the script gets a blank placeholder named after the field.
    /// </summary>
    static T Blank<T>(T script)
    {
        // GetFields with no flags returns only public fields, instance and static. Each
        // placeholder carries its field's name, so a test can tell from the name which texture a
        // renderer shows.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
        {
            field.SetValue(script, new Texture { name = field.Name });
        }
        return script;
    }

    /// <summary>
    /// A black, fully opaque overlay named fade: the credits, logo and menu scenes start behind it.
    /// </summary>
    static void Fade() => Make("fade", 0, 0).AddComponent<GUITexture>().color = new Color(0, 0, 0, 1);

    static void Splash<T>(string name) where T : Component, new()
    {
        Make(name, 0, 0).AddComponent<T>();
        Fade();
    }

    static void Trailer()
    {
        GameObject trailer = Make("trailer", 0, 0);
        trailer.AddComponent<Renderer>();
        trailer.AddComponent<AudioSource>();
        GameObject light = Make("pl", 0, 1);
        light.AddComponent<Light>();
        // The light pl starts one unit up and is handed to the script, which the tests show moving
        // it and changing its intensity between slides.
        Blank(trailer.AddComponent<TrailerScript>()).pl = light;
    }

    /// <summary>
    /// Page P's tiles sit under "menus" at x = -P, so menus at x = P brings them in front of the
    /// camera; next, prev and sound stay put below them.
    /// </summary>
    static void Menu()
    {
        GameObject intro = Make("IntroLogic", 0, 0);
        IntroLogic logic = Blank(intro.AddComponent<IntroLogic>());
        intro.AddComponent<AudioSource>().Play();
        // menus starts at x 30, the page the menu opens on and returns to after the instructions.
        GameObject menus = Make("menus", 30, 0);
        for (int track = 1; track <= 3; track++)
        {
            // Track t sits at local x (t - 2) * 8, with its A tile above its B tile. Its texts are
            // levstats(5 + 2t) and levstats(6 + 2t), so track 1 gets levstats7 and levstats8, and
            // track 3 gets levstats11 and levstats12.
            float x = (track - 2) * 8;
            Tile("tile_lev" + track + "A", x, 3, menus);
            Text("levstats" + (5 + track * 2), x, 1.5f, menus);
            Tile("tile_lev" + track + "B", x, -1, menus);
            Text("levstats" + (6 + track * 2), x, -2.5f, menus);
        }
        for (int mode = 1; mode <= 5; mode++)
        {
            // Mode m sits at local x 30 + (m - 3) * 5, so modes 1 to 5 span 20 to 40 and face the
            // camera when menus is at x -30.
            Tile("tile_mode" + mode, 30 + (mode - 3) * 5, 2, menus);
            Text("modestats0" + mode, 30 + (mode - 3) * 5, -2, menus);
        }
        for (int row = 1; row <= 3; row++)
        {
            // Row r sits at y 7 - 3r, that is 4, 1 and -2. scrollstart is read while the scene is
            // built, before any Start has run.
            Tile("tile_left" + row, 50, 7 - row * 3, menus);
            Tile("tile_scroll" + row, logic.scrollstart, 7 - row * 3, menus, 1);
            Tile("tile_right" + row, 63, 7 - row * 3, menus);
        }
        logic.remupg = Text("remupg", 60, -5, menus).gameObject;
        Text("expl", 60, -6, menus);
        // At local x -60, this page is brought in front of the camera when menus is at x 60.
        InstructionLogic instructions = Blank(Tile("instr", -60, 0, menus, 20, 10).AddComponent<InstructionLogic>());
        // The three navigation tiles are not under menus, so they stay at y -8 on every page.
        Tile("tile_prev", -10, -8);
        Tile("tile_sndonoff", 0, -8);
        Tile("tile_next", 10, -8);
        Fade();
        // Every tap position is measured from this camera at (0, 0, -10).
        Make("cam", 0, 0, -10).AddComponent<Camera>();
        Sound("choosealocation", "sound");
        Sound("chooseanevent", "sound");
        Sound("customise", "sound");
        // The menu logic and the instruction logic share one selectok source.
        logic.selectok = instructions.selectok = Sound("selectok");
        logic.selectcancel = Sound("selectcancel");
        logic.select = Sound("select");
    }

    /// <summary>
    /// One layout for the three tracks. Each car gets its own accel, as the race logic that this
    /// code lacks would give it.
    /// </summary>
    static void Track()
    {
        GameLogic game = Make("GameLogic", 0, 0).AddComponent<GameLogic>();
        for (int id = 0; id < 4; id++)
        {
            // Cars 0 to 3 stand at x 0, 3, 6 and 9, at y 0.5, turned 180 degrees about y. The
            // tests expect a car to return to exactly this height and yaw after a landing or a
            // crash.
            GameObject car = Make("car", id * 3, 0.5f);
            car.transform.localEulerAngles = new Vector3(0, 180, 0);
            // The trigger and hit steps hand this collider to the scripts to stand for the car.
            car.AddComponent<Collider>();
            CarScript script = car.AddComponent<CarScript>();
            script.playerid = id;
            script.smoke = Make("smoke" + id, 0, 0, 0, car);
            script.smoke.AddComponent<ParticleSystem>();
            script.sparks = Make("sparks" + id, 0, 0, 0, car);
            script.sparks.AddComponent<ParticleSystem>();
            Sound("smash" + id);
            // This gives accel 0.5, 0.6, 0.7 and 0.8 for cars 0 to 3.
            game.accel[id] = 0.5f + id * 0.1f;
        }
        Make("jump", 0, 0, 40).AddComponent<InAirScript>();
        Make("lap", 0, 0, 0).AddComponent<LapCounterScript>();
        // traffic0 keeps the script's default limit. traffic1 and traffic2 get 18 and 10, and
        // traffic2 (dir 2) starts one unit up at z 20.
        Make("traffic0", -6, 0, 0).AddComponent<trafficScript>().dir = 0;
        trafficScript traffic = Make("traffic1", 6, 0, 0).AddComponent<trafficScript>();
        traffic.dir = 1;
        traffic.limit = 18;
        traffic = Make("traffic2", 0, 1, 20).AddComponent<trafficScript>();
        traffic.dir = 2;
        traffic.limit = 10;
        Make("lava", 0, -1, 10).AddComponent<Renderer>().gameObject.AddComponent<LavaScript>();
        Make("scroller", 4, 0, 10).AddComponent<Renderer>().gameObject.AddComponent<ScrollFast>();
        Make("prop", -4, 0, 10).AddComponent<rotateScript>().speed = 45;
        // thecamera has no Camera component. It is found by name, and the rain follows its
        // position.
        Make("thecamera", 0, 3, -8);
        Make("rain", 0, 0, 0).AddComponent<rainscript>();
        for (int drop = 0; drop < 3; drop++)
        {
            Make("drop" + drop, 0, 0).AddComponent<GUITexture>().gameObject.AddComponent<raindropscript>();
        }
        Make("overlay", 0, 0).AddComponent<Renderer>().gameObject.AddComponent<UI_CorruptionScript>();
    }
}
