// The start: plays the engine's part. It loads scene 0, takes the player's taps from standard
// input when that is not a terminal, runs frames for the seconds given, then quits.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;
        Scenes.Start();
        if (Console.IsInputRedirected)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Command(line);
            }
        }
        Engine.Run(seconds);
        Engine.Quit();
        return 0;
    }

    /// <summary>
    /// One line of input: "click NAME" taps the UI object of that name, "wait SECONDS" runs frames.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Console.WriteLine("click " + words[1]);
            Tap(words[1]);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // A touch on an active object: pointer down, up, then click, to each handler on it.
    static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing to tap: " + name);
            return;
        }
        var data = new PointerEventData(null);
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
    }
}
