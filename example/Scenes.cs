/*
 * Builds the two scenes the engine loads by index: Register puts BuildTitle at 0 and BuildGame at
 * 1 in Engine.scenes, which Engine.Start and SceneManager.LoadScene call after clearing the old
 * scene. Each builder creates objects straight into the scene and fills the scripts' public fields
 * by hand. Objects made with GameObject.Asset stay out of the scene as templates for cloning. The
 * title's fade, the player and the crosshair are kept in static fields so Program's status line
 * and the tests can reach the live scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the title (scene 0) and the game (scene 1) as a Unity scene would hold
/// them, with the scripts' public fields wired and blank art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each build overwrites these; after a scene change the objects of the old scene are destroyed
    /// and compare equal to null.
    /// </summary>
    public static fade Title;
    public static playermovement Player;
    public static crosshair Crosshair;

    public static void Register()
    {
        // Clearing first lets Register run again without appending builders, which would shift
        // every later scene index.
        Engine.scenes.Clear();
        Engine.scenes.Add(BuildTitle);
        Engine.scenes.Add(BuildGame);
    }

    static void BuildTitle()
    {
        Camera cam = MakeCamera();
        Title = new GameObject("fade").AddComponent<fade>();
        Title.cam = cam;
        Title.image = new GameObject("title").AddComponent<Image>();
    }

    static void BuildGame()
    {
        Camera cam = MakeCamera();
        GameObject house = new GameObject("house") { tag = "maja" };
        // Cells are 0.22 units wide, so 49.5 cells puts the house centre at 10.89, midway between
        // cells 49 and 50.
        house.transform.position = new Vector3(0.22f * 49.5f, 0.22f * 49.5f, -2f);
        Solid(house, 0.22f);

        generate map = new GameObject("map").AddComponent<generate>();
        map.treetype1 = Template("tree1");
        map.treetype2 = Template("tree2");
        map.treetype3 = Template("tree3");
        map.treetype4 = Template("tree4");
        map.treetype5 = Template("tree5");
        map.field = Template("field");
        map.wallh = Template("wallh");
        map.wallv = Template("wallv");
        // Instantiate copies only the components a template has at that moment, so these colliders
        // must be added before any wall is cloned. A template's collider is registered only when a
        // clone joins the scene.
        Solid(map.wallh, 0.11f);
        Solid(map.wallv, 0.11f);

        GameObject body = new GameObject("player");
        // Cell (52, 50) puts the player at (11.44, 11.0), two cells right of the house centre.
        body.transform.position = new Vector3(0.22f * 52, 0.22f * 50, -3f);
        Player = body.AddComponent<playermovement>();
        Player.player = Body(body);
        Solid(body, 0.08f);
        Player.plan = body.AddComponent<Animator>();
        Player.woosh = body.AddComponent<AudioSource>();
        Player.build = body.AddComponent<AudioSource>();
        Player.bre = body.AddComponent<AudioSource>();
        Player.attacklength = 300;
        Player.cam = cam;
        Player.maphandler = map;
        // The hit trigger sits 0.15 ahead of the player with radius 0.12. As a child it turns with
        // the player, so it stays in front whichever way the player faces.
        Player.hitterbox = Sensor(body, 0, 0.15f, 0.12f).AddComponent<hit>();
        Player.field = new GameObject("fieldcounter").AddComponent<fieldcounter>();
        Player.h = HudText("h");
        Player.m = HudText("m");
        Player.e = HudText("e");
        Player.etxt = HudText("etxt");
        Player.UIaxe = new GameObject("UIaxe").AddComponent<Image>();
        Player.UIhammer = new GameObject("UIhammer").AddComponent<Image>();
        Player.UIfenceh = new GameObject("UIfenceh").AddComponent<Image>();
        Player.UIfencev = new GameObject("UIfencev").AddComponent<Image>();
        Player.UIfield = new GameObject("UIfield").AddComponent<Image>();

        camfollow follow = cam.gameObject.AddComponent<camfollow>();
        follow.cam = cam;
        follow.player = Player.player;

        enemyhandler enemies = new GameObject("enemyhandler").AddComponent<enemyhandler>();
        enemies.player = Player;
        enemies.map = map;
        enemies.money = enemies.gameObject.AddComponent<AudioSource>();
        Player.enemies = enemies;
        // enemies.player is set above because Thief copies it into the thief's own player field.
        enemies.encuks = Eater(map, enemies);
        enemies.enzaglis = Thief(map, enemies);

        Crosshair = new GameObject("crosshair").AddComponent<crosshair>();
        Crosshair.cam = cam;
        Crosshair.player = Player;
        Crosshair.cross = new GameObject("cross");
        Crosshair.cross.AddComponent<SpriteRenderer>();
        Crosshair.highlight = new GameObject("highlight");
        Crosshair.high = Crosshair.highlight.AddComponent<SpriteRenderer>();
        // Sprites are bare named objects; the tests tell them apart by reference.
        Crosshair.krusts = new Sprite { name = "krusts" };
        Crosshair.wall = new Sprite { name = "wall" };
        Crosshair.Field = new Sprite { name = "Field" };
    }

    /// <summary>The crop eater, an inactive scene object that enemyhandler clones.</summary>
    static GameObject Eater(generate map, enemyhandler enemies)
    {
        GameObject o = new GameObject("cuuks") { tag = "cukulis" };
        cuuks c = o.AddComponent<cuuks>();
        c.maphandler = map;
        c.enemies = enemies;
        c.cuks = Body(o);
        c.thiscol = Capsule(o);
        c.anim = o.AddComponent<Animator>();
        c.aus = o.AddComponent<AudioSource>();
        c.deaths = o.AddComponent<AudioSource>();
        c.eats = o.AddComponent<AudioSource>();
        // The front trigger is 0.12 ahead and the side trigger 0.12 to the left, both radius 0.1.
        // They share the eater's body, so they report solids of other bodies but never the eater's
        // own capsule.
        Sensor(o, 0, 0.12f, 0.1f).AddComponent<frontcol>();
        Sensor(o, -0.12f, 0, 0.1f).AddComponent<sidecol>();
        // Inactive, so Engine never runs this template's scripts; Instantiate copies activeSelf,
        // so each clone also starts inactive.
        o.SetActive(false);
        return o;
    }

    /// <summary>The thief, an inactive scene object that enemyhandler clones.</summary>
    static GameObject Thief(generate map, enemyhandler enemies)
    {
        GameObject o = new GameObject("zaglis") { tag = "zags" };
        zaglis z = o.AddComponent<zaglis>();
        z.maphandler = map;
        z.player = enemies.player;
        z.enemies = enemies;
        z.zaglitis = Body(o);
        z.thiscol = Capsule(o);
        z.anim = o.AddComponent<Animator>();
        z.deaths = o.AddComponent<AudioSource>();
        z.stealss = o.AddComponent<AudioSource>();
        z.aus = o.AddComponent<AudioSource>();
        // The thief's only trigger is smaller than the eater's: radius 0.05, 0.12 ahead.
        Sensor(o, 0, 0.12f, 0.05f).AddComponent<stealtrig>();
        o.SetActive(false);
        return o;
    }

    static Camera MakeCamera()
    {
        GameObject o = new GameObject("Main Camera");
        // ScreenToWorldPoint adds the screen z to the camera's z, so a mouse point with z 0 comes
        // out at z -10.
        o.transform.position = new Vector3(0, 0, -10f);
        o.AddComponent<AudioListener>();
        return o.AddComponent<Camera>();
    }

    static GameObject Template(string name)
    {
        // Kept out of the scene, the template has no scripts run and no collider registered; only
        // its clones join.
        GameObject o = GameObject.Asset(name);
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static Text HudText(string name) => new GameObject(name).AddComponent<Text>();

    static Rigidbody2D Body(GameObject o)
    {
        Rigidbody2D b = o.AddComponent<Rigidbody2D>();
        // Drag 10 scales velocity by 1 / (1 + 10 × 0.02) = 1/1.2 each physics step.
        b.drag = 10;
        return b;
    }

    /// <summary>
    /// This is a non-trigger circle. On an object without a Rigidbody2D, such as the house or a
    /// wall, it acts as a wall that bodies cannot step into. On the player it is the body's own
    /// solid.
    /// </summary>
    static void Solid(GameObject o, float radius) => o.AddComponent<Collider2D>().radius = radius;

    static CapsuleCollider2D Capsule(GameObject o)
    {
        CapsuleCollider2D c = o.AddComponent<CapsuleCollider2D>();
        // The capsule is a solid, not a trigger, so the enemy is stopped by walls and is seen by
        // other bodies' triggers.
        c.radius = 0.06f;
        return c;
    }

    /// <summary>A child trigger at (x, y) in its parent's frame: ahead is +y, left is -x.</summary>
    static GameObject Sensor(GameObject parent, float x, float y, float radius)
    {
        GameObject o = new GameObject(parent.name + " sensor");
        o.transform.parent = parent.transform;
        // localPosition is measured in the parent's turned frame, so the offset rotates with the
        // parent's z angle.
        o.transform.localPosition = new Vector3(x, y, 0);
        Collider2D c = o.AddComponent<Collider2D>();
        c.radius = radius;
        // As a trigger it never blocks movement and only reports entering and leaving solids.
        c.isTrigger = true;
        return o;
    }
}
