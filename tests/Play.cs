using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The engine's frames and level state are static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its own typed commands, as a user at the start command would.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        UnityEngine.Random.InitState(3);
        Scenes.Register();
    }

    protected static void Do(params string[] _lines)
    {
        foreach (string line in _lines)
        {
            Program.Execute(line);
        }
    }

    protected static void Press(string _input)
    {
        Do("hold " + _input, "run 0.02", "release " + _input);
    }

    // What the commands print, the example's show and the game's log alike.
    protected static string Output(params string[] _lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Do(_lines);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Joins the pads, closes joining, has each pad pick the model of its own number, and runs until
    /// the characters have started.
    /// </summary>
    protected static void StartGame(params int[] _pads)
    {
        Host.Boot("Game");
        foreach (int pad in _pads)
        {
            Press("joystick " + pad + " button 0");
        }
        Press("joystick " + _pads[0] + " button 2");
        Do("run 0.5");
        foreach (int pad in _pads)
        {
            Press("joystick " + pad + " button " + (pad - 1));
        }
        Do("run 0.04");
    }

    // The computer-driven time runs out, and the characters come to rest.
    protected static void TakeControl()
    {
        Do("run 4");
    }

    protected static Character CharacterOf(int _pad)
    {
        return UnityEngine.Object.FindObjectsOfType<Player>().First(p => p.m_PlayerNum == _pad).GetComponent<Character>();
    }

    // Puts a character facing +z, away from the crowd and the chairs.
    protected static void Place(Character _character, float _x, float _z)
    {
        _character.transform.position = new Vector3(_x, 1.0f, _z);
        _character.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
    }

    protected static Interactable Chair(string _name)
    {
        return GameObject.Find(_name).GetComponent<Interactable>();
    }

    protected static float Speed(Character _character)
    {
        return _character.m_Body.velocity.magnitude;
    }

    // The count that CompleteObjective lowers is shown nowhere, so it is read as it stands.
    protected static float TasksLeft(Character _character)
    {
        return (float)typeof(Player).GetField("m_TasksLeft", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_character.GetComponent<Player>());
    }
}
