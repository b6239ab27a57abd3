using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BuildPhaseTests
{
    [Fact]
    public void TitleFadesAndAnyKeyStartsTheGame()
    {
        Scenes.Register();
        Engine.Start(0);
        Play.Frames(1);
        // Alpha falls by 0.01 a frame: 0.99 after one frame, 0 after 100. The next 50 frames bring
        // it back up to 0.5.
        Assert.Equal(0.99f, Scenes.Title.image.color.a, 4);
        Play.Frames(99);
        Assert.Equal(0f, Scenes.Title.image.color.a, 4);
        Play.Frames(50);
        Assert.Equal(0.5f, Scenes.Title.image.color.a, 4);
        // A pressed key counts for one frame. The scene change it triggers takes effect at the end
        // of that frame, so scene 1 is loaded after a single frame.
        Input.Press("x");
        Play.Frames(1);
        Assert.Equal(1, Engine.scene);
        Assert.NotNull(Scenes.Player);
    }

    [Fact]
    public void MapIsForestWithAClearedCentreAndOneField()
    {
        generate map = Play.Game().maphandler;
        int trees = 0;
        var kinds = new HashSet<string>();
        for (int x = 0; x < 100; x++)
            for (int y = 0; y < 100; y++)
                if (map.map[x, y] == 1)
                {
                    trees++;
                    kinds.Add(map.structures[x, y].name);
                }
        // Between 92% and 96% of the 10 000 cells are trees, and all five tree templates appear,
        // told apart by clone name.
        Assert.InRange(trees, 9200, 9600);
        Assert.Equal(5, kinds.Count);
        for (int x = 45; x < 55; x++)
            for (int y = 45; y < 55; y++)
            {
                // In the centre block 45–54, cell (48, 48) is the one field (2, with a structure)
                // and cells 49–50 are the house (5, no structure). The rest is cleared (0).
                int expected = x == 48 && y == 48 ? 2 : x >= 49 && x <= 50 && y >= 49 && y <= 50 ? 5 : 0;
                Assert.Equal(expected, map.map[x, y]);
                Assert.Equal(expected == 2, map.structures[x, y] != null);
            }
        // Each field is listed by a key built from its cell; (48, 48) gives "48048".
        Assert.Equal(new[] { "48048" }, map.fields);
    }

    [Fact]
    public void KeysMoveThePlayerWhoFacesItsWayAndComesToRest()
    {
        playermovement p = Play.Game();
        Input.Hold("d");
        Play.Frames(2);
        // Speed is 0.5 per axis and is not scaled down on the diagonal. The angle is -90 facing +x
        // and -45 facing up and right.
        Assert.Equal(new Vector3(0.5f, 0, 0), p.player.velocity);
        Assert.Equal(-90f, p.transform.eulerAngles.z, 3);
        Assert.Equal(1f, p.plan.speed, 4);
        Input.Hold("w");
        Play.Frames(1);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), p.player.velocity);
        Assert.Equal(-45f, p.transform.eulerAngles.z, 3);
        Input.Release("d");
        Input.Release("w");
        // These frames give drag time to stop the body. 0.5 shrinks by 1.2 each step and drops
        // under the 0.01 rest speed after 22 steps (0.5 / 1.2^22 ≈ 0.009), so the next 5 frames
        // leave the position unchanged.
        Play.Frames(50);
        Vector3 at = p.transform.position;
        Play.Frames(5);
        Assert.Equal(at, p.transform.position);
        // At rest the animation is held at the start of "move".
        Assert.Equal(("move", 0f), (p.plan.clip, p.plan.normalizedTime));
    }

    [Fact]
    public void TheHouseStopsAPlayerWalkingIntoIt()
    {
        playermovement p = Play.Game();
        Input.Hold("a");
        Play.Frames(100);
        Vector3 at = p.transform.position;
        // The house centre is 10.89 and the two radii add to 0.30, so the player cannot get left
        // of 11.19. The last step taken may leave it slightly short of that.
        Assert.InRange(at.x, 11.16f, 11.2f);
        Assert.Equal(11f, at.y, 4);
    }

    [Fact]
    public void CameraSitsAQuarterOfTheWayToTheMouse()
    {
        playermovement p = Play.Game();
        Input.mousePosition = new Vector3(650, 120, 0);
        Vector3 mouse = p.cam.ScreenToWorldPoint(Input.mousePosition), at = p.transform.position;
        Play.Frames(1);
        Vector3 cam = p.cam.transform.position;
        // The camera lands a quarter of the way from the player to the mouse point, (3·player +
        // mouse) / 4 on each axis, and keeps z at -10.
        Assert.Equal((3 * at.x + mouse.x) / 4, cam.x, 4);
        Assert.Equal((3 * at.y + mouse.y) / 4, cam.y, 4);
        Assert.Equal(-10f, cam.z);
        Assert.True(p.cam.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void CrosshairFollowsTheMouseAndTheHighlightShowsTheTool()
    {
        playermovement p = Play.Game();
        crosshair c = Scenes.Crosshair;
        Play.Aim(53, 47);
        Vector3 mouse = p.cam.ScreenToWorldPoint(Input.mousePosition);
        Assert.Equal(new Vector3(mouse.x, mouse.y, -6f), c.cross.transform.position);
        // The cross follows the exact mouse point, while the highlight snaps to the centre of cell
        // (53, 47); both sit at z -6.
        Assert.Equal(new Vector3(0.22f * 53, 0.22f * 47, -6f), c.highlight.transform.position);
        // Keys 1–5 pick tools 0–4. The first two show krusts, the two fences show wall at 0 and 90
        // degrees, and the last shows Field.
        var expected = new (Sprite, float)[] { (c.krusts, 0), (c.krusts, 0), (c.wall, 0), (c.wall, 90), (c.Field, 0) };
        for (int tool = 0; tool < 5; tool++)
        {
            Input.Press((tool + 1).ToString());
            Play.Frames(1);
            Assert.Equal(expected[tool], (c.high.sprite, c.highlight.transform.eulerAngles.z));
        }
        Input.Press("g");
        Play.Frames(1);
        // After g the highlight goes to a fixed point at negative coordinates, off the map.
        Assert.Equal(new Vector3(-1.66f, -1.22f, -6f), c.highlight.transform.position);
    }

    [Fact]
    public void KeysPickToolsOnlyWhileBuilding()
    {
        playermovement p = Play.Game();
        Input.Press("3");
        Play.Frames(1);
        // Key 3 selects tool index 2 and raises its icon to alpha 1, while the others stay at 0.5.
        Assert.Equal(2, p.weapon);
        Assert.Equal(new[] { 0.5f, 0.5f, 1f, 0.5f, 0.5f }, Alphas(p));
        Input.Press("g");
        Play.Frames(1);
        Input.Press("1");
        Play.Frames(1);
        Assert.Equal(2, p.weapon);
        // After g the number keys no longer change the tool, and every icon is dimmed.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f }, Alphas(p));
    }

    static float[] Alphas(playermovement p) =>
        new[] { p.UIaxe.color.a, p.UIhammer.color.a, p.UIfenceh.color.a, p.UIfencev.color.a, p.UIfield.color.a };

    static int TreeLeftOfTheClearing(generate map)
    {
        // Starts just left of the cleared band 45–54 and walks left along row 50; with about 94%
        // of cells trees, a tree is near.
        int x = 44;
        while (map.map[x, 50] != 1) x--;
        return x;
    }

    [Fact]
    public void ToolsCutBuildAndRemoveForTheirPrice()
    {
        playermovement p = Play.Game();
        generate map = p.maphandler;
        int tree = TreeLeftOfTheClearing(map);
        // From the starting 250, cutting with the first tool leaves 200 and a horizontal wall
        // costs 100. A field costs 150 (500 down to 350). The hammer removes a field or wall with
        // no refund and drops the field's key.
        Play.ClickCell(tree, 50);
        Assert.Equal((0, 200), (map.map[tree, 50], p.money));
        Input.Press("3");
        Play.ClickCell(53, 52);
        Assert.Equal((3, 100, "wallh(Clone)"), (map.map[53, 52], p.money, map.structures[53, 52].name));
        p.money = 500;
        Input.Press("5");
        Play.ClickCell(52, 52);
        Assert.Equal(new[] { "48048", "52052" }, map.fields);
        Assert.Equal(350, p.money);
        Input.Press("2");
        Play.ClickCell(52, 52);
        Assert.Equal((0, 350), (map.map[52, 52], p.money));
        Assert.Equal(new[] { "48048" }, map.fields);
        Play.ClickCell(53, 52);
        Assert.Equal(0, map.map[53, 52]);
    }

    [Fact]
    public void RefusedCellsAndShortMoneyChangeNothing()
    {
        playermovement p = Play.Game();
        generate map = p.maphandler;
        int tree = TreeLeftOfTheClearing(map);
        // Each of these clicks is refused: the first tool on an empty cell and on the field, the
        // hammer on a tree and on the house, a fence on a tree. Money stays at 250.
        Play.ClickCell(53, 53);
        Play.ClickCell(48, 48);
        Input.Press("2");
        Play.ClickCell(tree, 50);
        Play.ClickCell(50, 50);
        Input.Press("3");
        Play.ClickCell(tree, 50);
        Assert.Equal((1, 2, 5, 250), (map.map[tree, 50], map.map[48, 48], map.map[50, 50], p.money));
        // 149 is one short of a field's 150, so nothing is built and nothing is spent.
        p.money = 149;
        Input.Press("5");
        Play.ClickCell(53, 53);
        Assert.Equal((0, 149), (map.map[53, 53], p.money));
        Assert.Single(map.fields);
    }

    [Fact]
    public void HudShowsHealthMoneyAndEnemies()
    {
        playermovement p = Play.Game();
        // The HUD starts at health 100, money 250 and 0 enemies, and a changed money value shows
        // after one frame.
        Assert.Equal(("100", "250", "0"), (p.h.text, p.m.text, p.e.text));
        p.money = 7;
        Play.Frames(1);
        Assert.Equal("7", p.m.text);
    }

    [Fact]
    public void FieldCounterCountsUpFromZero()
    {
        fieldcounter counter = Play.Game().field;
        // The counter starts at 0 and each add raises it by one.
        Assert.Equal(0, counter.Fields);
        counter.add();
        Assert.Equal(1, counter.Fields);
    }
}
