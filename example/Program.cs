// The engine host's part: starts the game's scene and runs frames from the commands typed on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Scripting;

public static class Program
{
    public static void Main()
    {
        PlayerLoop.Start("Main", GameScene.Build);
        string line;
        // Reading stops when standard input ends or PlayerLoop.Running turns false; an empty line
        // matches the "" case and does nothing.
        while (PlayerLoop.Running && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        Application.Quit();
    }

    /// <summary>
    /// One command: wait S, key NAME, hold NAME S, click TEXT, mouse down|move X Y, mouse up,
    /// touch ID began|moved|ended X Y, tilt DEGREES, platform NAME, show.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        // The command is the first word, and rest is everything after it, so "click START GAME"
        // clicks "START GAME"; numbers still come from fixed word positions.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                PlayerLoop.Run(Number(words[1]));
                break;
            case "key":
                // The key is pressed for exactly one frame and then released, so a key-down is
                // seen once.
                PlayerLoop.Key(rest, true);
                PlayerLoop.Frame();
                PlayerLoop.Key(rest, false);
                break;
            case "hold":
                // The key name runs up to the last space and the seconds follow it: "hold left
                // shift 2" holds "left shift" for 2.
                string key = rest.Substring(0, rest.LastIndexOf(' '));
                PlayerLoop.Key(key, true);
                PlayerLoop.Run(Number(words[words.Length - 1]));
                PlayerLoop.Key(key, false);
                break;
            case "click":
                PlayerLoop.Click(rest);
                PlayerLoop.Frame();
                break;
            case "mouse":
                // "down" and "move" set the pointer, "down" and "up" press or release "mouse 0",
                // and "move" leaves the button as it is.
                if (words[1] != "up")
                {
                    PlayerLoop.Mouse(Number(words[2]), Number(words[3]));
                }
                if (words[1] != "move")
                {
                    PlayerLoop.Key("mouse 0", words[1] == "down");
                }
                PlayerLoop.Frame();
                break;
            case "touch":
                PlayerLoop.Touch(int.Parse(words[1]), (TouchPhase)Enum.Parse(typeof(TouchPhase), words[2], true), Number(words[3]), Number(words[4]));
                PlayerLoop.Frame();
                break;
            case "tilt":
                float pitch = Number(words[1]) * Mathf.Deg2Rad;
                // This builds a gravity vector that InputHelper reads back: tilt 30 gives y = -0.5
                // and z = -0.866, and atan2(0.5, 0.866) is 30 degrees again.
                PlayerLoop.Acceleration(new Vector3(0f, -Mathf.Sin(pitch), -Mathf.Cos(pitch)));
                break;
            case "platform":
                PlayerLoop.Platform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), words[1]));
                break;
            case "show":
                Console.Write(PlayerLoop.Describe());
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static float Number(string word)
    {
        // Invariant culture, so "0.5" parses the same under every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
