/*
 * Shared by both test classes. Fresh clears the engine and the static gun flags, and Restart
 * rebuilds the game with one frame. Until, Drawn, Labels and Find read back what the frames left.
 * Parallel runs are off because all of this is static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a preferences file of the test's own.
static class Play
{
    public static classGun Start(params string[] prefs)
    {
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllLines(PlayerPrefs.path, prefs);
        return Restart();
    }

    public static classGun Restart()
    {
        Fresh();
        // The setter drops the cached values, so a restart rereads the file instead of keeping the
        // last run's.
        PlayerPrefs.path = PlayerPrefs.path;
        classGun gun = classHost.Start();
        Engine.Frame();
        return gun;
    }

    public static void Fresh()
    {
        Engine.Reset();
        classGun.isPaused = classGun.isStoped = classGun.isScoped = classGun.scopeSmall = false;
        classGun.joyTouch = Vector2.zero;
        AudioSource.played.Clear();
    }

    public static void Level1()
    {
        classHost.Tap(400, 150);
        classHost.Tap(400, 130);
        classHost.Wait(3);
    }

    public static void Until(Func<bool> done)
    {
        // Stops after 4000 frames, 100 s of game time, even if done never holds.
        for (int frame = 0; frame < 4000 && !done(); frame++) Engine.Frame();
    }

    public static bool Drawn(string name)
    {
        return GUI.textures.Any(texture => texture.name == name);
    }

    public static string[] Labels()
    {
        return GUI.labels.Select(label => label.text).ToArray();
    }

    public static GameObject Find(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Single(t => t.gameObject.name == name).gameObject;
    }
}
