// The start does the engine's part of loading the game's scene: it creates the objects, components
// and field values that the scene would hold. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Сцена игры.
/// </summary>
public static class C_Scene
{
    /// <summary>
    /// Строит сцену: камера, контроллер с GameState и помощниками, экраны.
    /// </summary>
    public static void f_Build()
    {
        // The camera has no parent; the shutter and the UI root are later made its children, so
        // they move with it.
        GameObject camera = obj("Camera", null, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        // The swipe's private map end is set by name right away, limiting the camera's x travel on
        // the map to 40.
        CameraSwipe swipe = camera.AddComponent<CameraSwipe>();
        set(swipe, "mf_mapEnd", 40f);

        GameObject controller = obj("Controller", null, 0, 0);
        GameState gs = controller.AddComponent<GameState>();
        // The fader's shutter sprite sits on a child of the camera.
        C_Fader fader = controller.AddComponent<C_Fader>();
        set(fader, "mc_shutter", obj("Shutter", camera, 0, 0).AddComponent<SpriteRenderer>());
        C_Audio audio = controller.AddComponent<C_Audio>();
        // The 28 blank clips are named sound0 to sound27; C_Audio indexes this array directly, so
        // any sound number passed to it must lie in 0..27.
        var clips = new AudioClip[28];
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i] = new AudioClip { name = "sound" + i };
        }
        set(audio, "mc_clips", clips);
        // Each source name maps to a C_Audio field by lowering its first letter, so "Music1"
        // becomes mc_music1 and "Sounds" becomes mc_sounds; a name without a matching field makes
        // the reflection set below throw.
        foreach (string source in new[] { "Music1", "Music2", "Loop", "Sounds" })
        {
            AudioSource s = obj(source, controller, 0, 0).AddComponent<AudioSource>();
            // Each clip takes the source's name in lower case, for example "music1".
            s.clip = new AudioClip { name = source.ToLower() };
            set(audio, "mc_" + char.ToLower(source[0]) + source.Substring(1), s);
        }
        set(gs, "mc_fader", fader);
        set(gs, "mc_cameraSwipe", swipe);
        set(gs, "mc_worldBorders", controller.AddComponent<WorldBorders>());
        set(gs, "mc_audio", audio);

        // All three backgrounds start inactive.
        GameObject background = obj("Background", null, 0, 0);
        gs.backMainMenu = obj("BackMainMenu", background, 0, 0, false);
        gs.backSelectLevel = obj("BackSelectLevel", background, 0, 0, false);
        gs.backGame = obj("BackGame", background, 0, 0, false);
        // The UI root hangs under the camera.
        GameObject ui = obj("UI", camera, 0, 0);
        // Each screen builder stores its roots and buttons in GameState fields.
        buildMainMenu(gs, controller, ui);
        buildMap(gs, controller, ui);
        buildLevel(gs, controller, ui);
    }

    /// <summary>
    /// Главное меню: медведи, удочка, рыбы, облака, кнопки.
    /// </summary>
    private static void buildMainMenu(GameState gs, GameObject controller, GameObject ui)
    {
        // The menu root starts inactive.
        gs.mainMenuObj = obj("MainMenu", null, 0, 0, false);
        foreach (string name in new[] { "BBear", "LBear" })
        {
            // BBear stands at x -4 and LBear at x 4, both at y -1, and each is tagged with its own
            // name.
            GameObject bear = obj(name, gs.mainMenuObj, name == "BBear" ? -4 : 4, -1);
            bear.tag = name;
            MainMenuBears mb = bear.AddComponent<MainMenuBears>();
            mb.controller = controller;
            mb.collider = circle(bear, 1.2f);
            mb.skeletonAnimation = skeleton(bear, "idle");
        }
        GameObject rod = obj("Rod", gs.mainMenuObj, -2, 1);
        MainMenuFRod fRod = rod.AddComponent<MainMenuFRod>();
        // The rod's skeleton gets an "anchor" bone at (1.5, 0.5).
        fRod.skeletonAnimation = skeleton(rod, "idle", ("anchor", 1.5f, 0.5f));
        fRod.rope = obj("Rope", gs.mainMenuObj, 0, 0);
        // The end node hangs 3 units below the rope's origin.
        fRod.endNode = obj("EndNode", fRod.rope, 0, -3);
        fRod.hook = obj("Hook", gs.mainMenuObj, 0, 0);
        var fishes = new List<GameObject>();
        for (int i = 0; i < 9; i++)
        {
            // The nine fish have no parent and carry the prefab flag; active is i >= 6, so indices
            // 0 to 5 start inactive and 6 to 8 start active.
            GameObject fish = obj("MenuFish", null, 0, 0, i >= 6, true);
            MainMenuFish mf = fish.AddComponent<MainMenuFish>();
            // Fish types run from 1 to 9.
            mf.fishType = (MainMenuFish.SceneFishType)(i + 1);
            (mf.changeVertTimer, mf.minVertBorder, mf.maxVertBorder, mf.minHorBorder, mf.maxHorBorder) = (2, -0.625f, -0.375f, -1, 1);
            (mf.vertMinSpeed, mf.vertMaxSpeed, mf.horMinSpeed, mf.horMaxSpeed) = (0.1f, 0.3f, 1, 2);
            mf.animation = skeleton(fish, "swim");
            fishes.Add(fish);
        }
        // Indices 0 to 5 go to the main spawner, and GetRange(6, 3) hands indices 6 to 8 to the
        // secondary one.
        obj("Fishes", gs.mainMenuObj, 0, 0).AddComponent<MainMenuSpawnFishes>().Fishes = fishes.GetRange(0, 6).ToArray();
        obj("SecondaryFishes", gs.mainMenuObj, 0, 0).AddComponent<MainMenuSpawnSecondaryFishes>().Secondary = fishes.GetRange(6, 3).ToArray();
        // The clouds sit at y 3.5.
        Scrolling clouds = obj("Clouds", gs.mainMenuObj, 0, 3.5f).AddComponent<Scrolling>();
        (clouds.scrollSpeed, clouds.tileSizeX, clouds.moveDirection) = (0.5f, 10, Scrolling.Direction.Left);

        gs.uiMainMenu = obj("UIMainMenu", ui, 0, 0, false);
        MainMenuButtons buttons = gs.uiMainMenu.AddComponent<MainMenuButtons>();
        buttons.controller = controller;
        // SoundOn and SoundOff share the spot (-7.6, 4); each button's collider is written through
        // out straight into the MainMenuButtons field.
        gs.mainMenuSoundOn = buttons.soundOn = button("SoundOn", gs.uiMainMenu, -7.6f, 4, out buttons.colliderOn);
        gs.mainMenuSoundOff = buttons.soundOff = button("SoundOff", gs.uiMainMenu, -7.6f, 4, out buttons.colliderOff);
        buttons.rateGame = button("Rate", gs.uiMainMenu, 7.6f, 4, out buttons.colliderRate);
        buttons.dradetec = button("Dradetec", gs.uiMainMenu, 7.6f, 2.6f, out buttons.colliderDradetec);
        buttons.butQuit = button("Quit", gs.uiMainMenu, 7.6f, -4, out buttons.colliderQuit);
    }

    /// <summary>
    /// Карта уровней: точки уровней со звёздами, медведи, объекты, кнопка возврата.
    /// </summary>
    private static void buildMap(GameState gs, GameObject controller, GameObject ui)
    {
        gs.selectLevelObj = obj("SelectLevel", null, 0, 0, false);
        // Level i+1 sits at x = -5 + 1.7·i, so Level1 is at -5 and Level30 at 44.3; y alternates
        // between -2.5 for even indices and -1 for odd ones.
        var points = new Transform[30];
        var stars = new GameObject[30];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = obj("Level" + (i + 1), gs.selectLevelObj, -5 + i * 1.7f, i % 2 == 0 ? -2.5f : -1).transform;
            // Each level's star is a hidden child 0.8 above its point.
            stars[i] = obj("LevelStar" + (i + 1), points[i].gameObject, 0, 0.8f, false);
        }
        gs.selectLevelObj.AddComponent<SelectLevelStars>().stars = stars;
        foreach (string name in new[] { "MapBBear", "MapLBear" })
        {
            GameObject bear = obj(name, gs.selectLevelObj, 0, 0);
            SelectLevelBear sb = bear.AddComponent<SelectLevelBear>();
            (sb.controller, sb.levelPoints, sb.collider) = (controller, points, circle(bear, 0.8f));
            sb.skeletonAnimation = skeleton(bear, "idle");
            // The discarded conditional only chooses which GameState field receives this bear.
            _ = name == "MapBBear" ? gs.selectLevelBBear = bear : gs.selectLevelLBear = bear;
        }
        // The table is indexed by each ObjectType's integer value, so every value must lie in
        // 0..7; the int pairs convert to floats.
        var places = new[] { (2f, -4f), (6, -4), (-4, 2), (5, 2.5f), (16, 3), (25, 1), (33, 3), (42, 3.5f) };
        // One object is made for each ObjectType member, named after it.
        foreach (InteractableObjects.ObjectType type in Enum.GetValues(typeof(InteractableObjects.ObjectType)))
        {
            var (x, y) = places[(int)type];
            interactable(type.ToString(), gs.selectLevelObj, x, y, type);
        }
        gs.uiSelectLevel = obj("UISelectLevel", ui, 0, 0, false);
        // The return button takes the top-left spot used by the sound buttons on the menu.
        GameObject ret = button("Return", gs.uiSelectLevel, -7.6f, 4, out CircleCollider2D colliderReturn);
        ReturnButton rb = ret.AddComponent<ReturnButton>();
        (rb.controller, rb.returnButton, rb.colliderReturn) = (controller, ret, colliderReturn);
    }

    /// <summary>
    /// Уровень: медведи с удочкой, леска, крючок, краб, ракушка, пулл рыб и интерфейс.
    /// </summary>
    private static void buildLevel(GameState gs, GameObject controller, GameObject ui)
    {
        gs.GameObj = obj("Game", null, 0, 0, false);
        // The rope and the hook both start at (2, 2.5).
        gs.gameRope = obj("Rope", gs.GameObj, 2, 2.5f);
        GameObject node = obj("EndNode", gs.gameRope, 0, -1);
        // FRod reads the rope's length from localScale.y, so the rope starts fully reeled in.
        gs.gameRope.transform.localScale = new Vector3(1, 0, 0);
        gs.gameHook = obj("Hook", gs.GameObj, 2, 2.5f);
        // The hook is tagged "Hook" and gets a trigger collider of radius 0.3.
        gs.gameHook.tag = "Hook";
        circle(gs.gameHook, 0.3f).isTrigger = true;
        // One body each for the rope and the hook, shared by both bears' Rope components.
        Rigidbody2D ropeBody = gs.gameRope.AddComponent<Rigidbody2D>(), hookBody = gs.gameHook.AddComponent<Rigidbody2D>();
        // Both bears start inactive and share one rope, hook and end node; Bear.OnEnable makes the
        // enabled bear's skeleton the static bearAnimation.
        foreach (string name in new[] { "GameBBear", "GameLBear" })
        {
            GameObject bear = obj(name, gs.GameObj, 0, 1.5f, false);
            // FRod reads the "throw" bone every frame, scaling it by the bear's localScale and
            // adding its position; at scale 1 with the bear at (0, 1.5) the throw point is (-1.5,
            // 2.0).
            SkeletonAnimation sk = skeleton(bear, "idle", ("anchor", 2, 1), ("throw", -1.5f, 0.5f));
            // Bear and FRod drive the same skeleton.
            bear.AddComponent<Bear>().skeletonAnimation = sk;
            bear.AddComponent<FRod>().skeletonAnimation = sk;
            Rope rope = bear.AddComponent<Rope>();
            (rope.skAnimation, rope.rope, rope.hook, rope.node) = (sk, gs.gameRope, gs.gameHook, node);
            (rope.rigidBodyRope, rope.rigidBodyHook) = (ropeBody, hookBody);
            _ = name == "GameBBear" ? gs.gameBBear = bear : gs.gameLBear = bear;
        }

        // The crab walks near the bottom of the level, at y -4.5.
        GameObject crab = obj("SandCrab", gs.GameObj, 0, -4.5f);
        SandFishes sf = crab.AddComponent<SandFishes>();
        (sf.changeVertTimer, sf.changeHorTimer, sf.minVertBorder, sf.maxVertBorder, sf.minHorBorder, sf.maxHorBorder) = (3, 2, -0.9f, -0.8f, -0.8f, 0.8f);
        (sf.vertMinSpeed, sf.vertMaxSpeed, sf.horMinSpeed, sf.horMaxSpeed, sf.speedPerLevelMultiplier) = (0.1f, 0.2f, 0.3f, 0.6f, 10);
        (sf.animation, sf.rigidBody) = (skeleton(crab, "walk"), crab.AddComponent<Rigidbody2D>());
        // The crab's collider of radius 0.6 is solid, unlike the hook's trigger.
        circle(crab, 0.6f);
        // The level's shell reuses the map's interactable builder with the Shell type.
        interactable("LevelShell", gs.GameObj, -6, 3, InteractableObjects.ObjectType.Shell);

        // The pool root has no parent, carries the prefab flag and stays active.
        GameObject pool = obj("FishesPool", null, 0, 0, true, true);
        pool.AddComponent<FishesPool>();
        // One fish is made for each SceneFishType value.
        foreach (Fish.SceneFishType type in Enum.GetValues(typeof(Fish.SceneFishType)))
        {
            int i = (int)type;
            // Even values start on the right at x 8.8 and odd ones on the left at -8.8, and y
            // steps down 0.7 per i % 5; type 7 starts at (-8.8, -2.6); every fish starts inactive.
            GameObject go = obj(type.ToString(), pool, i % 2 == 0 ? 8.8f : -8.8f, -1.2f - i % 5 * 0.7f, false);
            // Even types are turned 180° about y, so they face the other way.
            go.transform.Rotate(0, i % 2 == 0 ? 180 : 0, 0);
            Fish fish = go.AddComponent<Fish>();
            (fish.fishType, fish.changeVertTimer, fish.minVertBorder, fish.maxVertBorder, fish.minHorBorder, fish.maxHorBorder) = (type, 2, -0.9f, -0.2f, -1, 1);
            (fish.vertMinSpeed, fish.vertMaxSpeed, fish.horMinSpeed, fish.horMaxSpeed, fish.speedPerLevelMultiplier) = (0.2f, 0.5f, 1, 2, 5);
            (fish.animation, fish.rigidBody) = (skeleton(go, "swim"), go.AddComponent<Rigidbody2D>());
            // Each fish carries a hidden star child with its own sprite.
            fish.star = obj("Star", go, 0, 0, false);
            fish.starSprite = fish.star.AddComponent<SpriteRenderer>();
            circle(go, 0.5f);
            go.AddComponent<MeshRenderer>();
        }
        gs.fishesPoolPref = pool;

        gs.uiGame = obj("UIGame", ui, 0, 0, false);
        gs.uiPauseMenu = obj("UIPauseMenu", ui, 0, 0, false);
        // The pause button sits in the game UI at the top right, (7.6, 4).
        GameObject pause = button("Pause", gs.uiGame, 7.6f, 4, out CircleCollider2D colliderPause);
        PauseMenu pm = pause.AddComponent<PauseMenu>();
        (pm.controller, pm.colliderPause) = (controller, colliderPause);
        // Resume and the map button are stacked at y 0.8 and -0.8 in the pause menu.
        pm.playButton = button("Resume", gs.uiPauseMenu, 0, 0.8f, out pm.colliderPlay);
        pm.mainMenuButton = button("PauseToMap", gs.uiPauseMenu, 0, -0.8f, out pm.colliderMenu);
        gs.uiLevelEnd = obj("UILevelEnd", ui, 0, 0, false);
        GameResult gr = gs.uiLevelEnd.AddComponent<GameResult>();
        gr.controller = controller;
        // Next, Replay and EndToMap are placed at x 2, 0 and -2 on the row y -2.
        gs.uiNextLevel = gr.nextLevelButton = button("Next", gs.uiLevelEnd, 2, -2, out gr.colliderNextLevel);
        gs.uiReplay = gr.replayButton = button("Replay", gs.uiLevelEnd, 0, -2, out gr.colliderReplay);
        gr.mainMenuButton = button("EndToMap", gs.uiLevelEnd, -2, -2, out gr.colliderMenu);
        gs.uiBBear = obj("UIBBear", ui, 0, 1, false);
        gs.uiLBear = obj("UILBear", ui, 0, 1, false);
        skeleton(gs.uiBBear, "idle");
        skeleton(gs.uiLBear, "idle");
        // UIStar starts active, unlike the other UI roots; FRod reads its position every frame.
        gs.uiStar = obj("UIStar", ui, -6.5f, 4.3f);
        gs.uiProgressBar = obj("UIProgressBar", ui, -3, 4.3f, false);
        GameObject line = obj("ProgressLine", gs.uiProgressBar, 0, 0);
        line.transform.localScale = new Vector3(0, 1, 1);
        // The bar's private transforms are set by field name, just as the time bar's below.
        GameProgressBar bar = gs.uiProgressBar.AddComponent<GameProgressBar>();
        set(bar, "mhTransform", line.transform);
        set(bar, "nodeTransform", obj("Node", line, 0.05f, 0).transform);
        set(bar, "valueEdgeTransform", obj("ValueEdge", gs.uiProgressBar, 0, 0).transform);
        gs.uiTimeBar = obj("UITimeBar", ui, 3, 4.3f, false);
        GameObject timeLine = obj("TimeLine", gs.uiTimeBar, 0, 0);
        timeLine.transform.localScale = new Vector3(66.5f, 1, 1);
        set(gs.uiTimeBar.AddComponent<GameTimeBar>(), "mhTransform", timeLine.transform);
    }

    /// <summary>
    /// Объект с именем, родителем и положением относительно родителя.
    /// </summary>
    private static GameObject obj(string name, GameObject parent, float x, float y, bool active = true, bool prefab = false)
    {
        // The active state and the prefab flag are set at creation; with a null parent,
        // parent?.transform passes null and the object stays at the root.
        var go = new GameObject(name) { activeSelf = active, isPrefab = prefab };
        go.transform.SetParent(parent?.transform);
        // The position is local to the parent, with z always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Кнопка: объект с круглым коллайдером.
    /// </summary>
    private static GameObject button<T>(string name, GameObject parent, float x, float y, out T collider) where T : Collider2D
    {
        GameObject go = obj(name, parent, x, y);
        // The collider is always a circle of radius 0.6; `as T` gives null unless T is
        // CircleCollider2D or one of its bases.
        collider = circle(go, 0.6f) as T;
        return go;
    }

    /// <summary>
    /// Интерактивный объект карты или уровня.
    /// </summary>
    private static void interactable(string name, GameObject parent, float x, float y, InteractableObjects.ObjectType type)
    {
        GameObject go = obj(name, parent, x, y);
        circle(go, 0.7f);
        InteractableObjects io = go.AddComponent<InteractableObjects>();
        io.objType = type;
        // Only the Crab type plays "walk"; every other type plays "idle".
        io.animation = skeleton(go, type == InteractableObjects.ObjectType.Crab ? "walk" : "idle");
    }

    private static CircleCollider2D circle(GameObject go, float radius)
    {
        // The collider is solid unless the caller sets isTrigger.
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// Анимация Spine с начальной анимацией и костями.
    /// </summary>
    private static SkeletonAnimation skeleton(GameObject go, string animation, params (string name, float x, float y)[] bones)
    {
        SkeletonAnimation sk = go.AddComponent<SkeletonAnimation>();
        // The start animation loops on track 0.
        sk.state.SetAnimation(0, animation, true);
        foreach (var bone in bones)
        {
            // Bones go into the skeleton's bone table by name; a later entry with the same name
            // replaces the earlier one.
            sk.skeleton.bones[bone.name] = new Spine.Bone { WorldX = bone.x, WorldY = bone.y };
        }
        return sk;
    }

    /// <summary>
    /// Значение закрытого поля, заданное в сцене.
    /// </summary>
    private static void set(object target, string field, object value)
    {
        // Only fields declared on the target's own type, or public inherited ones, are found; a
        // missing name makes GetField return null, so SetValue throws a NullReferenceException,
        // and a value of the wrong type throws an ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
