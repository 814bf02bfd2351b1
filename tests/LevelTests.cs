/*
 * Builds small scenes, or loads one of the example's own, to check walking, jumping, shooting,
 * bullets, buttons, butter, kill volumes, goals and colour swaps. Each test hands Host.Load a
 * builder, which runs when the load frame builds the scene. The builder sets the static fields
 * below, so they are replaced whenever the scene is rebuilt. Tests then run frames by count or by
 * simulated seconds. They check positions, velocities, active flags, logged sounds, and whether
 * objects were destroyed, which Unity's Object truth test reports as false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Assigned inside scene builders rather than in the tests, so after a reload they name the
    /// rebuilt objects, while a copy kept in a local shows what was destroyed.
    /// </summary>
    static GameObject foot, head, gunPoint, level, winZone, hint, tutorial, block, platform, circle, triangle;

    static void Ground() => Scenes.Box("Ground", 0, -0.5f, 100, 1);

    /// <summary>
    /// KillZ sits at y -5 and KillY at y 10, which is why the kill test moves the feet to -6 and
    /// 11.
    /// </summary>
    static void Feet()
    {
        Ground();
        Scenes.Make("KillZ", 0, -5, "KillZVolume");
        Scenes.Make("KillY", 0, 10, "KillYVolume");
        Scenes.Box("Butter", 0, 0, 6, 0.2f, trigger: true).AddComponent<ButterLogic>();
        foot = Scenes.Foot(0, 0.25f);
    }

    /// <summary>
    /// The gun point is placed half a unit right of the head and one unit above it, and its
    /// transform is handed to the head; the shooting test checks that the bullet appears at its x.
    /// </summary>
    static GameObject Head(float x, float y)
    {
        gunPoint = Scenes.Make("GunPoint", x + 0.5f, y + 1);
        return head = Scenes.Head(x, y, gunPoint.transform);
    }

    static Vector2 Velocity(GameObject go) => go.GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Counts only instantiated bullets by the clone suffix that Instantiate adds, leaving out the
    /// bullet template itself.
    /// </summary>
    static GameObject[] Clones() => Scenes.Loaded().Where(g => g.name == "Bullet(Clone)").ToArray();

    static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();
    }

    [Fact]
    public void FeetWalkRightMoreSlowlyOnButter()
    {
        Host.Load(0, Feet);
        Input.axes["Horizontal"] = 1;
        // After 0.6 s of full right input the feet are still on the butter, where speed stays near
        // 4; a further second carries them off it, where speed reaches 6 to 8.
        Host.Run(0.6f);
        var logic = foot.GetComponent<FootLogic>();
        Assert.True(logic.isTouchingButter);
        Assert.InRange(Velocity(foot).x, 3.5f, 4.01f);
        Host.Run(1f);
        Assert.False(logic.isTouchingButter);
        Assert.InRange(Velocity(foot).x, 6f, 8.01f);
        // Checking y to three decimals shows that walking never lifts the feet off the ground.
        Assert.Equal(0.25f, foot.transform.position.y, 3);
    }

    [Fact]
    public void FeetJumpTurnSidewaysAndRecoilAgainstTheirFacing()
    {
        Host.Load(0, Feet);
        Host.Run(0.1f);
        // W lifts the feet above one unit within 0.1 s, and two seconds is enough to land back at
        // the resting height.
        Press(KeyCode.W);
        Host.Run(0.1f);
        Assert.True(foot.transform.position.y > 1);
        Host.Run(2);
        Assert.Equal(0.25f, foot.transform.position.y, 3);

        var body = Scenes.Find("FootBody");
        // Each S press turns the body: the first points its right axis straight up, the second
        // points it back to the right.
        Press(KeyCode.S);
        Assert.Equal(1, body.transform.right.y, 3);
        Press(KeyCode.S);
        Assert.Equal(1, body.transform.right.x, 3);

        // Facing right, the shot's recoil pushes the feet left at more than 5 units/s.
        Press(KeyCode.Space);
        Assert.True(Velocity(foot).x < -5);
    }

    [Fact]
    public void FeetBelowKillZOrAboveKillYReloadTheScene()
    {
        // One value below KillZ and one above KillY; each pass loads a fresh scene.
        foreach (float y in new[] { -6f, 11f })
        {
            Host.Load(0, Feet);
            var old = foot;
            old.transform.position = new Vector3(0, y, 0);
            PlayerLoop.RunFrame();
            // A single frame is enough: the old feet are destroyed and the builder has run again,
            // so foot now names new feet at their start height.
            Assert.False(old);
            Assert.Equal(0.25f, foot.transform.position.y);
        }
    }

    [Fact]
    public void HeadShootsWithRecoilAndSidewaysOnlyUnderSomething()
    {
        // The ceiling stands over x 10, away from the head at x 0, so it is overhead only after
        // the head is moved there.
        Host.Load(0, () => { Ground(); Scenes.Box("Ceiling", 10, 1.5f, 4, 1); Head(0, 0.25f); });
        Host.Run(0.1f);
        Press(KeyCode.Space);
        var bullet = Assert.Single(Clones());
        Assert.Equal(gunPoint.transform.position.x, bullet.transform.position.x);
        // The recoil pushes the head left, away from the gun point on its right.
        Assert.True(Velocity(head).x < -5);

        Press(KeyCode.S);
        Assert.Equal(1, head.transform.right.y, 3);
        // By this time the first bullet has expired, so an empty list after the press means the
        // sideways shot in the open fired nothing.
        Host.Run(0.6f);
        Press(KeyCode.Space);
        Assert.Empty(Clones());
        // Moved under the ceiling, the head fires the same sideways shot.
        head.transform.position = new Vector3(10, 0.25f, 0);
        PlayerLoop.RunFrame();
        Press(KeyCode.Space);
        Assert.Single(Clones());
    }

    [Fact]
    public void BulletsFlyUpBreakBlocksAndGoOnTouchingAnythingButAPlayerOrAfterALittle()
    {
        Host.Load(0, () =>
        {
            block = Scenes.Box("Block", 0, 2, tag: "DestroyableBlock");
            Scenes.Box("Player", 5, 2, tag: "Player");
            foreach (float x in new[] { 0f, 5, 10 })
                Object.Instantiate(Scenes.Bullet, new Vector3(x, 0, 0), Quaternion.Euler(0, 0, 0));
        });
        // The block sits above the bullet at x 0 and the player above the one at x 5; the bullet
        // at x 10 has nothing over it.
        Host.Run(0.3f);
        Assert.False(block);
        // The x 0 bullet ended with the block, and the x 5 one passed through the player; the x 10
        // one climbed 3 units in 0.3 s.
        var left = Clones();
        Assert.Equal(new[] { 5f, 10 }, left.Select(b => b.transform.position.x));
        Assert.Equal(3, left[1].transform.position.y, 3);
        // By 0.7 s in all, every bullet has expired.
        Host.Run(0.4f);
        Assert.Empty(Clones());
    }

    [Fact]
    public void ShotButtonSlidesThePlatformToTheEndMarker()
    {
        Host.Load(0, () =>
        {
            var button = Scenes.Box("Button", 0, 2, trigger: true);
            button.AddComponent<AudioSource>();
            platform = Scenes.Box("Platform", 5, 0);
            Scenes.Set(button.AddComponent<ButtonBase>(), ("m_movingPlatform", platform),
                ("m_startTransform", Scenes.Make("Start", 5, 0).transform), ("m_endTransform", Scenes.Make("End", 5, 3).transform));
            Object.Instantiate(Scenes.Bullet, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        });
        // The bullet below the button hits it. By 0.5 s the platform is partway from Start at y 0
        // to End at y 3, and by 1.2 s it rests exactly on End.
        Host.Run(0.5f);
        Assert.Contains("sound: ShootButton", Host.Log.ToString());
        Assert.InRange(platform.transform.position.y, 1, 2);
        Host.Run(0.7f);
        Assert.Equal(3, platform.transform.position.y);
    }

    [Fact]
    public void ButterStopsAFallingHead()
    {
        Host.Load(0, () => { Scenes.Box("Butter", 0, 1, 4, 0.5f, trigger: true).AddComponent<ButterLogic>(); Head(0, 3); });
        int frames = 0;
        // Stops once the head's vertical speed is zero. The 100-frame cap means a head that never
        // stops fails the range check instead of looping forever.
        do PlayerLoop.RunFrame(); while (Velocity(head).y != 0 && ++frames < 100);
        Assert.InRange(head.transform.position.y, 1, 1.6f);
    }

    [Fact]
    public void DrillBreaksABlockItRunsInto()
    {
        // With no builders given, Host.Load keeps the example's registered scenes and loads build
        // index 2, which holds a block named Block.
        Host.Load(2);
        block = Scenes.Find("Block");
        Host.Run(0.7f);
        Assert.False(block);
    }

    [Fact]
    public void FeetReachingTheGoalRevolveTheLevelAndBringOutTheHead()
    {
        Host.Load(0, () =>
        {
            level = Scenes.Make("Level");
            winZone = Scenes.Box("WinZone", 5, 0, trigger: true);
            Head(0, 5);
            foot = Scenes.Box("Foot", 0, 0, tag: "Player");
            foot.AddComponent<Rigidbody2D>();
            var goal = Scenes.Box("Goal", 0, 0, 2, 2, trigger: true);
            goal.AddComponent<AudioSource>();
            Scenes.Set(goal.AddComponent<WinningLogic>(), ("m_level", level), ("m_winZone", winZone), ("m_head", head), ("m_foot", foot));
        });
        // Host.Load resets gravity to -9.81 after the load frame, so the 20 seen here was set
        // during the later frames.
        Host.Run(0.5f);
        Assert.Contains("sound: Revolve", Host.Log.ToString());
        Assert.False(foot);
        Assert.Equal(20, Physics2D.gravity.y);
        Assert.False(head.activeSelf || winZone.activeSelf);
        // Within another 0.3 s the level has made half a turn, so its right axis points left, and
        // the head and win zone are shown again.
        Host.Run(0.3f);
        Assert.Equal(-1, level.transform.right.x, 3);
        Assert.True(head.activeSelf && winZone.activeSelf);
    }

    [Fact]
    public void APlayerInTheWinZoneShowsTheWinMenu()
    {
        Host.Load(0, () =>
        {
            Scenes.UI();
            Scenes.Box("WinZone", 0, 0, 2, 2, trigger: true).AddComponent<WinZoneLogic>();
            Scenes.Box("Head", 0, 3, tag: "Player").AddComponent<Rigidbody2D>();
        });
        // The tagged player starts three units above the zone and falls into it within the second.
        Host.Run(1);
        Assert.True(Scenes.Find("WinMenu").activeSelf);
        Assert.False(Scenes.Find("HUD").activeSelf);
    }

    [Fact]
    public void TheTutorialHidesItsHintOnContactAndGoes()
    {
        Host.Load(0, () =>
        {
            Ground();
            hint = Scenes.Make("Hint");
            tutorial = Scenes.Box("Tutorial", 3, 0.5f, trigger: true);
            Scenes.Set(tutorial.AddComponent<LevelZeroTurotial>(), ("_hiddenGameObject2", hint));
            var walker = Scenes.Box("Walker", 0, 0.5f, tag: "Player");
            walker.AddComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        });
        // At 5 units/s from x 0, the walker covers about 1.5 units by 0.3 s, short of the tutorial
        // at x 3. It covers about 3 units by 0.6 s, when the hint is hidden and the tutorial
        // destroyed.
        Host.Run(0.3f);
        Assert.True(hint.activeSelf);
        Host.Run(0.3f);
        Assert.False(hint.activeSelf);
        Assert.False(tutorial);
    }

    [Fact]
    public void ShapesFollowTheMouseAndGravityFlips()
    {
        Host.Load(0, () =>
        {
            circle = Scenes.Box("Circle", 0, 0);
            // Gravity scale 0 on both shapes leaves only the mouse input to move or turn them.
            circle.AddComponent<Rigidbody2D>().gravityScale = 0;
            circle.AddComponent<CircleLogic>();
            triangle = Scenes.Box("Triangle", 5, 0);
            triangle.AddComponent<Rigidbody2D>().gravityScale = 0;
            triangle.AddComponent<TriangleLogic>();
            Scenes.Make("Gravity").AddComponent<NewBehaviourScript>();
        });
        // Mouse X at 2 with Fire1 held should flip gravity upward, lock the cursor, push the
        // circle right and turn the triangle clockwise; Fire2 then turns it back the other way.
        Input.axes["Mouse X"] = 2;
        Input.buttons.Add("Fire1");
        Host.Run(0.2f);
        Assert.Equal(9.81f, Physics2D.gravity.y);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(Velocity(circle).x > 0);
        float turned = triangle.GetComponent<Rigidbody2D>().rotation;
        Assert.True(turned < 0);
        Input.buttons.Clear();
        Input.buttons.Add("Fire2");
        Host.Run(0.2f);
        Assert.True(triangle.GetComponent<Rigidbody2D>().rotation > turned);
    }

    [Fact]
    public void APlayerEnteringADeathTriggerReloadsTheScene()
    {
        Host.Load(0, () =>
        {
            Scenes.Box("Death", 0, 0, 2, 2, trigger: true).AddComponent<DeathTrigger>();
            Scenes.Box("Rock", 0, 0).AddComponent<Rigidbody2D>();
            foot = Scenes.Box("Foot", 0, 3, tag: "Player");
            foot.AddComponent<Rigidbody2D>();
        });
        // The rock also lies in the trigger but has no Player tag, so the scene survives the first
        // 0.3 s. The feet, three units up, fall in by 1 s and cause the reload.
        var old = foot;
        Host.Run(0.3f);
        Assert.True(old);
        Host.Run(0.7f);
        Assert.False(old);
    }

    [Fact]
    public void BlackWhiteTurnSwapsTheLoadedScenesSpriteColoursKeepingAlpha()
    {
        SpriteRenderer black = null, white = null, hidden = null;
        SpriteRenderer Sprite(string name, float shade, float alpha)
        {
            var sprite = Scenes.Make(name).AddComponent<SpriteRenderer>();
            sprite.color = new Color(shade, shade, shade, alpha);
            return sprite;
        }
        Host.Load(0, () =>
        {
            black = Sprite("Black", 0, 0.5f);
            white = Sprite("White", 1, 1);
            hidden = Sprite("Hidden", 0, 1);
            hidden.gameObject.SetActive(false);
            Scenes.Make("Turn").AddComponent<BlackWhiteTurnScript>();
        });
        PlayerLoop.RunFrame();
        // The swapped whites are expected with 255 per channel and the original alpha, so black at
        // 0.5 alpha becomes (255, 255, 255, 0.5).
        Assert.Equal(new Color(255, 255, 255, 0.5f), black.color);
        Assert.Equal(new Color(0, 0, 0, 1), white.color);
        // The inactive sprite is swapped too, and the bullet template's colour is pinned at opaque
        // black.
        Assert.Equal(new Color(255, 255, 255, 1), hidden.color);
        Assert.Equal(new Color(0, 0, 0, 1), Scenes.Bullet.GetComponent<SpriteRenderer>().color);
    }
}
