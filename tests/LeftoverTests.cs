/*
 * Covers the remaining game and kit pieces, mostly one test each: joystick and touch input, gun
 * aiming, body facing, raycasts, the animator bridge, death, the scrolling background, analytics,
 * gizmos, text helpers, prefs reset and profile events. Most tests build the objects they need in
 * code. They keep a GameObject inactive until its components and fields are set, so start-up code
 * sees the finished setup. They then advance time through Play and read back transforms, states or
 * logged lines. Tests that need the fight first enter chapter 1 through the home UI and wait two
 * seconds for the fight view to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class LeftoverTests
{
    /// <summary>
    /// Makes a named child at a local position under parent and returns its transform. Calls are
    /// nested to build bone paths.
    /// </summary>
    static Transform Child(Transform parent, string name, Vector3 localPosition)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        child.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Builds a pointer event at a screen position; z is dropped.
    /// </summary>
    static PointerEventData Pointer(Vector3 position)
    {
        return new PointerEventData(EventSystem.current) { position = new Vector2(position.x, position.y) };
    }

    /// <summary>
    /// Vector3's == treats vectors within a tiny distance as equal, so this check tolerates float
    /// error and prints both vectors on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(expected == actual, expected + " != " + actual);
    }

    /// <summary>
    /// An inactive object with a character, its ground movement and the parts a dying player
    /// turns off; activate it after adding the rest, as a prefab would be instantiated.
    /// </summary>
    static Character Mob(out GameObject go)
    {
        go = new GameObject("Mob");
        go.SetActive(false);
        go.AddComponent<GroundMovement>();
        Child(go.transform, "wuqidian", Vector3.zero);
        // The BoxCollider2D under Collider is the collider the assassination test later expects to
        // be disabled.
        Child(go.transform, "Collider", Vector3.zero).gameObject.AddComponent<BoxCollider2D>();
        return go.AddComponent<Character>();
    }

    /// <summary>
    /// The Umeng lines the action logs.
    /// </summary>
    static string[] Umeng(Action action)
    {
        // Keeps only the Umeng-prefixed lines from the captured log, in order.
        return Play.Log(action).Split('\n').Where(line => line.StartsWith("Umeng:")).ToArray();
    }

    static void EnterFight()
    {
        Play.Click("ChapterButton");
        Play.Click("Chapter1/Confirm");
        // Two seconds lets the fight scene load before FightSceneView is checked.
        Play.Seconds(2);
        Assert.True(FightSceneView.Instance != null);
    }

    [Fact]
    public void JoystickInputReadsTheFightViewStickAndButtons()
    {
        Play.Start();
        EnterFight();
        Transform view = FightSceneView.Instance.transform;
        GameObject go = new GameObject("Input");
        // Components are added while the object is inactive, and the controller starts disabled,
        // so Init is what enables it and binds the fight view's joystick image.
        go.SetActive(false);
        SingleJoystickTouchController controller = go.AddComponent<SingleJoystickTouchController>();
        controller.enabled = false;
        SingleJoyStickInput input = go.AddComponent<SingleJoyStickInput>();
        go.SetActive(true);

        input.Init();
        Assert.True(controller.enabled);
        Assert.Same(view.Find("Single Joystick").GetComponent<Image>(), controller.singleJoystickBackgroundImage);

        // A drag 25 left and 100 up from the stick gives (-0.5, 2), a 1/50 scale. Normalised, the
        // vertical part is 2/√4.25 ≈ 0.970, and the signs give digital axes of -1 and 1.
        input.singleJoystick.OnDrag(Pointer(view.Find("Single Joystick").position + new Vector3(-25, 100, 0)));
        Near(new Vector3(-0.5f, 2, 0), input.UnNormalizedInputVector);
        Assert.InRange(input.VerticalAxis, 0.97f, 0.98f);
        Assert.Equal(-1, input.HorizontalAxisDigital);
        Assert.Equal(1, input.VerticalAxisDigital);
        // Releasing the stick clears the digital axes.
        input.singleJoystick.OnPointerUp(Pointer(Vector3.zero));
        Assert.Equal(0, input.HorizontalAxisDigital);

        view.Find("weapon").gameObject.SetActive(true);
        TouchButton weapon = view.Find("weapon/Weapon Button3").GetComponent<TouchButton>();
        // Weapon Button3 reads as action button 6 and weapon action 2. GetWeaponAction reports
        // DOWN once and NONE on the next read, and index -1 gives NONE.
        weapon.OnPointerDown(Pointer(weapon.transform.position));
        Assert.Equal(ButtonState.DOWN, input.GetActionButtonState(6));
        Assert.Equal(ButtonState.DOWN, input.GetWeaponAction(2));
        Assert.Equal(ButtonState.NONE, input.GetWeaponAction(2));
        Assert.Equal(ButtonState.NONE, input.GetWeaponAction(-1));

        // In keyboard mode, the left arrow alone gives (-1, 0, 0) after one frame.
        input.isKeyboard = true;
        EngineHost.PressKey(KeyCode.LeftArrow);
        Play.Frames(1);
        Assert.Equal(new Vector3(-1, 0, 0), input.JoystickInputVector);
        Assert.Equal(-1, input.HorizontalAxisDigital);
        Assert.Equal(0, input.VerticalAxisDigital);
    }

    [Fact]
    public void TouchButtonsShrinkWhilePressedAndRestoreOnReleaseOrExit()
    {
        Play.Start();
        GameObject go = new GameObject("Button");
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        go.transform.position = new Vector3(300, 200, 0);
        TouchButton button = go.AddComponent<TouchButton>();
        button.bgImage = go.AddComponent<Image>();
        go.SetActive(true);

        // Pressing inside the button shrinks it to 0.8. Releasing anywhere restores scale 1 and
        // reports UP.
        button.OnPointerDown(Pointer(new Vector3(320, 180, 0)));
        Assert.Equal(ButtonState.DOWN, button.ButtonState);
        Assert.Equal(0.8f, go.transform.localScale.x);
        button.OnPointerUp(Pointer(new Vector3(900, 900, 0)));
        Assert.Equal(ButtonState.UP, button.ButtonState);
        Assert.Equal(Vector3.one, go.transform.localScale);
        // A press with a movement delta reports HELD and leaves the scale alone. A press at (360,
        // 200), 60 right of the button's position, reports NONE.
        PointerEventData moving = Pointer(new Vector3(300, 200, 0));
        moving.delta = new Vector2(4, 0);
        button.OnPointerDown(moving);
        Assert.Equal(ButtonState.HELD, button.ButtonState);
        Assert.Equal(Vector3.one, go.transform.localScale);
        button.OnPointerDown(Pointer(new Vector3(360, 200, 0)));
        Assert.Equal(ButtonState.NONE, button.ButtonState);

        // On TouchButtonNew, enter leaves the 0.8 scale set beforehand in place, and exit restores
        // it to one.
        TouchButtonNew plain = go.AddComponent<TouchButtonNew>();
        go.transform.localScale = Vector3.one * 0.8f;
        ((IPointerEnterHandler)plain).OnPointerEnter(Pointer(go.transform.position));
        Assert.Equal(0.8f, go.transform.localScale.x);
        plain.OnPointerExit(Pointer(Vector3.zero));
        Assert.Equal(Vector3.one, go.transform.localScale);
    }

    [Fact]
    public void GunFollowsTheStickWithinItsReach()
    {
        Play.Start();
        GameObject stickObject = new GameObject("Single Joystick");
        stickObject.AddComponent<RectTransform>();
        SingleJoystick stick = stickObject.AddComponent<SingleJoystick>();
        Character character = Mob(out GameObject go);
        SingleJoyStickInput input = go.AddComponent<SingleJoyStickInput>();
        input.singleJoystick = stick;
        character.input = input;
        // The gun starts 2.2 right of the pivot at center (0, 1). It is kinematic, so its position
        // is set directly.
        Rigidbody2D gun = Child(go.transform, "gun", new Vector3(2.2f, 1, 0)).gameObject.AddComponent<Rigidbody2D>();
        gun.bodyType = RigidbodyType2D.Kinematic;
        AttacksPhysics attacks = go.AddComponent<AttacksPhysics>();
        attacks.gunRigidbody2D = gun;
        attacks.gunRotateCenterTransform = Child(go.transform, "center", new Vector3(0, 1, 0));
        go.SetActive(true);
        character.Initialize(CharacterType.Player, "0");

        // The expected positions read as the center plus the stick input over 50, capped at length
        // 2. (150, 0) gives 3, capped to (2, 0), so the gun lands at (2, 1). (-25, 25) gives
        // (-0.5, 0.5), so it lands at (-0.5, 1.5).
        stick.OnDrag(Pointer(new Vector3(150, 0, 0)));
        Play.Frames(1);
        Near(new Vector3(2, 1, 0), gun.transform.position);
        stick.OnDrag(Pointer(new Vector3(-25, 25, 0)));
        Play.Frames(1);
        Near(new Vector3(-0.5f, 1.5f, 0), gun.transform.position);
        // After release, the gun stays where the stick last put it.
        stick.OnPointerUp(Pointer(Vector3.zero));
        Play.Frames(2);
        Near(new Vector3(-0.5f, 1.5f, 0), gun.transform.position);
    }

    [Fact]
    public void FacerFlipsTheBodyAndMirrorsItsHinges()
    {
        Play.Start();
        Character character = Mob(out GameObject go);
        // A scale of 2 shows the flip negates only x and keeps the magnitude.
        go.transform.localScale = new Vector3(2, 2, 1);
        PhysicsDirectionFacer facer = go.AddComponent<PhysicsDirectionFacer>();
        HingeJoint2D hinge = Child(go.transform, "arm", Vector3.zero).gameObject.AddComponent<HingeJoint2D>();
        facer.revertJointObjectList = new List<RevertJointObject>() { new RevertJointObject() { joint = hinge, lowerAngle = -30, upperAngle = 60 } };
        go.SetActive(true);
        character.Initialize(CharacterType.Player, "0");

        // Each switch negates scale x. The hinge limits become the configured -30..60 on one
        // switch and the mirrored -60..30 on the next, where min and max become -max and -min.
        character.SwitchDirection();
        Assert.Equal(new Vector3(-2, 2, 1), go.transform.localScale);
        Assert.Equal((-30f, 60f), (hinge.limits.min, hinge.limits.max));
        character.SwitchDirection();
        Assert.Equal(new Vector3(2, 2, 1), go.transform.localScale);
        Assert.Equal((-60f, 30f), (hinge.limits.min, hinge.limits.max));
    }

    [Fact]
    public void RaysReportWhatTheMaskedLayersHoldWithinReach()
    {
        Play.Start();
        GameObject ground = new GameObject("Ground");
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(0, -0.2f, 0);
        // The floor spans y -0.3 to -0.1, below the feet at local y 0.2.
        BoxCollider2D floor = ground.AddComponent<BoxCollider2D>();
        floor.size = new Vector2(10, 0.2f);
        GameObject body = new GameObject("Body");
        Character character = body.AddComponent<Character>();
        character.feetPos = Child(body.transform, "feet", new Vector3(0, 0.2f, 0));
        NoAllocationRaycast foot = new NoAllocationRaycast() { RaycastType = MyRaycastType.FOOT, Transform = body.transform, LookAhead = 0.2f, mainCharcter = character };
        foot.LayerMask = 1 << LayerMask.NameToLayer("Ground");

        // Each query reports its own expected fraction of the ray length. Lifting the body to 0.5
        // puts the floor out of reach for both queries.
        RaycastHit2D hit = foot.GetRaycastHits()[0];
        Assert.Same(floor, hit.collider);
        Assert.Equal(0.43f / 0.53f, hit.fraction, 3);
        Assert.Equal(0.3f / 0.53f, foot.GetRaycastHit().fraction, 3);
        body.transform.position = new Vector3(0, 0.5f, 0);
        Assert.Null(foot.GetRaycastHits()[0].collider);
        Assert.Null(foot.GetRaycastHit().collider);

        GameObject wall = new GameObject("Wall");
        wall.layer = LayerMask.NameToLayer("Wall");
        wall.transform.position = new Vector3(1, 0.5f, 0);
        wall.AddComponent<BoxCollider2D>();
        // A side ray to the right with reach 1. The mask decides the result: Ground misses the
        // wall, Wall hits it, and Disabled returns no collider.
        NoAllocationRaycast side = new NoAllocationRaycast() { RaycastType = MyRaycastType.SIDE_RIGHT, Transform = body.transform, LookAhead = 1 };
        side.LayerMask = 1 << LayerMask.NameToLayer("Ground");
        Assert.Null(side.GetRaycastHits()[0].collider);
        side.LayerMask = 1 << LayerMask.NameToLayer("Wall");
        Assert.Equal(0.83f / 1.33f, side.GetRaycastHits()[0].fraction, 3);
        side.Disabled = true;
        Assert.Null(side.GetRaycastHits()[0].collider);
    }

    [Fact]
    public void AnimatorBridgePlaysEachStateAndTheAssassinationKillsAfterItsClip()
    {
        Play.Start();
        Character character = Mob(out GameObject go);
        GameObject body = Child(go.transform, "body", Vector3.zero).gameObject;
        Animator animator = body.AddComponent<Animator>();
        // Reflection fills the animator's private clip list with a single 0.5 s clip for the
        // assassination state.
        typeof(Animator).GetField("clips", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(animator, new List<Animator.ClipEntry>() { new Animator.ClipEntry() { name = "ass_ground_right_0", length = 0.5f } });
        body.AddComponent<AnimationBridgeForAnimator>();
        go.SetActive(true);
        character.Initialize(CharacterType.Player, "0");
        Play.Frames(1);
        // The bridge is in idle after the first frame.
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));

        character.groundMovement.SetAnimation(ZendaRa.StrategyGameKit.AnimationState.ass_ground_right_0);
        Play.Frames(1);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ass_ground_right_0"));
        // At 0.4 s blood is still 100. By 0.6 s, past the 0.5 s clip, it is -900 and the body
        // collider is off.
        Play.Seconds(0.4f);
        Assert.Equal(100, character.Blood);
        Play.Seconds(0.2f);
        Assert.Equal(-900, character.Blood);
        Assert.False(go.GetComponentInChildren<BoxCollider2D>().enabled);
    }

    [Fact]
    public void DeathThrowsTheWeaponAndSlidesTheShadowBone()
    {
        Play.Start();
        Character character = Mob(out GameObject go);
        go.transform.position = new Vector3(1, 0, 0);
        DeathMovement death = go.AddComponent<DeathMovement>();
        Transform skeleton = Child(go.transform, "skeleton", Vector3.zero);
        skeleton.gameObject.AddComponent<SkeletonRagdoll2D>();
        // The skeleton is built as named paths: a shenzi collider under collider, a shenzi
        // rigidbody directly under skeleton, and the touying shadow bone under
        // SkeletonUtility-Root/root.
        Child(Child(skeleton, "collider", Vector3.zero), "shenzi", new Vector3(0, 1, 0)).gameObject.AddComponent<BoxCollider2D>();
        Rigidbody2D torso = Child(skeleton, "shenzi", new Vector3(0, 1, 0)).gameObject.AddComponent<Rigidbody2D>();
        Transform shadow = Child(Child(Child(skeleton, "SkeletonUtility-Root", Vector3.zero), "root", Vector3.zero), "touying", new Vector3(0, -0.1f, 0));
        SkeletonUtilityBone bone = shadow.gameObject.AddComponent<SkeletonUtilityBone>();
        go.SetActive(true);
        character.Initialize(CharacterType.Player, "0");

        // Calling GainingControl directly starts the death. The shadow bone switches to override
        // mode and every collider moves to the MajorCharacterDeath layer.
        death.GainingControl();
        Assert.Equal(SkeletonUtilityBone.Mode.Override, bone.mode);
        Assert.All(go.GetComponentsInChildren<Collider2D>(), c => Assert.Equal(LayerMask.NameToLayer("MajorCharacterDeath"), c.gameObject.layer));
        // The thrown weapon appears at the character's x, 1 up. After one frame, the weapon and
        // torso both move left and the torso also moves up.
        Rigidbody2D weapon = EngineHost.AllGameObjects.Single(o => o.name == "deathWeapon(Clone)").GetComponent<Rigidbody2D>();
        Near(new Vector3(1, 1, 0), weapon.transform.position);
        Play.Frames(1);
        Assert.True(weapon.velocity.x < 0 && torso.velocity.x < 0 && torso.velocity.y > 0);
        Play.Seconds(1.1f);
        // After 1.1 s the shadow bone has slid to (-2.8, -0.1).
        Near(new Vector3(-2.8f, -0.1f, 0), shadow.position);
    }

    [Fact]
    public void BackgroundLoopsItsPropsAndLayersAndFollowsTheCamera()
    {
        Play.Start();
        Camera camera = Camera.main;
        CameraMove move = camera.gameObject.AddComponent<CameraMove>();
        // The camera gets CameraMove, which becomes the instance for the main camera, with
        // distance 10 and a world screen width of 160/9 ≈ 17.78.
        Assert.Same(camera, CameraMove.Instance.MainCamera);
        Assert.Equal(10, move.CameraDistance);
        Assert.Equal(160 / 9f, move.ScreenWidthInWorld, 3);

        GameObject prop = new GameObject("prop");
        Transform strip = new GameObject("strip").transform;
        Transform loop = new GameObject("loop").transform;
        for (int i = 0; i < 3; i++)
        {
            // Loop tiles sit at local x -10, 0 and 10, ten apart.
            Child(loop, "tile" + i, new Vector3(i * 10 - 10, 0, 0));
        }
        Transform far = new GameObject("far").transform;
        Transform sun = new GameObject("sun").transform;
        sun.position = new Vector3(0, 3, 0);
        GameObject go = new GameObject("BackGroundManager");
        go.SetActive(false);
        BackGroundManager background = go.AddComponent<BackGroundManager>();
        Transform column = new GameObject("column").transform;
        // Three moving entries: props moving left in strip, props moving up in column, and a
        // null-prefab entry that also targets strip.
        background.movingObjectList = new List<MovingObject>() { new MovingObject() { prefabArray = new[] { prop }, distance = 2, moveDirection = Direction.Left, count = 3, parent = strip },
            new MovingObject() { prefabArray = new[] { prop }, distance = 2, moveDirection = Direction.Up, count = 3, parent = column },
            new MovingObject() { prefabArray = new GameObject[] { null }, distance = 2, moveDirection = Direction.Left, count = 3, parent = strip } };
        background.loopBackgroundConfig = new LoopBackgroundConfig() { offset = 1, loopBackgroundLayerList = new List<LoopBackgroundLayerObject>() { new LoopBackgroundLayerObject() { rootLayerTransform = loop } } };
        background.layerScaleObjectList = new List<LayerScaleObject>() { new LayerScaleObject() { layerRoot = far, virtualDistance = 0.25f } };
        background.moveWithCameraObject = new MoveWithCameraObject() { transformArray = new[] { sun } };
        // The manager is activated only after every list is assigned.
        go.SetActive(true);

        // An empty prefab slot makes no copy; a strip that moves up wraps its copies at the top.
        Assert.DoesNotContain("Exception", Play.Log(() => Play.Seconds(3)));
        // Strip holds exactly three props, 2 apart, with the lowest in -2..0, so the null entry
        // added none.
        float[] props = strip.Cast<Transform>().Select(t => t.localPosition.x).OrderBy(x => x).ToArray();
        Assert.Equal(3, props.Length);
        Assert.InRange(props[0], -2, 0);
        Assert.Equal(2, props[1] - props[0], 3);
        Assert.Equal(2, props[2] - props[1], 3);
        float[] heights = column.Cast<Transform>().Select(t => t.localPosition.y).OrderBy(y => y).ToArray();
        // Column copies also sit 2 apart, with the highest within 0..2 after wrapping.
        Assert.InRange(heights[2], 0, 2);
        Assert.Equal(2, heights[1] - heights[0], 3);
        Assert.Equal(2, heights[2] - heights[1], 3);

        camera.transform.position = new Vector3(8, 0, -10);
        // The left screen limit is the camera x minus half the width: 8 - 80/9 ≈ -0.89.
        Assert.Equal(8 - 80 / 9f, Utility.GetScreenWidthLimit().x, 3);
        BackGroundManager.Instance.LayerScaleAndMove(1, 8, Direction.Right);
        // Moving right by 8 wraps the tile at -10 across the three-tile span of 30 to 20, and the
        // other tiles stay. The far layer with virtual distance 0.25 ends at local x 200, and the
        // sun takes the camera's x of 8 while keeping y 3.
        Assert.Equal(new[] { 20f, 0f, 10f }, loop.Cast<Transform>().Select(t => t.position.x).ToArray());
        Assert.Equal(200, far.localPosition.x, 3);
        Assert.Equal(new Vector3(8, 3, 0), sun.position);
    }

    [Fact]
    public void AnalyticsFollowTheAppFromTheFrameworkRootAcrossScenes()
    {
        Play.Start();
        global::Umeng.Analytics.SetLogEnabled(true);
        EnterFight();
        // Pause, resume and quit, in that order, log exactly pause, resume and end.
        string[] lines = Umeng(() =>
        {
            EngineHost.PauseApplication(true);
            EngineHost.PauseApplication(false);
            EngineHost.QuitApplication();
        });
        Assert.Equal(new[] { "Umeng: pause", "Umeng: resume", "Umeng: end" }, lines);
    }

    [Fact]
    public void ExampleStartsAnalyticsAndSendsLevelEventsFromItsButtons()
    {
        Play.Start();
        global::Umeng.Analytics.SetLogEnabled(true);
        new GameObject("Example").AddComponent<Example>();
        string[] lines = Umeng(() =>
        {
            Play.Frames(1);
            // Click positions are written as 1080 minus a top-down y. Three clicks, one frame
            // apart, yield the app start line and then level start and level finish.
            EngineHost.ClickMouse(new Vector2(400, 1080 - 150));
            Play.Frames(1);
            EngineHost.ClickMouse(new Vector2(100, 1080 - 150));
            Play.Frames(1);
            EngineHost.ClickMouse(new Vector2(400, 1080 - 350));
            Play.Frames(1);
        });
        Assert.Equal(new[] { "Umeng: start app key app key, channel App Store", "Umeng: start level your level name", "Umeng: finish level your level name" }, lines);
    }

    [Fact]
    public void GizmosDrawTheCircleAndTheColliderShapes()
    {
        Play.Start();
        GameObject go = new GameObject("Gizmos");
        go.transform.position = new Vector3(1, 2, 0);
        // Init returns the name it was given.
        Assert.Equal("ring", go.AddComponent<CircleGizmo>().Init(go.transform, "ring", 2, 0.5f));
        GameObject box = Child(go.transform, "box", new Vector3(0, 1, 0)).gameObject;
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(2, 4);
        collider.offset = new Vector2(1, 0);
        box.AddComponent<DamageBoxGizmo>();
        GameObject ball = Child(go.transform, "ball", new Vector3(3, 0, 0)).gameObject;
        ball.transform.localScale = new Vector3(2, 2, 1);
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<ProjectileGizmo>();
        GameObject bare = Child(go.transform, "bare", Vector3.zero).gameObject;
        bare.AddComponent<DamageBoxGizmo>();
        bare.AddComponent<ProjectileGizmo>();

        // Drawing must not throw, even for the bare object that has no colliders.
        Assert.DoesNotContain("Exception", Play.Log(() => EngineHost.DrawGizmos()));
        var (lines, spheres) = EngineHost.DrawGizmos();
        var ring = lines.Where(l => l.color == Color.yellow).ToList();
        // The circle is drawn as 13 yellow segments, each starting 2 from the centre.
        Assert.Equal(13, ring.Count);
        Assert.All(ring, l => Assert.Equal(2, Vector3.Distance(l.from, go.transform.position), 3));
        var edges = lines.Where(l => l.color == Color.red).ToList();
        // The box sits at world (1, 3); its offset (1, 0) moves the centre to (2, 3). Size 2×4
        // then gives x 1..3 and y 1..5, drawn as red edges starting at each corner in turn.
        Assert.Equal(new[] { new Vector3(1, 1, 0), new Vector3(3, 1, 0), new Vector3(3, 5, 0), new Vector3(1, 5, 0) }, edges.Select(l => l.from));
        // The ball is at (4, 2). Scale 2 times the default radius 0.5 gives one green sphere of
        // radius 1, and the gizmo colour is white again afterwards.
        Assert.Equal((Color.green, new Vector3(4, 2, 0), 1f), spheres.Single());
        Assert.Equal(Color.white, Gizmos.color);
    }

    [Fact]
    public void TextHelpersBuildFindAndFillLabels()
    {
        Play.Start();
        Transform root = new GameObject("Root").transform;
        Child(root, "Panel", Vector3.zero);
        // CreateUIComponent creates the object at the path with the component. For a non-UI Camera
        // it creates nothing.
        root.CreateUIComponent<Text>("Panel/Title");
        root.CreateUIComponent<Button>("Ok");
        root.CreateUIComponent<Camera>("Lens");
        Transform title = root.Find("Panel/Title");
        Assert.True(title.GetComponent<Text>() != null && title is RectTransform);
        Assert.NotNull(root.Find("Ok").GetComponent<Button>());
        Assert.Null(root.Find("Lens"));
        // GetNodePath joins object names from the top of the hierarchy down, separated by slashes.
        Assert.Equal("Root/Panel/Title", title.GetNodePath());
        Assert.Equal("Root/Ok", root.Find("Ok").GetNodePath());

        GameObject go = new GameObject("Label");
        go.SetActive(false);
        Text text = go.AddComponent<Text>();
        XJText localized = go.AddComponent<XJText>();
        localized.textKey = 1;
        go.SetActive(true);
        Assert.Equal("Enemy", text.text);
        // ChangeText sets raw text and disables the localiser.
        text.ChangeText("Wave 2");
        Assert.Equal("Wave 2", text.text);
        Assert.False(localized.enabled);
        // A digit-string key re-enables the localiser and shows key 1's text. The key "one" gives
        // an empty label and disables it again.
        text.ChangeLocalizationText("1");
        Assert.Equal("Enemy", text.text);
        Assert.True(localized.enabled);
        text.ChangeLocalizationText("one");
        Assert.Equal("", text.text);
        Assert.False(localized.enabled);
        go.SetActive(false);
        // The int overload also reactivates an inactive object and re-enables the localiser.
        text.ChangeLocalizationText(1);
        Assert.True(go.activeSelf && localized.enabled);
        Assert.Equal("Enemy", text.text);
    }

    [Fact]
    public void ResetAllForgetsSavedPrefsForGood()
    {
        string save = Play.Start();
        PlayerPrefs.SetInt("isFirstHelp", 1);
        KeyCenter.ResetAll();
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstHelp"));
        // The reset survives a restart from the same save.
        Play.Start(save);
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstHelp"));
    }

    [Fact]
    public void ProfileReportsGoldChangesAndWatchedAds()
    {
        Play.Start();
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        var changes = new List<int>();
        int watched = 0;
        profile.goldRefreshEvent += changes.Add;
        profile.AdsFinishedEvent += () => watched++;
        // Copy leaves gold at 100, as the first reported change of -30 down to 70 shows. Adding 50
        // reports 50 and ends at 120, and incrementing AdsCount fires AdsFinishedEvent once.
        profile.Copy(0, 100, 0, 0, 0, 0);
        profile.Gold = 70;
        profile.Gold += 50;
        profile.AdsCount++;
        Assert.Equal(new[] { -30, 50 }, changes);
        Assert.Equal(120, profile.Gold);
        Assert.Equal(1, watched);
        Assert.Equal(1, profile.AdsCount);
    }
}
