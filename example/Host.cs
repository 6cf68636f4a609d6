// The host example: it does the engine's part here. It gives the engine's stand-in the scenes of the
// build, lays out each scene with the objects and wiring that the editor would give, and turns the
// player's input lines into frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Index 0 is mainmenu, 1 is levelselection, then level1 to level10 sit at indices 2 to 11;
    /// LoadLevel by name looks the name up here.
    /// </summary>
    public static readonly string[] scenes =
        new[] { "mainmenu", "levelselection" }.Concat(Enumerable.Range(1, 10).Select(i => "level" + i)).ToArray();

    /// <summary>
    /// Boot resets the engine's run state (prefs, axes, time scale) and registers Build. Load
    /// builds the scene at once, and its behaviours wake and start on the next Engine.Frame.
    /// </summary>
    public static void Boot(int scene = 0)
    {
        Engine.Boot(scenes, Build);
        Engine.Load(scene);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds inactive objects; it gives the first object of that
    /// name, or null.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

    // One input line: click NAME, key KEY, axis NAME VALUE, wait SECONDS, send OBJECT METHOD [ARG],
    // show NAME, pref KEY.
    public static void Do(string line)
    {
        // A missing argument throws and Program prints the error; an unknown first word does
        // nothing.
        var a = line.Split(' ');
        switch (a[0])
        {
            case "click":
                var at = Find(a[1]).transform.position - Engine.objects.First(g => g.camera != null).transform.position;
                // Adding half the 800 by 480 screen undoes Camera.ScreenPointToRay. With play at
                // (0, 60) and UIcamera at (0, 0, -10), the mouse lands on (400, 300), whose ray
                // starts at (0, 60, -10) and runs into the play box.
                Input.mousePosition = new Vector3(at.x + Screen.width / 2f, at.y + Screen.height / 2f, 0);
                // The click, and the key pressed below, last one frame, since Engine.Frame clears
                // them at its end.
                Input.click = true;
                Engine.Frame();
                break;
            case "key":
                Input.keys.Add(Enum.Parse<KeyCode>(a[1]));
                Engine.Frame();
                break;
            case "axis":
                // An axis keeps its value for all later frames and runs no frame itself; the
                // invariant culture reads a dot as the decimal point.
                Input.axes[a[1]] = float.Parse(a[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                // Frames are counted from the fixed step, not the time scale. Wait 1 runs 30
                // frames and wait 0.01 rounds to none; at time scale 0 the frames still run while
                // game time stands still.
                for (int i = (int)Math.Round(float.Parse(a[1], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--)
                    Engine.Frame();
                break;
            case "send":
                // A fourth word must be true or false and becomes the argument; without it null is
                // sent, which Engine.Call passes only to a method that takes a parameter.
                Find(a[1]).SendMessage(a[2], a.Length > 3 ? bool.Parse(a[3]) : null);
                Engine.Frame();
                break;
            case "show":
                Console.WriteLine(Show(a[1]));
                break;
            case "pref":
                Console.WriteLine(a[1] + " = " + PlayerPrefs.GetInt(a[1]));
                break;
        }
    }

    /// <summary>
    /// Heading is in degrees from +z toward +x, so 90 faces +x. After it come the sprite and colour
    /// if any, each Behaviour's enabled state and the animation that is playing.
    /// </summary>
    static string Show(string name)
    {
        var g = Find(name);
        if (g == null) return name + ": gone";
        var forward = g.transform.forward;
        var sprite = g.GetComponent<SpriteRenderer>();
        return $"{name}: {(g.activeInHierarchy ? "active" : "inactive")} at {g.transform.position}"
            + $" heading {Math.Atan2(forward.x, forward.z) * 180 / Math.PI:F0}"
            + (sprite == null ? "" : $", sprite {sprite.sprite?.name ?? "none"} colour {sprite.color}")
            + string.Concat(g.GetComponents<Behaviour>().Select(b => $", {b.GetType().Name} {(b.enabled ? "on" : "off")}"))
            + (g.animation?.playing == null ? "" : ", playing " + g.animation.playing);
    }

    static void Build(string scene)
    {
        Console.WriteLine($"scene {Application.loadedLevel}: {scene}");
        // Every name other than the two menus gets the same Level layout, so level1 to level10 are
        // alike here.
        if (scene == "mainmenu") MainMenu();
        else if (scene == "levelselection") LevelSelect();
        else Level();
    }

    /// <summary>
    /// Positions stay in world space; the parent matters only for activity in the hierarchy, paths
    /// and child lists.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Box(GameObject g, float x, float y, float z)
    {
        // The box is centred on the object's position and size gives its full extents, so a size
        // of 2, 2, 4 reaches 1, 1 and 2 to either side.
        g.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
        return g;
    }

    // A sprite that the camera's ray can hit, laid out on the 800 by 480 screen.
    static GameObject Button(string name, float x, float y, GameObject parent = null)
    {
        var g = Make(name, x, y, 0, parent);
        g.AddComponent<SpriteRenderer>();
        return Box(g, 140, 50, 1);
    }

    static void MainMenu()
    {
        var menu = Make("mainmenu", 0, 0).AddComponent<mainmenu>();
        menu.UIcam = Make("UIcamera", 0, 0, -10).AddComponent<Camera>();
        menu.play = Button("play", 0, 60);
        menu.moreapps = Button("moreapps", 0, 0);
        menu.fb = Button("feedback", 0, -60);
        menu.exit = Button("exit", 0, -120);
        menu.dialogexit = Make("dialogexit", 0, 0, 0, null, false);
        // yes and no are children of the inactive dialogexit, so they are not active in the
        // hierarchy and rays pass them until dialogexit is activated.
        menu.yes = Button("yes", -250, 120, menu.dialogexit);
        menu.no = Button("no", 250, 120, menu.dialogexit);
        menu.name = Make("name", 0, 200);
        menu.bar = Make("bar", 0, -200);
    }

    static void LevelSelect()
    {
        // The tag lets Camera.main find this camera; the main menu's camera has no tag and is
        // handed to mainmenu directly.
        Make("MainCamera", 0, 0, -10).AddComponent<Camera>().gameObject.tag = "MainCamera";
        var g = Make("LevelSelection", 0, 0);
        g.AddComponent<AudioSource>();
        var selection = g.AddComponent<LevelSelection>();
        // Five buttons to a row: i % 5 picks the column and i / 5 the row, so level8 (i = 7) sits
        // at (0, 70) and level10 at (300, 70).
        selection.levels = Enumerable.Range(0, 10).Select(i => Button("level" + (i + 1), -300 + i % 5 * 150, 150 - i / 5 * 80)).ToArray();
        foreach (var level in selection.levels) level.GetComponent<BoxCollider>().enabled = false;
        selection.backBtn = Button("back", -300, -180);
        selection.playBtn = Button("play", 300, -180);
        selection.loading = Make("loading", 0, 0, 0, null, false);
        selection.image = Make("image", 0, -60);
        selection.image.AddComponent<SpriteRenderer>();
    }

    // The vehicle starts at the origin facing +z; on its way lie the man's trigger, then the parking.
    static void Level()
    {
        var camera = Make("MainCamera", 0, 8, -12);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();

        var ui = Make("GameDialogs", 0, 0);
        ui.AddComponent<AudioSource>();
        var dialogs = ui.AddComponent<GameDialogs>();
        GameObject Dialog(string name) => Make(name, 0, 0, 0, ui, false);
        (dialogs.success, dialogs.failed, dialogs.timesup) = (Dialog("success"), Dialog("failed"), Dialog("timesup"));
        (dialogs.gameover, dialogs.paused, dialogs.allBG) = (Dialog("gameover"), Dialog("paused"), Dialog("allBG"));
        Make("pause", 0, 0, 0, Make("UIcontrollers", 0, 0));
        var display = Make("LevelDisplay", 0, 0);
        display.AddComponent<SpriteRenderer>();
        display.AddComponent<LevelDisplay>();

        var parking = Make("parking", 0, 0, 40);
        Box(Make("Parking2", 0, 0, 40, parking), 4, 0.2f, 6);
        var parkingRef = Make("parkingRef", 1, 0, 41);
        var arrow = Make("arrow", 5, 4, 5);
        arrow.AddComponent<TargetPod>().arrowTarget = parking;
        var excavatorParking = Make("Excavator_parking", 6, 1, 44, null, false);

        var controller = Make("VehicleController", 0, 0);
        controller.AddComponent<AudioListener>().enabled = false;
        var vehicles = controller.AddComponent<VehicleController>();
        vehicles.exc = new[] { Vehicle("excavator1", 0), Vehicle("excavator2", 3) };
        foreach (var excavator in vehicles.exc)
        {
            var detection = excavator.AddComponent<Detection2>();
            detection.parking = parking;
            detection.parkingRef = parkingRef;
            detection.Arrow = arrow;
            detection.Excavator_parking = excavatorParking;
        }
        vehicles.excavator1 = vehicles.exc[0];
        vehicles.excavator2 = vehicles.exc[1];
        vehicles.dumper = Vehicle("dumper", -10);
        // With its driving and turning off, the dumper stays still under the shared axes.
        vehicles.dumper.GetComponent<CarController>().enabled = false;
        vehicles.dumper.GetComponent<Rotation>().enabled = false;
        // The pref choice, 0 when unset, picks the excavator followed first; ChangeTarget then
        // moves the camera on to excavatorParking.
        follow.targets = new[] { vehicles.exc[PlayerPrefs.GetInt("choice")].transform, excavatorParking.transform };

        var path = Make("path", 0, 0);
        path.AddComponent<PathShow>().Cgizmoz = Color.red;
        foreach (var (x, z, i) in new[] { (30, 0, 1), (30, 30, 2), (60, 30, 3), (60, 0, 4) }) Make("waypoint" + i, x, 1, z, path);
        var car = Box(Make("car", 30, 1, 0), 2, 2, 4);
        car.tag = "trafficcollider";
        car.AddComponent<Trafic>().pathsGiven = path;

        // A vehicle's 2, 2, 4 box overlaps this 6, 4, 2 trigger while |z - 20| < 3 and |x| < 4, so
        // both excavators driving straight from x 0 and x 3 cross it. Engine.Triggers then calls
        // mananimate's OnTriggerEnter on the first frame of overlap.
        var trigger = Box(Make("trigger", 0, 1, 20), 6, 4, 2);
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        var man = Make("man", 4, 0, 20);
        man.AddComponent<Animation>();
        trigger.AddComponent<mananimate>().man = man;
    }

    static GameObject Vehicle(string name, float x)
    {
        var g = Box(Make(name, x, 1, 0), 2, 2, 4);
        g.AddComponent<CarController>();
        g.AddComponent<Rotation>();
        g.AddComponent<Rigidbody>();
        return g;
    }
}
