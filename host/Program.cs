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
    /// One line of input: "click NAME" taps the UI object of that name, "wait SECONDS" runs frames,
    /// "drag NAME DX DY SECONDS" holds a touch on it moved by DX, DY pixels for that long, "tap X Y"
    /// touches the screen at that pixel and lets go in the next frame.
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
        else if (words.Length == 2 && words[0] == "drag" && words[1].Split(' ') is string[] drag && drag.Length == 4)
        {
            Console.WriteLine(line.Trim());
            float[] v = Array.ConvertAll(drag[1..], w => float.Parse(w, CultureInfo.InvariantCulture));
            Drag(drag[0], new Vector2(v[0], v[1]), v[2]);
        }
        else if (words.Length == 2 && words[0] == "tap" && words[1].Split(' ') is string[] tap && tap.Length == 2)
        {
            Console.WriteLine(line.Trim());
            Input.Tap(new Vector2(float.Parse(tap[0], CultureInfo.InvariantCulture), float.Parse(tap[1], CultureInfo.InvariantCulture)));
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // A touch held on an object: pointer down, a drag by delta, frames for the seconds, then up.
    static void Drag(string name, Vector2 delta, float seconds)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing to drag: " + name);
            return;
        }
        var data = new PointerEventData(null);
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        data.position = delta;
        foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
        {
            handler.OnDrag(data);
        }
        Engine.Run(seconds);
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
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
