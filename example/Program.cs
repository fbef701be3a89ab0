// The host: plays the engine's part. It builds the three scenes in code with the game's scripts and
// runs frames on the stand-in engine as the player's typed commands ask.
using System;
using System.Globalization;
using Assets.QuanoNix.MainMenu;
using UnityEngine;

static class Program
{
    static GUISkin skin = new() { customStyles = new GUIStyle[11] };
    static AudioSource music;
    static CarCamera chase;

    /// <summary>
    /// The new GameObject registers itself in GameObject.all, so the next Frame finds the component
    /// with no other step.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // Art is a blank placeholder: each texture is named after the field it fills.
    static T Art<T>(T script)
    {
        // Only public fields are seen. Each Texture2D gets its field's name, which GUI prints for
        // the element, so a test can find a button by its field name, as in "Button play".
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D { name = f.Name });
            else if (f.FieldType == typeof(GUISkin)) f.SetValue(script, skin);
        return script;
    }

    static Transform View(Vector3 position, Vector3 angles)
    {
        var view = new GameObject("View").transform;
        view.position = position;
        view.eulerAngles = angles;
        return view;
    }

    static void Main()
    {
        // Invariant culture keeps float.Parse of commands and the numbers in show output using a
        // dot on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Levels are indexed in the order they are added: 0 MainMenu, 1 GamePlay, 2 GameOver. Each
        // build runs inside Frame after the old objects are cleared.
        Application.levels.Add(("MainMenu", () =>
        {
            var menu = Art(Add<Main>("Menu"));
            Art(menu.gameObject.AddComponent<AD>());
            music = menu.musics = menu.gameObject.AddComponent<AudioSource>();
            music.Play();
        }));
        Application.levels.Add(("GamePlay", () =>
        {
            var car = Add<CarUserControlCustom>("Car");
            car.gameObject.AddComponent<CarController>();
            car.gameObject.AddComponent<Collider>().size = new(2, 1.5f, 4);
            (car.brakeButton = Add<GUITexture>("Brake")).pixelInset = new(50, 0, 200, 200);
            (car.gasButton = Add<GUITexture>("Gas")).pixelInset = new(Screen.width - 250, 0, 200, 200);
            // The walls span z 79 to 81 on layer 8. With the car's box 4 deep, Physics counts
            // contact once the car's centre passes z 77, where the gap is 2·3 − 4 − 2 = 0.
            var walls = Add<Collider>("Walls");
            walls.size = new(200, 20, 2);
            walls.transform.position = new(0, 0, 80);
            walls.gameObject.layer = 8;
            chase = Art(Add<CarCamera>("Camera"));
            chase.gameObject.AddComponent<Camera>();
            chase.target = chase.player = car.transform;
            // The mask 1 << 8 = 256 means rays cast with it can hit only the layer-8 walls.
            chase.lineOfSightMask = 1 << 8;
            chase.cameraSwitchView = new[] { View(new(15, 6, 20), new(15, 240, 0)), View(new(0, 60, 40), new(90, 0, 0)) };
        }));
        Application.levels.Add(("GameOver", () => Art(Add<CrashAd>("Crash"))));
        // LoadLevel only records the index. This first Frame builds the menu, so commands start
        // against a loaded scene.
        Application.LoadLevel(0);
        Application.Frame();

        for (string line; (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing word throws IndexOutOfRangeException and a bad number throws
            // FormatException. Both reach the catch below and print the usage line.
            float F(int i) => float.Parse(w[i]);
            try
            {
                switch (w.Length > 0 ? w[0] : "")
                {
                    case "screen": Screen.width = (int)F(1); Screen.height = (int)F(2); break;
                    case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1], true); break;
                    case "click": GUI.click = new(F(1), F(2)); break;
                    case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1], true)); break;
                    case "touch": Input.fingers.Add(new(TouchPhase.Began, new(F(1), F(2)))); break;
                    case "release": Input.fingers.Clear(); break;
                    case "tilt": Input.acceleration = new(F(1), 0, 0); break;
                    case "frames": for (int n = int.Parse(w[1]); n > 0; n--) Application.Frame(); break;
                    case "show": Show(); break;
                    default: throw new FormatException();
                }
            }
            catch (Exception e) when (e is not System.Reflection.TargetInvocationException)
            {
                Console.WriteLine("commands: screen W H, platform P, click X Y, key K, touch X Y, release, tilt X, frames N, show");
            }
        }
    }

    static string V(Vector3 v) => $"{v.x:0.##} {v.y:0.##} {v.z:0.##}";

    static void Show()
    {
        string level = Application.levels[Application.loadedLevel].name;
        Console.WriteLine($"level {level} time {Time.time:0.##} volume {AudioListener.volume}");
        if (level == "MainMenu") Console.WriteLine("music " + (music.isPlaying ? "playing" : "paused"));
        if (level == "GamePlay")
            Console.WriteLine($"camera {V(chase.transform.position)} angles {V(chase.transform.eulerAngles)} fov {chase.camera.fieldOfView:0.##}");
        // GUI.drawn holds what the last frame's OnGUI drew, one line per element.
        GUI.drawn.ForEach(Console.WriteLine);
    }
}
