/*
 * Exercises single enemies in a started fight by moving them to chosen cells, advancing frames
 * through Play and asserting on clips, rotation, positions and money. Cell coordinates become
 * world units at 0.22 per cell. LoneEater isolates one eater by starting with zero money and
 * parking every other eater at the origin. Thief tests start with 25 money and expect exactly one
 * thief.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>Starts a fight with no thieves, keeps one eater at cell (x, y) and sends the others to the far corner.</summary>
    static cuuks LoneEater(int x, int y)
    {
        // Zero money means no thieves spawn, only eaters.
        Play.Fight(0);
        var eaters = Play.Live<cuuks>();
        foreach (cuuks other in eaters) other.transform.position = new Vector3(0, 0, -2);
        // Cell 48 becomes x = 10.56. Z stays at -2, the depth every enemy here is given.
        eaters[0].transform.position = new Vector3(0.22f * x, 0.22f * y, -2);
        return eaters[0];
    }

    [Fact]
    public void AnEaterWalksToTheFieldEatsItInThreeSecondsThenHeadsForTheHouse()
    {
        cuuks eater = LoneEater(48, 45);
        generate map = eater.maphandler;
        int frame = 0, arrived = -1;
        // Stops after 400 frames or as soon as no field is left.
        for (; frame < 400 && map.fields.Count > 0; frame++)
        {
            Play.Frames(1);
            // Marks the first frame the eating clip plays.
            if (arrived < 0 && eater.anim.clip == "eed") arrived = frame;
        }
        Assert.True(eater.eats.isPlaying);
        // The eating takes 150 to 152 frames, the three seconds of the test's name.
        Assert.InRange(frame - arrived, 150, 152);
        Assert.True(map.map[48, 48] == 0 && map.structures[48, 48] == null);
        Play.Frames(2);
        Vector3 to = new Vector3(0.22f * 49, 0.22f * 49, 0) - eater.transform.position;
        // Two frames on, the velocity must point at cell (49, 49), to two decimal places.
        Assert.Equal(Math.Atan2(to.y, to.x), Math.Atan2(eater.cuks.velocity.y, eater.cuks.velocity.x), 2);
    }

    [Fact]
    public void ATurningEaterTriesTheStraightPathAfterASecondThenEveryThree()
    {
        cuuks eater = LoneEater(48, 30);
        Play.Frames(1);
        eater.fronttrig();
        Play.Frames(45);
        // Forty-five frames after the trigger the eater is still turned.
        Assert.Equal(-315f, eater.transform.eulerAngles.z, 3);
        Play.Frames(10);
        // By frame 56 it has tried the straight path again.
        Assert.Equal(0f, eater.transform.eulerAngles.z, 3);
        eater.fronttrig();
        Play.Frames(140);
        Assert.NotEqual(0f, eater.transform.eulerAngles.z);
        Play.Frames(12);
        // After the second trigger it stays turned for 140 frames and is straight again by frame
        // 152.
        Assert.Equal(0f, eater.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void AFenceStopsAnEaterThatTurnsAndGoesAroundIt()
    {
        cuuks eater = LoneEater(48, 45);
        generate map = eater.maphandler;
        // The fence sits on cell 47, between the eater on 45 and the field on 48.
        map.addwallh(48, 47);
        Vector3 fence = map.structures[48, 47].transform.position;
        bool turned = false;
        for (int frame = 0; frame < 600 && map.fields.Count > 0; frame++)
        {
            float before = eater.transform.eulerAngles.z;
            Play.Frames(1);
            // Counts any frame where the heading dropped by exactly 7 degrees as a turn.
            turned |= Math.Abs(eater.transform.eulerAngles.z - before + 7) < 0.001;
            Vector3 d = eater.transform.position - fence;
            // The eater never comes within 0.17 of the fence's centre.
            Assert.True(Math.Sqrt(d.x * d.x + d.y * d.y) >= 0.17 - 0.001);
        }
        Assert.True(turned);
        Assert.Empty(map.fields);
    }

    [Fact]
    public void AThiefStopsAtTheHouseAndSteals10EachSecondUntilItDies()
    {
        playermovement p = Play.Fight(25);
        zaglis thief = Play.Live<zaglis>().Single();
        thief.transform.position = new Vector3(0.22f * 50, 0.22f * 53, -2);
        // Waits until the first theft.
        for (int frame = 0; frame < 300 && p.money == 25; frame++) Play.Frames(1);
        Vector3 at = thief.transform.position;
        Assert.Equal(15, p.money);
        // Each further theft comes 51 frames later.
        Play.Frames(51);
        Assert.Equal(5, p.money);
        Play.Frames(51);
        Assert.Equal(-5, p.money);
        // The thief does not move while stealing.
        Assert.Equal(at, thief.transform.position);
        Play.Strike(thief);
        Play.Strike(thief);
        Play.Strike(thief);
        Play.Frames(100);
        // Three strikes kill it, so no more money is taken.
        Assert.Equal(-5, p.money);
    }

    [Fact]
    public void AThiefKilledJustShortOfTheHouseCoastsIntoItAndStillVanishes()
    {
        playermovement p = Play.Fight(25);
        zaglis thief = Play.Live<zaglis>().Single();
        thief.transform.position = new Vector3(0.22f * 50, 0.22f * 53, -2);
        // Walking south, its steal sensor is 0.12 ahead; stop when it is 0.02 short of the house.
        Vector3 d;
        do
        {
            Play.Frames(1);
            d = thief.transform.position - new Vector3(0.22f * 49.5f, 0.22f * 49.5f + 0.12f, -2);
        } while (Math.Sqrt(d.x * d.x + d.y * d.y) > 0.22 + 0.05 + 0.02);
        // Killed before it can steal; it must still disappear without taking money.
        thief.reducehp(6);
        Play.Frames(100);
        Assert.Empty(Play.Live<zaglis>());
        Assert.Equal(25, p.money);
    }
}
