using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: registers the scenes, loads MainMenu, then runs the typed commands, one
/// a line, until the input ends.
/// </summary>
public static class Program
{
    public const float k_FrameLength = 0.02f;

    public static void Main(string[] _args)
    {
        // A seed makes a run repeatable.
        if (_args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(_args[0]));
        }

        Scenes.Register();
        Host.Boot("MainMenu");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// hold NAME, release NAME, axis NAME VALUE, run SECONDS or show.
    /// </summary>
    public static void Execute(string _line)
    {
        string[] words = _line.Trim().Split(' ');
        string name = string.Join(" ", words.Skip(1));

        switch (words[0])
        {
            case "hold":
                Host.Hold(name);
                break;
            case "release":
                Host.Release(name);
                break;
            case "axis":
                Host.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), float.Parse(words.Last(), CultureInfo.InvariantCulture));
                break;
            case "run":
                for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / k_FrameLength); i > 0; i--)
                {
                    Host.RunFrame(k_FrameLength);
                }
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + _line);
                break;
        }
    }

    // What the screen would show: the scene, then each active object with its place, facing, and
    // any text, picture or light.
    private static void Show()
    {
        Console.WriteLine("scene " + Host.SceneName);

        foreach (GameObject go in Host.ActiveObjects())
        {
            string line = "  " + PathOf(go.transform) + " at " + go.transform.position + " facing " + go.transform.eulerAngles.y.ToString("F0");

            TextMesh text = go.GetComponent<TextMesh>();
            if (text)
            {
                line += " text \"" + text.text + "\"";
            }

            SpriteRenderer picture = go.GetComponent<SpriteRenderer>();
            if (picture)
            {
                line += " sprite " + picture.sprite.name;
            }

            Light light = go.GetComponent<Light>();
            if (light)
            {
                line += light.enabled ? " light on" : " light off";
            }

            Console.WriteLine(line);
        }
    }

    private static string PathOf(Transform _transform)
    {
        return _transform.parent ? PathOf(_transform.parent) + "/" + _transform.name : _transform.name;
    }
}
