/*
 * Checks the fight phase started with G: how many enemies it spawns and where, how tool swings
 * damage and count enemies, and what the last death restores. Each test starts the game through
 * Play and drives it with simulated input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void GBringsTenEatersPerFieldAndAThiefPer25MoneyOnTreeCells()
    {
        playermovement p = Play.Fight(100);
        var eaters = Play.Live<cuuks>();
        var thieves = Play.Live<zaglis>();
        // 100 money gives 4 thieves; with 10 eaters the counter reads 14.
        Assert.Equal((10, 4, "14"), (eaters.Count, thieves.Count, p.e.text));
        foreach (Component enemy in eaters.Cast<Component>().Concat(thieves))
        {
            Vector3 at = enemy.transform.position;
            // Adding half a cell before truncating rounds to the nearest cell: 10.56 gives 10.67 /
            // 0.22 = 48.5, so cell 48. Value 1 marks a tree cell.
            Assert.Equal(1, p.maphandler.map[(int)((at.x + 0.11) / 0.22), (int)((at.y + 0.11) / 0.22)]);
        }
        Assert.Equal((1f, 1f), (p.e.color.a, p.etxt.color.a));
        // Tool icons are dimmed to half opacity during the fight.
        Assert.All(new[] { p.UIaxe, p.UIhammer, p.UIfenceh, p.UIfencev, p.UIfield }, i => Assert.Equal(0.5f, i.color.a));
        Input.Hold("g");
        Play.Frames(2);
        // Holding G again mid-fight spawns nothing.
        Assert.Equal(14, Play.Live<cuuks>().Count + Play.Live<zaglis>().Count);
    }

    [Fact]
    public void SwingsKillAnEaterInTwoHitsAndAThiefInThreeEachCountedOnce()
    {
        playermovement p = Play.Fight(250);
        cuuks eater = Play.Live<cuuks>()[0];
        zaglis thief = Play.Live<zaglis>()[0];
        Input.Click();
        Play.Frames(1);
        Assert.True(p.woosh.isPlaying);
        // 250 money adds 10 thieves to the 10 eaters, so the counter starts at 20.
        Assert.Equal(("hit", 20), (p.plan.clip, p.enemies.enemies));
        Play.Strike(eater, thief);
        Assert.Equal((2, 4), (eater.health, thief.health));
        Play.Strike(eater, thief);
        Assert.Equal(19, p.enemies.enemies);
        Play.Strike(eater, thief);
        Assert.Equal(18, p.enemies.enemies);
        Play.Strike(eater, thief);
        // A fourth strike on dead enemies does not lower the count again.
        Assert.Equal(18, p.enemies.enemies);
        Assert.False(thief.thiscol.enabled);
        Play.Frames(42);
        Assert.True(thief != null);
        Play.Frames(10);
        // The thief is still there 42 frames after the last strike and gone by 52; destroyed Unity
        // objects compare equal to null.
        Assert.True(eater == null && thief == null);
    }

    [Fact]
    public void LastDeathPaysPerFieldAndGivesBackTheTool()
    {
        playermovement p = Play.Game();
        Input.Press("4");
        Play.Frames(1);
        // With zero money only eaters spawn.
        p.money = 0;
        Input.Press("g");
        Play.Frames(1);
        Component[] eaters = Play.Live<cuuks>().ToArray();
        Play.Strike(eaters);
        Play.Strike(eaters);
        Assert.True(p.enemies.money.isPlaying);
        Assert.Equal((0, 100, true, 3), (p.enemies.enemies, p.money, p.buildphase, p.weapon));
        // The fence icon is at full opacity again and the enemy counter is hidden.
        Assert.Equal((1f, 0f), (p.UIfencev.color.a, p.e.color.a));
    }
}
