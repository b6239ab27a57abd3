using System.Collections.Generic;
using UnityEngine;

// The engine is one static world, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would.</summary>
static class Play
{
    public static playermovement Game()
    {
        Scenes.Register();
        Engine.Start(1);
        Frames(1);
        return Scenes.Player;
    }

    /// <summary>Starts the game, sets the money and presses G.</summary>
    public static playermovement Fight(int money)
    {
        playermovement p = Game();
        p.money = money;
        Input.Press("g");
        Frames(1);
        return p;
    }

    public static void Frames(int n)
    {
        while (n-- > 0) Engine.Frame();
    }

    /// <summary>Points the mouse at cell (x, y) and waits for the camera to settle there.</summary>
    public static void Aim(int x, int y)
    {
        Vector3 p = Scenes.Player.transform.position;
        // At rest the camera settles a third of the mouse's offset away, so the pointer lands 4/3 of it away.
        Input.mousePosition = new Vector3(400 + 75 * (0.22f * x - p.x), 300 + 75 * (0.22f * y - p.y), 0);
        Frames(20);
    }

    public static void ClickCell(int x, int y)
    {
        Aim(x, y);
        Input.Click();
        Frames(1);
    }

    /// <summary>The active objects of the scene that carry a T: the enemies, not their templates.</summary>
    public static List<T> Live<T>() where T : Component
    {
        var found = new List<T>();
        foreach (GameObject o in Engine.objects)
            if (o.activeSelf && o.GetComponent<T>() != null) found.Add(o.GetComponent<T>());
        return found;
    }

    /// <summary>Puts the enemies in front of the player, then clicks once they touch the hitbox.</summary>
    public static void Strike(params Component[] enemies)
    {
        foreach (Component e in enemies) e.transform.position = Scenes.Player.hitterbox.transform.position;
        Frames(1);
        Input.Click();
        Frames(1);
    }
}
