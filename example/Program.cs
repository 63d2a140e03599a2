using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene named by the first argument (Main by default), then runs the
/// game by the commands read from standard input, one a line, and prints the trace.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : "Main");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || words[0].StartsWith("#"))
            {
                continue;
            }
            // Names may hold spaces ("Mouse X"): the name is all words but the command and the last.
            string rest = string.Join(" ", words, 1, words.Length - 1);
            string name = string.Join(" ", words, 1, words.Length - 2);
            string last = words[words.Length - 1];
            switch (words[0])
            {
                case "wait":
                    Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "axis":
                    Host.SetAxis(name, float.Parse(last, CultureInfo.InvariantCulture));
                    break;
                case "button":
                    Host.PressButton(rest);
                    break;
                case "touch":
                    Host.SetTouch(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Host.Click(rest);
                    break;
                case "send":
                    Find(name)?.SendMessage(last);
                    break;
                case "where":
                    Where(Find(rest));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return found;
    }

    // Position, forward and scale, and the volume of its sound source if it has one.
    static void Where(GameObject found)
    {
        if (found != null)
        {
            AudioSource source = found.GetComponent<AudioSource>();
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] where {1} {2} forward {3} scale {4}{5}", Time.time, found.name,
                found.transform.position, found.transform.forward, found.transform.localScale, source == null ? "" : " volume " + source.volume.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
