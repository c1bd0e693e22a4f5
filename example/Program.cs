using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the game's main scene, then plays it from the commands read on standard
/// input, one a line, until "quit" or the end of the input. Quitting saves, as in the game.
/// </summary>
public static class Program
{
    /// <summary>
    /// Frames run after each command, so that what it started can show.
    /// </summary>
    private const int FramesPerCommand = 5;

    private const string Help =
        "commands: click PATH | hover PATH | key KEY... | type TEXT | set PATH VALUE | wait SECONDS | show | quit";

    public static void Main()
    {
        MainScene.Load();
        Engine.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == string.Empty || line.StartsWith("#"))
            {
                continue;
            }

            if (line == "quit")
            {
                break;
            }

            Console.WriteLine($"> {line}");
            Execute(line);

            for (int i = 0; i < FramesPerCommand; i++)
            {
                Engine.Frame();
            }
        }

        Application.Quit();
        Engine.Frame();
    }

    private static void Execute(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        GameObject target;

        switch (words[0])
        {
            case "click":
                if ((target = Find(argument)) != null)
                {
                    Engine.Click(target);
                }
                break;

            case "hover":
                if ((target = Find(argument)) != null)
                {
                    Engine.Hover(target);
                }
                break;

            case "key":
                KeyCode[] keys = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
                Engine.PressKeys(keys);
                break;

            case "type":
                Engine.Type(argument);
                break;

            case "set":
                int space = argument.LastIndexOf(' ');
                if (space > 0 && (target = Find(argument.Substring(0, space))) != null)
                {
                    Set(target, argument.Substring(space + 1));
                }
                break;

            case "wait":
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;

            case "show":
                Console.WriteLine(Engine.Render());
                break;

            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>
    /// Sets a slider's value or a dropdown's choice (by index or by its text), as dragging or
    /// picking would, so that the control's onValueChanged fires.
    /// </summary>
    private static void Set(GameObject target, string value)
    {
        Slider slider = target.GetComponent<Slider>();
        TMP_Dropdown dropdown = target.GetComponent<TMP_Dropdown>();

        if (slider != null)
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (dropdown != null)
        {
            int index;
            if (!int.TryParse(value, out index))
            {
                index = dropdown.options.FindIndex(o => o.text == value);
            }

            if (index < 0 || index >= dropdown.options.Count)
            {
                Console.WriteLine($"no choice {value} in {target.name}");
                return;
            }

            dropdown.value = index;
        }
        else
        {
            Console.WriteLine($"{target.name} is neither a slider nor a dropdown");
        }
    }

    private static GameObject Find(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null)
        {
            Console.WriteLine($"no active object at {path}");
        }

        return target;
    }
}
