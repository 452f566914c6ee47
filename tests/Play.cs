using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scenes that the host builds from the engine's fresh state and drives them as the host does.</summary>
static class Play
{
    public static string Scene => SceneManager.GetActiveScene().name;

    public static void Fresh(bool ads = false)
    {
        Engine.rethrow = true;
        Engine.Reset();
        AdFill.on = ads;
        Scenes.Register();
    }

    public static void Menu(bool ads = false)
    {
        Fresh(ads);
        Load("Menu");
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frames(1);
    }

    public static void Level(int level, int bus = 0, bool ads = false)
    {
        Menu(ads);
        GameManager.instance.levelToLoad = level;
        GameManager.instance.selectedBus = bus;
        Load("Game");
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    public static string Printed(params string[] commands)
    {
        var was = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Run(commands); }
        finally { Console.SetOut(was); }
        return printed.ToString();
    }

    /// <summary>The helicopter pick-up of an odd level with bus 1, ending in LetsGo.</summary>
    public static void HeliPickUp() => Run("enter \"Bus 1\" \"Heli Stopper Point\"", "wait 3", "call HeliEvents.DropMembers",
        "enter \"Face Trigger\" \"Heli Prisoner\"", "enter \"Change cam trigger bus focus\" \"Heli Prisoner\"", "enter \"Disable Mems\" \"Heli Prisoner\"");

    public static bool On(string name) => GameObject.Find(name) != null;

    public static void Near(Vector3 expected, Vector3 actual, double within = 0.01)
    {
        Assert.InRange(actual.x, expected.x - within, expected.x + within);
        Assert.InRange(actual.y, expected.y - within, expected.y + within);
        Assert.InRange(actual.z, expected.z - within, expected.z + within);
    }
}
