/*
 * Builds the shared game components on hand-made objects, steps the engine frame by frame and
 * checks what each one does: tile pools and factories, bezier path sampling, the slingshot bumper,
 * the hole and the breakable line, and the popup and particle animations. Frame and Frames move
 * time in fixed steps of a 60th of a second. Child and Tile assemble hierarchies and registered
 * prefabs. Ball and Mouse build a bumper whose input is given in world coordinates. Each test
 * builds its objects and sets their fields before its first Engine.Step.
 */
using System.Collections.Generic;
using Assets.Main.src.game;
using Assets.Main.src.game.tenGame;
using UnityEngine;
using Xunit;

/// <summary>
/// The studio's shared components on objects built as such a game's scene would hold them.
/// </summary>
public class ComponentTests : Player
{
    const float Frame = 1f / 60;

    /// <summary>
    /// Steps whole frames until the time is covered. The 1e-4 margin keeps float drift from adding
    /// a frame, so 0.1 s gives exactly six steps: t reaches 6/60, which is not below 0.0999.
    /// </summary>
    static void Frames(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += Frame)
        {
            Engine.Step(Frame);
        }
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Registering the tile as a prefab under its path takes it out of the scene roots, so only its
    /// clones take part in play; the factories load tiles by these paths.
    /// </summary>
    static GameObject Tile<T>(string path) where T : TileItem, new()
    {
        GameObject tile = new GameObject(path);
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<T>();
        Resources.Register(path, tile);
        return tile;
    }

    [Fact]
    public void PoolsKeepTilesByTypeAndFactoriesReuseOrLoadThem()
    {
        Pool pool = new GameObject("Pool").AddComponent<Pool>();
        PoolHex poolHex = new GameObject("PoolHex").AddComponent<PoolHex>();
        Tile<TileItem>("Tiles/Tile1");
        Tile<TileItem>("Tiles/Tile3");
        Tile<TileItemHex>("TilesHex/HexTile1");
        // After one step both pool objects are inactive, so tiles parented under them are out of
        // play.
        Engine.Step(Frame);
        Assert.False(pool.gameObject.activeSelf);
        Assert.False(poolHex.gameObject.activeSelf);

        // The pool is still empty here, so both tiles are new clones.
        TileItem first = TileFactory._getNewTile(3);
        TileItem second = TileFactory._getNewTile(3);
        Assert.Equal(3, first._tileType);
        first.transform.position = new Vector3(5, 5, 0);
        first._alpha = 0.2f;
        // Pushing reparents each tile to the pool and moves it to the origin. Type 3 is then
        // available and type 4 is not.
        pool._push(first);
        pool._push(second);
        Assert.Same(pool.transform, first.transform.parent);
        Assert.Equal(Vector3.zero, first.transform.position);
        Assert.True(pool._hasType(3));
        Assert.False(pool._hasType(4));

        // The factory reuses the first pushed tile before the second and brings its alpha back
        // from 0.2 to 1; the other tile is then popped directly.
        Assert.Same(first, TileFactory._getNewTile(3));
        Assert.Equal(1, first.GetComponent<SpriteRenderer>().color.a);
        Assert.Same(second, pool._pop(3));
        // No prefab is registered for type 99, so the factory falls back to Tiles/Tile1 and still
        // tags the clone with 99.
        TileItem fallback = TileFactory._getNewTile(99);
        Assert.Equal("Tiles/Tile1(Clone)", fallback.name);
        Assert.Equal(99, fallback._tileType);

        // Hex tiles have their own factory and pool, with TilesHex/HexTile1 as the clone source
        // for type 40.
        TileItemHex hex = TileFactoryHex._getNewTile(40);
        Assert.Equal("TilesHex/HexTile1(Clone)", hex.name);
        Assert.Equal(40, hex._tileType);
        poolHex._push(hex);
        Assert.Same(hex, TileFactoryHex._getNewTile(40));
    }

    [Fact]
    public void PolyBezierSamplesTheChainIntoWaypointsAndALine()
    {
        GameObject go = new GameObject("Path");
        LineRenderer line = go.AddComponent<LineRenderer>();
        PolyBezier path = go.AddComponent<PolyBezier>();
        path._minWaypointDistance = 2;
        // Seven points form two straight cubic segments, (0,0) to (300,0) and (300,0) to
        // (300,300), so the exact length is 600. Sampled chords can fall slightly short, hence the
        // 598 to 600 range, and distance 300 lands at the corner.
        path.bezier._controlPoints = new List<Vector3>
        {
            new Vector3(0, 0), new Vector3(100, 0), new Vector3(200, 0), new Vector3(300, 0),
            new Vector3(300, 100), new Vector3(300, 200), new Vector3(300, 300)
        };
        Engine.Step(Frame);

        Assert.Equal(Vector3.zero, path._waypoints[0]);
        Assert.True(Vector3.Distance(new Vector3(300, 300), path._waypoints[path._waypoints.Count - 1]) < 2);
        for (int i = 1; i < path._waypoints.Count; i++)
        {
            Assert.True(Vector3.Distance(path._waypoints[i - 1], path._waypoints[i]) >= 2);
        }
        Assert.InRange(path._length(), 598, 600);
        Assert.True(Vector3.Distance(new Vector3(300, 0), path._getPosition(300)) < 3);
        Assert.True(Vector3.Distance(new Vector3(300, 150), path._waypoints[path._getNearestWaypoint(new Vector3(320, 150))]) < 2);
        // The line renderer gets 300 vertices, starting at the first waypoint, and a width of 35.
        Assert.Equal(300, line.positionCount);
        Assert.Equal(35, line.startWidth);
        Assert.Equal(path._waypoints[0], line.GetPosition(0));
    }

    /// <summary>
    /// A camera is created so Camera.main exists for the 720 by 1080 mapping that Mouse assumes.
    /// The loader starts hidden, and the pointer gets its line and arrow children.
    /// </summary>
    static Bumper Ball(float radius)
    {
        new GameObject("Camera").AddComponent<Camera>();
        GameObject ball = new GameObject("Bumper");
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = radius;
        Bumper bumper = ball.AddComponent<Bumper>();
        bumper.LoaderSprite = Child("Loader", ball);
        bumper.LoaderSprite.SetActive(false);
        bumper.PointerSprite = Child("Pointer", ball);
        Pointer pointer = bumper.PointerSprite.AddComponent<Pointer>();
        pointer.PointerLine = Child("PointerLine", bumper.PointerSprite);
        pointer.PointerArrow = Child("PointerArrow", bumper.PointerSprite);
        return bumper;
    }

    /// <summary>World (x, y) as a mouse position on the 720 by 1080 screen.</summary>
    static void Mouse(float x, float y)
    {
        // This inverts the stub camera's ScreenToWorldPoint with the camera at the origin:
        // Mouse(10, 0) becomes screen (370, 540), which maps back to world (10, 0).
        Input.mousePosition = new Vector3(x + 360, y + 540, 0);
    }

    [Fact]
    public void SlingshotShootsAwayFromTheReleaseWithACappedForce()
    {
        Bumper ball = Ball(40);
        Engine.Step(Frame);
        Assert.True(ball.LoaderSprite.activeSelf);

        // This first drag is only 25 units, from (10,0) to (35,0), and the ball is still at rest
        // 0.1 s later.
        Mouse(10, 0);
        Input.PressMouseButton();
        Engine.Step(Frame);
        Mouse(35, 0);
        Input.ReleaseMouseButton();
        Frames(0.1f);
        Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);

        // This press at (0,40) is dragged 340 units down and the ball moves up. The expected
        // speed, 150 × 500 / 60 = 1250, does not grow with the 340-unit pull.
        Mouse(0, 40);
        Input.PressMouseButton();
        Engine.Step(Frame);
        Mouse(0, -300);
        Engine.Step(Frame);
        Assert.True(ball.PointerSprite.activeSelf);
        Input.ReleaseMouseButton();
        Engine.Step(Frame);
        Engine.Step(Frame);
        Assert.Equal(new Vector2(0, 150 * 500 * Frame).y, ball.GetComponent<Rigidbody2D>().velocity.y, 1);
        Assert.False(ball.PointerSprite.activeSelf);
        Assert.False(ball.LoaderSprite.activeSelf);
    }

    [Fact]
    public void HoleCatchesASlowBallAndAHitBumperLineBreaks()
    {
        Bumper ball = Ball(20);
        GameObject hole = new GameObject("Hole");
        hole.transform.position = new Vector3(0, 200, 0);
        hole.AddComponent<CircleCollider2D>().radius = 30;
        hole.GetComponent<CircleCollider2D>().isTrigger = true;
        Hole catcher = hole.AddComponent<Hole>();
        catcher.Borders = Child("Borders", hole);
        catcher.Borders.SetActive(false);
        GameObject line = new GameObject("BumperLine");
        line.transform.position = new Vector3(0, 100, 0);
        line.AddComponent<BoxCollider2D>().size = new Vector2(200, 10);
        line.AddComponent<BumperLine>();
        Engine.Step(Frame);

        // At 600 upward, the radius-20 ball reaches the line at y 100 within 0.2 s. The line
        // object is destroyed, so its Unity bool check is false, and the ball bounces back.
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 600);
        Frames(0.2f);
        Assert.False(line);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y < 0);

        // The ball is placed at rest 10 units from the hole's centre, inside its radius of 30, and
        // is caught on the next frame.
        ball.transform.position = new Vector3(0, 190, 0);
        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Engine.Step(Frame);
        Assert.True(catcher.Borders.activeSelf);
        Assert.True(ball._spadlaDoDiery);
        // After 0.6 s the ball sits at local z -1, scaled to 0.9, and the hole's borders are
        // hidden again.
        Frames(0.6f);
        Assert.Equal(new Vector3(0, 0, -1), ball.transform.localPosition);
        Assert.Equal(new Vector3(0.9f, 0.9f, 1), ball.transform.localScale);
        Assert.False(catcher.Borders.activeSelf);
    }

    [Fact]
    public void PopupFadeInScalesUpAndParticlesDriftAndWrap()
    {
        GameObject popup = new GameObject("Popup");
        popup.AddComponent<PopupFadeIn>();
        GameObject particles = new GameObject("Particles");
        particles.AddComponent<ParticleHelper>();
        GameObject image = Child("Particle", particles);
        image.AddComponent<UnityEngine.UI.Image>();
        Engine.Step(Frame);
        Assert.InRange(image.transform.localPosition.x, -300, 299);
        Assert.InRange(image.transform.localPosition.y, -428, 428);

        // Halfway through, the popup is still growing; after one second it rests at full scale.
        Frames(0.5f);
        Assert.InRange(popup.transform.localScale.x, 0.5f, 1.2f);
        Frames(0.5f);
        Assert.Equal(Vector3.one, popup.transform.localScale);

        // Each frame a particle rises 0.1. One above 450 wraps to the bottom, so 451 becomes
        // -449.9.
        image.transform.localPosition = new Vector3(0, 100, 0);
        Engine.Step(Frame);
        Assert.Equal(100.1f, image.transform.localPosition.y, 3);
        image.transform.localPosition = new Vector3(0, 451, 0);
        Engine.Step(Frame);
        Assert.Equal(-449.9f, image.transform.localPosition.y, 3);
    }
}
