/*
 * Exercises the gameplay scripts on objects built by hand the way their prefabs or scenes hold
 * them, then steps frames and simulated seconds through UnityHost and asserts on physics values,
 * sprites, fills and camera targets. Private serialized fields are filled by name with
 * UnityHost.Set before an object is activated, so its components start with that setup in place.
 * Kicks are played by sending OnCollisionExit2D to the kicker's AimBot. Most soccer tests first
 * call Boot, so a GameManager with match settings exists before any car or ball is made.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

// The gameplay group: kicks, ball, puck, charge bars, progression slots and the camera-target track.
public class GameplayTests
{
    /// <summary>
    /// Parents the new object first and then sets its world position, so the given position holds
    /// whatever the parent's transform is.
    /// </summary>
    static GameObject Child(string name, Transform parent, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    // A football as its prefab holds it: body, ball with sprite, shadow, trail and explosion, super-soccer part.
    static Ball MakeBall(Vector3 position)
    {
        var go = new GameObject("Football") { tag = "Football" };
        // Kept inactive while the fields are set, so the Ball and SuperSoccerFootball Awake and
        // OnEnable run only at SetActive(true), with explosion, shadow, sprite and trail already
        // wired.
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<Rigidbody2D>();
        var ball = go.AddComponent<Ball>();
        UnityHost.Set(ball, "_ballExplosion", Child("Explosion", go.transform, position));
        UnityHost.Set(ball, "_shadow", Child("Shadow", go.transform, position).AddComponent<SpriteRenderer>());
        UnityHost.Set(ball, "_sprite", Child("Sprite", go.transform, position).transform);
        var trail = go.AddComponent<TrailRenderer>();
        // The 0.5 s trail time is the base that the ball test expects at speed, and halved to 0.25
        // once the ball stops.
        trail.time = 0.5f;
        UnityHost.Set(ball, "_trail", trail);
        // At most one explosion per 3 s; the ball test relies on this when it super-charges the
        // ball at 0, 2 and 3.1 s.
        UnityHost.Set(ball, "_minTimeBetweenExplosions", 3f);
        UnityHost.Set(ball, "_useStretching", true);
        go.AddComponent<SuperSoccerFootball>();
        go.SetActive(true);
        return ball;
    }

    // A car whose kicker child carries the AimBot; mirrored cars are player 2.
    static (SecretSoccerCarBehaviour car, AimBot bot) MakeCar(float xScale = 1f)
    {
        var go = new GameObject("Car");
        go.SetActive(false);
        // A negative x scale mirrors the car; the AimBot tests expect such a car to report player
        // 2 and aim at the left goal.
        go.transform.localScale = new Vector3(xScale, 1, 1);
        go.AddComponent<Rigidbody2D>();
        var car = go.AddComponent<SecretSoccerCarBehaviour>();
        // The kicker sits at the car's origin, so a ball at x = -10 is behind an unmirrored car
        // and one at x = 10 is in front of it.
        var bot = Child("Kicker", go.transform, Vector3.zero).AddComponent<AimBot>();
        go.SetActive(true);
        return (car, bot);
    }

    /// <summary>
    /// Simulates the ball leaving the kicker's collider; every kick in these tests goes through
    /// OnCollisionExit2D, not OnCollisionEnter2D.
    /// </summary>
    static void Kick(AimBot bot, Ball ball) => bot.SendMessage("OnCollisionExit2D", new Collision2D(ball.gameObject));

    /// <summary>
    /// Every test that boots here runs under HyperMode rules, and the mode defaults to
    /// SecretSoccer.
    /// </summary>
    static GameManager Boot(Utils.GameMode mode = Utils.GameMode.SecretSoccer)
    {
        var gm = Scene.Boot();
        gm.matchSettings.gameMode = mode;
        gm.matchSettings.rules = Utils.SpecialRules.HyperMode;
        return gm;
    }

    [Fact]
    public void AimBot_DribblesBallBehind_ChargedKickAimsAtGoalWithSloMo_SuperchargedTouchKnocksBack()
    {
        UnityHost.Reset();
        Boot();
        // A single goal 500 units to the right, tagged FootballGoal.
        new GameObject("Goal") { tag = "FootballGoal" }.transform.position = new Vector3(500, 0, 0);
        var (car, bot) = MakeCar();
        // A charge speed of 1 fills ShootCharge to its cap of 1 within the 1.1 s run below.
        UnityHost.Set(car, "_shootChargeSpeed", 1f);
        var ball = MakeBall(new Vector3(-10, 0, 0));
        var body = ball.GetComponent<Rigidbody2D>();
        UnityHost.Frame();

        // Ball behind the car with no charge: the kick replaces the -300 velocity outright with
        // (0.2, 1) × 20000 = (4000, 20000), a mostly upward pop.
        body.velocity = new Vector2(-300, 0);
        Kick(bot, ball);
        Assert.Equal(new Vector2(0.2f, 1f) * 20000f, body.velocity);

        UnityHost.Run(1.1f);
        Assert.Equal(1f, car.ShootCharge);
        // In front and fully charged, the kick becomes an aimed shot with force 20000 + 1 × 10000
        // = 30000; |(500, 50)| ≈ 502.49 gives 500 / 502.49 × 30000 ≈ 29851.1 on x and 50 / 502.49
        // × 30000 ≈ 2985.1 on y.
        ball.transform.position = new Vector3(10, 0, 0);
        Kick(bot, ball);
        Assert.Equal(29851.1f, body.velocity.x, 0); // (500, 50) normalized times base 20000 + bonus 10000
        Assert.Equal(2985.1f, body.velocity.y, 0);
        // A full-charge shot brings slow motion at 0.3, super-charges the ball and zeroes its
        // gravity.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(ball.GetComponent<SuperSoccerFootball>().IsSuperCharged);
        Assert.Equal(0f, body.gravityScale);

        // Touching the ball while it is still super-charged knocks the car back, to -10000 on x.
        var carBody = car.GetComponent<Rigidbody2D>();
        Kick(bot, ball);
        Assert.Equal(-10000f, carBody.velocity.x, 1);
        // Time.timeScale is back to 1 within one second of the shot.
        UnityHost.Run(1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AimBot_MirroredCarIsPlayer2_DribblesBallOnItsRight_AimsAtTheLeftGoal()
    {
        UnityHost.Reset();
        Boot();
        // Goals on both sides; the mirrored car must pick the one at x = -500.
        new GameObject("Goal") { tag = "FootballGoal" }.transform.position = new Vector3(-500, 0, 0);
        new GameObject("Goal") { tag = "FootballGoal" }.transform.position = new Vector3(500, 0, 0);
        var (car, bot) = MakeCar(-1f);
        var ball = MakeBall(new Vector3(10, 0, 0));
        var body = ball.GetComponent<Rigidbody2D>();
        UnityHost.Frame();
        // Player 2 follows from the -1 x scale given to MakeCar.
        Assert.Equal(2, bot.player);

        // A ball at x = 10 is behind a mirrored car, so the dribble is mirrored too: (-0.2, 1) ×
        // 20000.
        Kick(bot, ball);
        Assert.Equal(new Vector2(-0.2f, 1f) * 20000f, body.velocity);
        // Setting the field directly gives a full charge and the same 30000 force, mirrored to
        // about -29851.1 on x.
        car._shootCharge = 1f;
        ball.transform.position = new Vector3(-10, 0, 0);
        Kick(bot, ball);
        Assert.Equal(-29851.1f, body.velocity.x, 0);
    }

    [Fact]
    public void Charges_TheKickSpendsTheShootCharge_TheCarsJumpItsJumpCharge()
    {
        UnityHost.Reset();
        Boot();
        var (car, bot) = MakeCar();
        // A second car without a Car component; its jump charge keeps growing through the test.
        var other = MakeCar().car;
        // An input manager holding a default InputSettings asset, for the P1JumpButton presses
        // below.
        Scene.Add<SportsInputManager>("Input", ("_inputSettings", ScriptableObject.CreateInstance<InputSettings>()));
        car.gameObject.AddComponent<Car>().SuperSoccerCarData = ScriptableObject.CreateInstance<SuperSoccerCarData>();
        var ball = MakeBall(new Vector3(10, 10, 0));
        UnityHost.Run(1f);
        // With the default charge speed the shoot charge is about 0.25 after one second.
        Assert.Equal(0.25f, car.ShootCharge, 2);

        // The kick spends the whole shoot charge, taking it back to 0.
        Kick(bot, ball);
        Assert.Equal(0f, car.ShootCharge);
        // Pressed on one frame and released on the next; afterwards the first car's jump charge is
        // spent to 0, while the other car's has kept charging past 20.
        UnityHost.SetButton("P1JumpButton", true);
        UnityHost.Frame();
        UnityHost.SetButton("P1JumpButton", false);
        UnityHost.Frame();
        Assert.Equal(0f, car._jumpCharge);
        Assert.True(other._jumpCharge > 20f);
    }

    /// <summary>
    /// Each row's force is 20000 + charge × 10000. At charge 0.5 the shot runs along (1, 0.25) ×
    /// 25000 = (25000, 6250). At 0.1 it heads at the ball at (10, 10), 21000 / √2 ≈ 14849.24 on
    /// each axis. The AI car at 0.5 also heads at the ball, 25000 / √2 ≈ 17677.67.
    /// </summary>
    [Theory]
    [InlineData(0.5f, false, 25000f, 6250f)]        // partly charged: forward and up
    [InlineData(0.1f, false, 14849.24f, 14849.24f)] // weak: toward the ball
    [InlineData(0.5f, true, 17677.67f, 17677.67f)]  // AI car not aiming: toward the ball
    public void AimBot_BallInFront_DirectionAndForceFollowCharge(float charge, bool ai, float vx, float vy)
    {
        UnityHost.Reset();
        var gm = Boot();
        gm.matchSettings.p1AIOn = ai;
        // A large tournament difficulty for the AI row; the expected numbers still show the AI car
        // kicking toward the ball.
        gm.PlayerData.AIDifficultyTournament = 1000;
        var (car, bot) = MakeCar();
        var ball = MakeBall(new Vector3(10, 10, 0));
        UnityHost.Frame();
        car._shootCharge = charge;
        Kick(bot, ball);
        Assert.Equal(vx, ball.GetComponent<Rigidbody2D>().velocity.x, 0);
        Assert.Equal(vy, ball.GetComponent<Rigidbody2D>().velocity.y, 0);
        // Below full charge there is no super-charge and no slow motion.
        Assert.False(ball.GetComponent<SuperSoccerFootball>().IsSuperCharged);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Ball_StretchesAndTrails_SuperShotExplodesOncePerInterval_HitRestoresGravity()
    {
        UnityHost.Reset();
        var ball = MakeBall(Vector3.zero);
        var body = ball.GetComponent<Rigidbody2D>();
        var trail = ball.GetComponent<TrailRenderer>();
        var explosion = UnityHost.Get<GameObject>(ball, "_ballExplosion");
        // Captures the tag reported by the static OnBallHit event; the handler is removed again
        // before the assertions.
        string hit = null;
        Ball.DoOnBallEvent onHit = t => hit = t;
        Ball.OnBallHit += onHit;
        UnityHost.Frame();

        // Moving upward at 500 squashes the sprite to (0.6, 1.4) along the motion and keeps the
        // trail at its base 0.5 s.
        body.velocity = new Vector2(0, 500);
        UnityHost.Frame();
        Assert.Equal(new Vector3(0.6f, 1.4f, 1f), UnityHost.Get<Transform>(ball, "_sprite").localScale);
        Assert.Equal(0.5f, trail.time);
        // Stopping shortens the trail: after one 0.05 s frame it is down to 0.25 s.
        body.velocity = Vector2.zero;
        UnityHost.Frame(0.05f);
        Assert.Equal(0.25f, trail.time, 3);

        // Setting IsSuperCharged turns on the explosion and drops gravity to 0 at once.
        ball.GetComponent<SuperSoccerFootball>().IsSuperCharged = true;
        Assert.True(explosion.activeSelf);
        Assert.Equal(0f, body.gravityScale);
        // The second super-charge, at 2 s, falls inside the 3 s interval. At 3.1 s the explosion
        // is expected off, and a charge at that point shows it again.
        UnityHost.Run(2f);
        ball.GetComponent<SuperSoccerFootball>().IsSuperCharged = true;
        UnityHost.Run(1.1f);
        Assert.False(explosion.activeSelf);
        ball.GetComponent<SuperSoccerFootball>().IsSuperCharged = true;
        Assert.True(explosion.activeSelf);

        // A ground collision reports its tag "Ground" through OnBallHit and restores gravityScale
        // to 1.
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Ground") { tag = "Ground" }));
        Ball.OnBallHit -= onHit;
        Assert.Equal("Ground", hit);
        Assert.Equal(1f, body.gravityScale);
    }

    [Fact]
    public void Puck_AnimatesOnlyAboveSpeed_TriggersPickFrameAndSortingOrder()
    {
        UnityHost.Reset();
        var frames = new[] { new Sprite("f0"), new Sprite("f1"), new Sprite("f2") };
        var puck = new GameObject("Puck");
        // Built inactive so the animation, PuckAnimation and both triggers start with their
        // references already set.
        puck.SetActive(false);
        var body = puck.AddComponent<Rigidbody2D>();
        var renderer = puck.AddComponent<SpriteRenderer>();
        var anim = puck.AddComponent<SimpleFrameAnimation>();
        UnityHost.Set(anim, "_frames", frames);
        puck.AddComponent<PuckAnimation>().anim = anim;
        // Two triggers below and above the puck; each names the frame it shows and the trigger on
        // the opposite side.
        var low = Child("Low", puck.transform, new Vector3(0, -1, 0)).AddComponent<PuckTrigger>();
        var high = Child("High", puck.transform, new Vector3(0, 1, 0)).AddComponent<PuckTrigger>();
        (low.anim, low.frameToShow, low.otherSide) = (anim, 1, high.gameObject);
        (high.anim, high.frameToShow, high.otherSide) = (anim, 2, low.gameObject);
        puck.SetActive(true);

        // At rest the puck shows no sprite for half a second; only once it moves at 400 does the
        // animation assign one.
        UnityHost.Run(0.5f);
        Assert.Null(renderer.sprite);
        body.velocity = new Vector2(400, 0);
        UnityHost.Run(0.1f);
        Assert.NotNull(renderer.sprite);

        var ball = new GameObject("Football") { tag = "Football" };
        ball.AddComponent<SpriteRenderer>().sortingOrder = 5;
        var coll = ball.AddComponent<Collider2D>();
        // With the ball in the upper trigger the renderer shows frame 1 and keeps sorting order 0.
        // Once the ball is also in the lower trigger, the order becomes the ball's 5 + 1 = 6.
        high.SendMessage("OnTriggerStay2D", coll);
        Assert.Same(frames[1], renderer.sprite);
        Assert.Equal(0, renderer.sortingOrder);
        low.SendMessage("OnTriggerStay2D", coll);
        Assert.Same(frames[1], renderer.sprite);
        Assert.Equal(6, renderer.sortingOrder);

        // Ground in the upper trigger changes nothing while the ball is still in the lower one;
        // after the ball leaves it, the same stay shows the upper trigger's frame 2.
        var ground = new GameObject("Ground") { tag = "Ground" }.AddComponent<Collider2D>();
        high.SendMessage("OnTriggerStay2D", ground);
        Assert.Same(frames[1], renderer.sprite);
        low.SendMessage("OnTriggerExit2D", coll);
        high.SendMessage("OnTriggerStay2D", ground);
        Assert.Same(frames[2], renderer.sprite);
    }

    /// <summary>
    /// Builds an inactive bar with an empty Image fill, sets which player and resource it tracks,
    /// then activates it.
    /// </summary>
    static UnityEngine.UI.Image ResourceBar(PlayerType player, GameplayResourceType type)
    {
        var bar = new GameObject("ResourceBar");
        bar.SetActive(false);
        var image = bar.AddComponent<UnityEngine.UI.Image>();
        image.fillAmount = 0f;
        var c = bar.AddComponent<GameplayResourceBar>();
        UnityHost.Set(c, "_player", player);
        UnityHost.Set(c, "_gameplayResourceType", type);
        bar.SetActive(true);
        return image;
    }

    [Fact]
    public void GameplayResourceBar_FillsWithValueOverTheCarsMaximum_ForItsPlayerAndType()
    {
        UnityHost.Reset();
        var shot = ResourceBar(PlayerType.Player1, GameplayResourceType.PowerShotCharge);
        var jump = ResourceBar(PlayerType.Player1, GameplayResourceType.JumpPower);
        var other = ResourceBar(PlayerType.Player2, GameplayResourceType.PowerShotCharge);
        var data = ScriptableObject.CreateInstance<SuperSoccerCarData>();
        // The fill is the value over the car's maximum: 10 per second for 1 s gives 10 / 40 =
        // 0.25.
        data.MaxSuperShotCharge = 40f;
        Scene.Add<Car>("Car", ("_player", PlayerType.Player1), ("SuperSoccerCarData", data), ("_shotChargeSpeed", 10f));
        UnityHost.Run(1f);

        Assert.Equal(0.25f, shot.fillAmount, 2);
        // The jump bar and player 2's bar stay at 0; the only car is player 1, and its jump power
        // does not fill here.
        Assert.Equal(0f, jump.fillAmount);
        Assert.Equal(0f, other.fillAmount);
        foreach (var image in new[] { shot, jump, other }) image.gameObject.SetActive(false);
    }

    // A bar as its canvas holds it: a fill Image with a RectTransform, and the recharge glow.
    static SecretSoccerBar MakeBar(string type, GameObject glow)
    {
        var go = new GameObject("Bar");
        go.SetActive(false);
        var fill = Child("Fill", go.transform, Vector3.zero);
        // The fill rect is 200 wide, so the glow's x runs along it from -100 at empty to +100 at
        // full.
        fill.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        var bar = go.AddComponent<SecretSoccerBar>();
        // BarType is a private nested enum, so the value is parsed by name through reflection.
        UnityHost.Set(bar, "_barType", System.Enum.Parse(typeof(SecretSoccerBar).GetNestedType("BarType", System.Reflection.BindingFlags.NonPublic), type));
        UnityHost.Set(bar, "_barFill", fill.AddComponent<UnityEngine.UI.Image>());
        // Bound to player 1, the unmirrored car that the test creates first.
        UnityHost.Set(bar, "_player", 1);
        UnityHost.Set(bar, "_rechargeParticleEffect", glow);
        go.SetActive(true);
        return bar;
    }

    [Fact]
    public void SecretSoccerBar_FillsFromTheCarsCharges_GlowsWhileRechargingInHyperMode()
    {
        UnityHost.Reset();
        Boot();
        var (car, _) = MakeCar();
        // A mirrored car for player 2, beside player 1's car above.
        MakeCar(-1f);
        UnityHost.Set(car, "_jumpChargeSpeed", 50f);
        var glow = new GameObject("Glow");
        glow.AddComponent<RectTransform>();
        var jump = MakeBar("JumpCharge", glow);
        var shoot = MakeBar("ShootCharge", null);
        // After one second the jump fill is the jump charge over 100, and the glow rides its edge
        // at x = -100 + 200 × fill, so a half charge puts it at 0.
        UnityHost.Run(1f);

        float fill = UnityHost.Get<UnityEngine.UI.Image>(jump, "_barFill").fillAmount;
        Assert.Equal(car._jumpCharge / 100f, fill, 4);
        Assert.True(glow.activeSelf);
        Assert.Equal(-100f + 200f * fill, ((RectTransform)glow.transform).anchoredPosition.x, 3);
        // The shoot bar shows the raw shoot charge, which is already in 0..1.
        Assert.Equal(car._shootCharge, UnityHost.Get<UnityEngine.UI.Image>(shoot, "_barFill").fillAmount);
        // With _jumpChargeSpeed 50, another 1.1 s ends the recharge and hides the glow.
        UnityHost.Run(1.1f);
        Assert.False(glow.activeSelf);
    }

    [Fact]
    public void SecretSoccerBar_RemovesItselfOutsideItsModes()
    {
        UnityHost.Reset();
        Boot(Utils.GameMode.FootballMission);
        var bar = MakeBar("ShootCharge", null);
        UnityHost.Frame();
        // Compared with == because Unity's overloaded equality reports a destroyed object as null
        // while the C# reference remains.
        Assert.True(bar == null);
    }

    [Fact]
    public void ProgressionSlots_FillByStreak_RefreshOnTheMenuEvent()
    {
        UnityHost.Reset();
        var gm = Boot();
        // A streak of 2 fills the first two of three slots.
        gm.PlayerData.superSoccerStreak = 2;
        Sprite full = new Sprite("full"), empty = new Sprite("empty");
        var menu = new GameObject("Menu");
        menu.SetActive(false);
        menu.AddComponent<SuperSoccerModeMenu>();
        var controller = Child("Slots", menu.transform, Vector3.zero);
        controller.AddComponent<SecretSoccerProgressionSlotController>();
        var images = new UnityEngine.UI.Image[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = Child("Slot", controller.transform, Vector3.zero);
            images[i] = slot.AddComponent<UnityEngine.UI.Image>();
            var s = slot.AddComponent<ProgressionSlot>();
            UnityHost.Set(s, "_fullSlotSprite", full);
            UnityHost.Set(s, "_emptySlotSprite", empty);
        }
        // Activating the menu with the slots beneath it draws them on the next frame.
        menu.SetActive(true);
        UnityHost.Frame();
        Assert.Equal(new[] { full, full, empty }, System.Array.ConvertAll(images, im => im.sprite));

        // Reopening the menu refreshes the slots through its event; a streak of 5 fills all three,
        // as there are only three slots.
        menu.SetActive(false);
        gm.PlayerData.superSoccerStreak = 5;
        menu.SetActive(true);
        Assert.Equal(new[] { full, full, full }, System.Array.ConvertAll(images, im => im.sprite));

        var slots = controller.GetComponent<SecretSoccerProgressionSlotController>();
        // Disabling and re-enabling the controller must leave it refreshing on each menu open: a
        // streak of 1 gives one full slot.
        slots.enabled = false;
        slots.enabled = true;
        gm.PlayerData.superSoccerStreak = 1;
        menu.SetActive(false);
        menu.SetActive(true);
        Assert.Equal(new[] { full, empty, empty }, System.Array.ConvertAll(images, im => im.sprite));
    }

    [Fact]
    public void CameraTargetTrack_AddsAndRemovesTargetsWhenTimeCrossesClipStarts()
    {
        UnityHost.Reset();
        // A ProCamera2D camera whose CameraTargets list the clips edit.
        var camera = Scene.Add<ProCamera2D>("Camera");
        var target = new GameObject("Player").transform;
        var track = ScriptableObject.CreateInstance<PC2DAddOrRemoveCameraTargetTrack>();
        // Two clips on one track, add at 0.5 s and remove at 1.0 s, both naming the target by the
        // exposed name "player".
        foreach (var (start, action) in new[] { (0.5, PC2DAddOrRemoveCameraTarget.Add), (1.0, PC2DAddOrRemoveCameraTarget.Remove) })
        {
            var clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            clip.start = start;
            var asset = (PC2DAddOrRemoveCameraTargetClip)clip.asset;
            asset.cameraTarget.exposedName = "player";
            asset.template.action = action;
        }
        var director = new GameObject("Director").AddComponent<PlayableDirector>();
        director.playableAsset = track;
        // The director resolves the clips' exposed reference "player" to this transform.
        director.SetReferenceValue("player", target);
        director.Play();

        // Just before 0.5 s there is no target; by 0.55 s there is exactly one, the player; by
        // 1.05 s it has been removed.
        UnityHost.Run(0.45f);
        Assert.Empty(camera.CameraTargets);
        UnityHost.Run(0.1f);
        Assert.Same(target, Assert.Single(camera.CameraTargets).TargetTransform);
        UnityHost.Run(0.5f);
        Assert.Empty(camera.CameraTargets);
    }
}
