using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game on the title and runs it on commands read from standard input:
/// press K, hold K, release K, mouse X Y (screen pixels), click, wait N (frames, then one line).
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Start(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "press": Input.Press(w[1]); break;
                case "hold": Input.Hold(w[1]); break;
                case "release": Input.Release(w[1]); break;
                case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
                case "click": Input.Click(); break;
                case "wait":
                    for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
                    Console.WriteLine(Status());
                    break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
    }

    static string Status()
    {
        string s = $"scene {Engine.scene} t={Time.time:0.00}";
        if (Engine.scene != 1) return s;
        playermovement p = Scenes.Player;
        return s + $" h={p.h.text} m={p.m.text} e={p.e.text} player={At(p.transform)} cross={At(Scenes.Crosshair.cross.transform)}";
    }

    static string At(Transform t) => $"({t.position.x:0.00},{t.position.y:0.00})";
}
