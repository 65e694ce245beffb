using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would; the taps are the screen points that README gives.</summary>
static class Play
{
    /// <summary>Starts the game anew on a scene, with the chosen level and the highest unlocked one stored.</summary>
    public static void Start(int scene, int level = 0, int ring = 0)
    {
        Stag.SetDeadCount();
        Scenes.Start(scene);
        PlayerPrefs.SetInt("StartLevelId", level);
        PlayerPrefs.SetInt("ring", ring);
        Engine.Frame();
    }

    public static void Shoot() => Engine.Tap(1815, 135);
    public static void Switch() => Engine.Tap(1815, 335);
    public static void Zoom() => Engine.Tap(1635, 135);
    public static void PauseOrPlay() => Engine.Tap(80, 60);
    public static void DialogLeft() => Engine.Tap(790, 460);
    public static void DialogRight() => Engine.Tap(1130, 460);

    public static string Timer => Engine.Draws.Single(d => d.StartsWith("label")).Split('"')[1];
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).guiText.text;
    public static GameObject Level(int index) => Engine.Objects.First(o => o.name == "Level" + (index + 1));
    public static GameObject[] Animals(int index)
    {
        var level = Level(index).transform;
        return Enumerable.Range(0, level.childCount).Select(i => level.GetChild(i).gameObject).ToArray();
    }

    /// <summary>Switches to gun2 and shoots the seven animals of a plain level in turn, one a second.</summary>
    public static void HuntAll()
    {
        Engine.Wait(1);
        Switch();
        Scenes.Turn(-60);
        for (int j = 0; j < 7; j++)
        {
            Shoot();
            Engine.Wait(1.1f);
            if (j < 6)
                Scenes.Turn(20);
        }
    }
}
