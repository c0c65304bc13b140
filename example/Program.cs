// The host: does the part of Unity's player and of the game's scenes (the scene objects, the inspector's
// values, the screen, the touches, the accelerometer, the speaker) and starts the game, classGun.
// Art and sounds are blank placeholders named after their fields; the store's purchase plug-in is the
// plain IAPHelper object, which never reports a purchase.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class classHost
{
    /// <summary>
    /// Y counts down from the top of the screen; Press flips it into Unity's bottom-up screen
    /// space.
    /// </summary>
    public const string commands = "commands, one a line, in pixels from the top-left of the 800 x 480 screen:\n"
        + "  tap X Y     a finger touches (X, Y) for one frame and lifts\n"
        + "  hold X Y S  a finger rests at (X, Y) for S seconds, then lifts\n"
        + "  tilt X Y    the accelerometer's x and y (held at rest: 0 -0.6)\n"
        + "  wait S      S seconds pass";

    /// <summary>
    /// Builds the gun and its children, fills classGun's asset fields and slot tables, and returns
    /// the gun for Main. Components added to in-scene objects are registered with Engine as they
    /// are added, so this runs before the first Engine.Frame.
    /// </summary>
    public static classGun Start()
    {
        Screen.width = 800;
        Screen.height = 480;
        Application.platform = RuntimePlatform.Android;
        Application.levelLoader = LoadLevel;
        // Tilt later replaces only x and y, so this z of -0.8 stays for the whole run.
        Input.acceleration = new Vector3(0, -0.6f, -0.8f);
        GameObject gunObject = Place("Gun", null, new Vector3(0, 1, 0));
        classGun gun = gunObject.AddComponent<classGun>();
        GameObject scope = Place("Scope", gunObject.transform, Vector3.zero);
        scope.AddComponent<Camera>();
        scope.AddComponent<classScope>();
        GameObject flash = Place("Flash", gunObject.transform, Vector3.zero);
        flash.AddComponent<Renderer>();
        flash.AddComponent<classShotFlash>();
        Place("Muzzle", gunObject.transform, new Vector3(0, 0, 0.5f)).AddComponent<classMuzzle>();
        // For a public field of type Texture or AudioClip, or an array of either, a single field
        // gets one blank named after the field. An array gets 12 blanks if its name contains
        // "Target" and 15 otherwise, each with a 1-based suffix, so a Texture[] field named shots
        // would hold shots1 to shots15.
        foreach (FieldInfo field in typeof(classGun).GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (type == typeof(GUIStyle)) field.SetValue(gun, new GUIStyle());
            if (type != typeof(Texture) && type != typeof(AudioClip)) continue;
            if (!field.FieldType.IsArray) { field.SetValue(gun, Blank(type, field.Name)); continue; }
            Array items = Array.CreateInstance(type, field.Name.Contains("Target") ? 12 : 15);
            for (int i = 0; i < items.Length; i++) items.SetValue(Blank(type, field.Name + (i + 1)), i);
            field.SetValue(gun, items);
        }
        // These sizes match the blank arrays above: 15 gun slots over 5 pages and 12 target slots
        // over 4 pages, with unlock arrays of the same lengths.
        gun.gunSlots = Enumerable.Range(1, 15).ToArray();
        gun.gunUnlocked = new int[15];
        gun.pageNumberMax = 5;
        gun.targetSlots = Enumerable.Range(1, 12).ToArray();
        gun.targetUnlocked = new int[12];
        gun.targetPageNumber = 1;
        gun.targetPageNumberMax = 4;
        gun.IAPHelper = Place("IAPHelper", null, Vector3.zero);
        gun.ButtonBuy = Place("ButtonBuy", null, new Vector3(-1000, 0, 0)).transform;
        gun.ButtonBuy.gameObject.AddComponent<Renderer>();
        Object.DontDestroyOnLoad(gun.IAPHelper);
        Object.DontDestroyOnLoad(gun.ButtonBuy.gameObject);
        // Object.Instantiate copies every non-Transform component of this prefab into each clone,
        // so the settings made here carry into every explosion.
        gun.explosion1 = Engine.Prefab("explosion1");
        gun.explosion1.AddComponent<Renderer>();
        classSpriteAnim anim = gun.explosion1.AddComponent<classSpriteAnim>();
        anim.hitSpriteDimension = 4;
        anim.frameDelay = 3;
        gun.explosion1.AddComponent<classRenderOrder>().renderLayer = 3000;
        return gun;
    }

    // Every level: the ground, a double pop-up target straight ahead, hidden below the line of fire,
    // and a hostage board to the right.
    public static void LoadLevel(string level)
    {
        // The box is centred at y -0.5 and is 1 high, so its top face is at y 0. The plates sit at
        // world y -2 and -0.8 (-2 + 1.2), both below the gun at y 1; the lower one is tagged
        // Target2.
        Place("Ground", null, new Vector3(0, -0.5f, 40), "Ground").AddComponent<BoxCollider>().size = new Vector3(80, 1, 80);
        GameObject target = Place("Target", null, new Vector3(0, -2, 20));
        Plate("Target_Metal_White", target.transform, Vector3.zero, "Target2");
        Plate("Target_Metal_White2", target.transform, new Vector3(0, 1.2f, 0), "Target1");
        classTarget popUp = target.AddComponent<classTarget>();
        popUp.isDouble = true;
        popUp.pathHeight = 3;
        popUp.timeWaitLower = popUp.timeWaitUpper = 1;
        popUp.timeOn = 8;
        Place("Hostage", null, new Vector3(4, 1, 20), "Target3").AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Frames(0) is 0, so a tap is two frames: Began, then Ended.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Hold(x, y, 0);
    }

    /// <summary>
    /// Runs Frames(seconds) + 1 frames: if seconds / Time.deltaTime were 10, that is 1 Began + 9
    /// Stationary + 1 Ended = 11. Clearing the touches runs no frame, but it leaves no finger for
    /// later waits.
    /// </summary>
    public static void Hold(float x, float y, float seconds)
    {
        Press(x, y, TouchPhase.Began);
        for (int frame = 1; frame < Frames(seconds); frame++) Press(x, y, TouchPhase.Stationary);
        Press(x, y, TouchPhase.Ended);
        Input.touches = new Touch[0];
    }

    public static void Tilt(float x, float y)
    {
        Input.acceleration = new Vector3(x, y, Input.acceleration.z);
    }

    /// <summary>
    /// A wait of 0 runs no frame.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Frames(seconds); frame++) Engine.Frame();
    }

    /// <summary>
    /// Every word after the first must parse as a float, or the line is rejected. The verb and the
    /// word count are matched together, so "tap 1" falls to default, and an empty line gives (null,
    /// 0). False makes Main print the commands.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        for (int i = 1; i < words.Length; i++)
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return false;
        switch ((words.FirstOrDefault(), words.Length))
        {
            case ("tap", 3): Tap(numbers[1], numbers[2]); return true;
            case ("hold", 4): Hold(numbers[1], numbers[2], numbers[3]); return true;
            case ("tilt", 3): Tilt(numbers[1], numbers[2]); return true;
            case ("wait", 2): Wait(numbers[1]); return true;
            default: return false;
        }
    }

    /// <summary>
    /// The sound list is cleared after it is printed, so each report shows only the sounds played
    /// since the previous report. Distinct lists an object with both a Renderer and a BoxCollider
    /// once.
    /// </summary>
    public static void Show(classGun gun, TextWriter output)
    {
        foreach ((string name, Rect rect) in GUI.textures) output.WriteLine("texture " + name + " " + Format(rect));
        foreach ((string text, Rect rect) in GUI.labels) output.WriteLine("label \"" + text + "\" " + Format(rect));
        output.WriteLine("sounds: " + string.Join(", ", AudioSource.played));
        AudioSource.played.Clear();
        foreach (GameObject shown in Object.FindObjectsOfType(typeof(Renderer)).Concat(Object.FindObjectsOfType(typeof(BoxCollider)))
            .Select(component => ((Component)component).gameObject).Distinct())
        {
            Renderer renderer = (Renderer)shown.GetComponent(typeof(Renderer));
            Vector3 position = shown.transform.position;
            output.WriteLine("object " + shown.name + " at " + Format(position.x) + ", " + Format(position.y) + ", " + Format(position.z)
                + " tag " + shown.tag + (renderer == null ? "" : " alpha " + Format(renderer.material.color.a)));
        }
        output.WriteLine("gun yaw " + Format(gun.transform.rotation.eulerAngles.y) + " pitch " + Format(gun.transform.rotation.eulerAngles.x)
            + ", scope camera " + Format(gun.childScopeScript.GetComponent<Camera>().rect));
        output.WriteLine();
    }

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        classGun gun = Start();
        // One frame runs before the first report, so that report shows the state after a frame
        // rather than the bare setup.
        Engine.Frame();
        Show(gun, Console.Out);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Command(line)) Show(gun, Console.Out);
            else Console.WriteLine(commands);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The parent must be set before localPosition, because the parent setter keeps the world
    /// position. Done in this order, Muzzle's (0, 0, 0.5) under the gun at (0, 1, 0) lands at world
    /// (0, 1, 0.5).
    /// </summary>
    private static GameObject Place(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject placed = new GameObject(name) { tag = tag };
        placed.transform.parent = parent;
        placed.transform.localPosition = localPosition;
        return placed;
    }

    private static void Plate(string name, Transform target, Vector3 localPosition, string tag)
    {
        GameObject plate = Place(name, target, localPosition, tag);
        plate.AddComponent<Renderer>();
        plate.AddComponent<BoxCollider>();
        plate.AddComponent<classTargetMetalCenter>();
    }

    private static Object Blank(Type type, string name)
    {
        Object blank = (Object)Activator.CreateInstance(type);
        blank.name = name;
        return blank;
    }

    private static void Press(float x, float y, TouchPhase phase)
    {
        // A tap at y 0 (the top of the screen) becomes 480. Each call replaces the touches with
        // this one touch and runs one frame.
        Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height - y), phase = phase } };
        Engine.Frame();
    }

    private static int Frames(float seconds)
    {
        // Rounds to the nearest whole frame: with a deltaTime of 0.02, 0.5 s gives 25 frames, and
        // a time under half a frame gives 0.
        return (int)Math.Round(seconds / Time.deltaTime);
    }

    private static string Format(float number)
    {
        // Prints up to two decimals and drops trailing zeros: 3 prints 3 and 12.3456 prints 12.35.
        return number.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static string Format(Rect rect)
    {
        // A full viewport (0, 0, 1, 1) prints as 0,0 1x1.
        return Format(rect.x) + "," + Format(rect.y) + " " + Format(rect.width) + "x" + Format(rect.height);
    }
}
