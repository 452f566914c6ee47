// The engine's part of starting the game: registers the scenes that Scenes.cs builds, loads the Menu
// and plays typed commands, one a line, running one frame after each:
//   call <Script>.<Method> [argument]   what a button, toggle or animation event does
//   enter <object> <other>              a trigger contact between two active objects
//   key <KeyCode>                       a key pressed and released
//   wait <seconds>                      frames for that long
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Run(line);
        }
    }

    public static void Run(string line)
    {
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        try
        {
            switch (words[0])
            {
                case "call": Call(words[1], words.ElementAtOrDefault(2)); break;
                case "enter": Engine.Contact(Find(words[1]), Find(words[2])); break;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                default: throw new ArgumentException($"unknown command {words[0]}");
            }
        }
        catch (Exception e) when (!Engine.rethrow)
        {
            Console.WriteLine($"[Error] {(e is TargetInvocationException t ? t.InnerException : e).Message}");
        }
        Engine.Frames(1);
    }

    static void Call(string scriptMethod, string argument)
    {
        var parts = scriptMethod.Split('.');
        var type = typeof(GameManager).Assembly.GetType(parts[0]) ?? throw new ArgumentException($"no script {parts[0]}");
        var target = Object.FindObjectOfType(type) ?? throw new ArgumentException($"no active {parts[0]}");
        var method = type.GetMethod(parts.ElementAtOrDefault(1) ?? "", BindingFlags.Public | BindingFlags.Instance)
            ?? throw new ArgumentException($"no method {scriptMethod}");
        var parameters = method.GetParameters();
        if (Scenes.toggles.TryGetValue(scriptMethod, out var toggle))
            toggle.isOn = argument == null ? !toggle.isOn : bool.Parse(argument);
        method.Invoke(target, parameters.Length == 0 ? null
            : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException($"no active object {name}");
}
