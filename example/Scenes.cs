// The engine's part for this example: the game's four scenes, built from src/'s classes with their public
// fields joined as the scenes join them, and what the player sees of them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's four scenes out of plain GameObjects, adds the game's scripts to them and
/// wires their public fields to one another, and lets a driver turn the player and read back what
/// is shown. Start hands Engine the four builders by name, and Engine runs one each time it loads a
/// scene, after destroying the previous scene's objects. The Game builder also stores the guns and
/// their bullet points in the static player array, which Turn rotates before running a frame.
/// Screen reads only what Engine holds after the last frame: the scene name, the OnGUI draws and
/// the active objects.
/// </summary>
public static class Scenes
{
    /// <summary>Both guns and their bullet points: what the player turns.</summary>
    static Transform[] player = new Transform[0];

    /// <summary>
    /// The index picks a builder by its place in this list, 0 Splash to 3 Game, so level numbers
    /// and names given to Application.LoadLevel resolve against this order; Engine loads it at
    /// once.
    /// </summary>
    public static void Start(int first = 0) =>
        Engine.Start(first, ("Splash", Splash), ("Menu", Menu), ("Select", Select), ("Game", Game));

    /// <summary>Turns the player about the vertical, then runs one frame.</summary>
    public static void Turn(float degrees)
    {
        // Positions as well as rotations are turned, so each part swings about the vertical axis
        // through the world origin and the bullet points stay on their guns' aim.
        var turn = Quaternion.Euler(0, degrees, 0);
        foreach (var part in player)
        {
            part.position = turn * part.position;
            part.rotation = turn * part.rotation;
        }
        // The frame runs at once, so the scripts see the new aim before the next command and
        // Screen shows it.
        Engine.Frame();
    }

    /// <summary>The loaded scene, the last frame's GUI draws, and the GUITextures, GUITexts and level rings shown.</summary>
    public static IEnumerable<string> Screen()
    {
        yield return "scene " + Application.loadedLevelName;
        foreach (var draw in Engine.Draws)
            yield return draw;
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // A GUITexture counts as shown only when its top edge, y plus height, is above the
            // bottom of the screen: PlayButton, at y -126 with height 105.4, tops out at -20.6 and
            // stays hidden until it is moved up.
            if (o.guiTexture != null && o.guiTexture.pixelInset.y + o.guiTexture.pixelInset.height > 0)
                yield return $"GUITexture {o.name} {o.guiTexture.pixelInset}";
            if (o.guiText != null)
                yield return $"GUIText {o.name}: {o.guiText.text}";
            // Only the Select scene's ten rings carry a Collider2D, so this lists those rings,
            // with their tag as the level number.
            if (o.GetComponent<Collider2D>() != null)
            {
                var right = o.transform.rotation * Vector3.right;
                // The angle of the ring's right axis in the screen plane, from Atan2 in degrees,
                // is shifted by 360 and taken modulo 360 so it falls in 0 to 359: -90 prints as
                // 270.
                yield return $"ring {o.tag} at {o.transform.position} turned {(MathF.Atan2(right.y, right.x) * 180 / MathF.PI + 360) % 360:0}°";
            }
        }
    }

    static void Splash()
    {
        new GameObject("Splash").AddComponent<Splash>().splash = new Texture("splash");
        Control();
    }

    static void Menu()
    {
        // The styles carry only names, because the GUI stub records a style by its name alone.
        var styles = new[] { "style0", "style1", "style2", "style3", "style4", "on", "off", "close", "play", "more games", "rate", "settings" };
        new GameObject("MainMenu").AddComponent<MainMenu>().guiSkin = new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
        Control();
        var theme = new GameObject("ThemeSound");
        theme.AddComponent<AudioSource>();
        theme.AddComponent<ThemeSound>();
    }

    static void Select()
    {
        // Camera.main finds this camera by its MainCamera tag.
        MainCamera();
        var background = new GameObject("SelectBg");
        var rings = new GameObject[10];
        for (int i = 0; i < rings.Length; i++)
        {
            rings[i] = new GameObject("Ring" + i) { tag = "" + i };
            // Rings 0 to 4 form the top row at y 700 and rings 5 to 9 the bottom row at y 350,
            // each row at x 360, 660, 960, 1260 and 1560: Ring7 sits at (960, 350), with a
            // collider radius of 100.
            rings[i].transform.position = new Vector3(360 + 300 * (i % 5), i < 5 ? 700 : 350, 0);
            rings[i].AddComponent<Collider2D>().radius = 100;
        }
        background.AddComponent<SelectBg>().ring = rings;
        background.AddComponent<Ring>();
        var loading = new GameObject("Loading");
        loading.AddComponent<Loading>().loadingTexture = new Texture("loading");
        // Loading stays hidden until a script asks for another scene; Engine clears LoadRequested
        // on every load, so this hook lasts only while Select is loaded.
        loading.SetActive(false);
        // The device shows the loading screen while the next scene loads.
        Engine.LoadRequested = () => loading.SetActive(true);
    }

    static void Game()
    {
        Control();
        var camera = MainCamera();
        var crosshair = new GameObject("Crosshair").AddComponent<CrossHair>();
        crosshair.blackCrosshair = new Texture("crosshair black");
        crosshair.redCrosshair = new Texture("crosshair red");
        var gun1 = Gun("Gun1", Quaternion.identity);
        var clips = gun1.AddComponent<Animation>();
        foreach (var clip in new[] { "fire", "idle", "reload" })
            clips.AddClip(clip);
        // Gun2's right axis aims where Gun1's forward does.
        var gun2 = Gun("Gun2", Quaternion.Euler(0, -90, 0));
        // Only Gun1 is active at the start; both guns stay referenced, so GunSwitch, Shoot and the
        // dialogs can swap them.
        gun2.SetActive(false);
        crosshair.gun1 = gun1;
        crosshair.gun2 = gun2;
        // GetChild(0) is each gun's BulletPos object, the only child that Gun gives it.
        player = new[] { gun1.transform, gun2.transform, gun1.transform.GetChild(0), gun2.transform.GetChild(0) };
        new GameObject("Gun1Ammo").AddComponent<GUIText>().text = "30";
        new GameObject("Gun2Ammo").AddComponent<GUIText>().text = "10";

        // Buttons are GUITextures placed in screen pixels from the bottom-left of the 1920 by 1080
        // screen: Shoot sits in the bottom-right corner, Zoom to its left and GunSwitch above it.
        var shootButton = Button("Shoot", 1740, 60, 150, 150, null);
        var zoom = Button("Zoom", 1560, 60, 150, 150, null).AddComponent<Zoom>();
        zoom.sniperScope = new Texture("sniper scope", 800, 800);
        zoom.shootIcon = shootButton;
        zoom.gameObject.SetActive(false);
        var gunSwitch = Button("GunSwitch", 1740, 260, 150, 150, null).AddComponent<GunSwitch>();
        gunSwitch.gun1 = gun1;
        gunSwitch.gun2 = gun2;
        gunSwitch.zoom = zoom.gameObject;

        var shoot = camera.gameObject.AddComponent<Shoot>();
        shoot.bullet = Bullet("bullet");
        shoot.snipperBullet = Bullet("snipperbullet");
        shoot.shootTexture = shootButton.guiTexture;
        shoot.gun1 = gun1;
        shoot.bulletPos1 = gun1.transform.GetChild(0);
        shoot.gun2 = gun2;
        shoot.bulletPos2 = gun2.transform.GetChild(0);

        var gameOver = new GameObject("GameOverDialog");
        var gameOverDialog = gameOver.AddComponent<GameOverDialog>();
        // The dialog buttons and Killed texts are children of their dialog, so hiding the dialog
        // hides them too.
        gameOverDialog.menuButton = Button("GameOverMenu", 660, 400, 260, 120, gameOver).guiTexture;
        gameOverDialog.restartButton = Button("GameOverRestart", 1000, 400, 260, 120, gameOver).guiTexture;
        // The game-over Killed text is created but not handed to its dialog; only the
        // level-complete dialog gets its Killed object.
        Killed(gameOver);
        var complete = new GameObject("LevelCompleteDialog");
        var completeDialog = complete.AddComponent<LevelCompleteDialog>();
        completeDialog.restartButton = Button("LevelCompleteRestart", 660, 400, 260, 120, complete).guiTexture;
        completeDialog.nextLevelButton = Button("NextLevel", 1000, 400, 260, 120, complete).guiTexture;
        completeDialog.killed = Killed(complete);
        // Both dialog scripts have these field names but no common type here, so dynamic binds
        // each assignment at run time, and a missing field fails only then.
        foreach (dynamic dialog in new MonoBehaviour[] { gameOverDialog, completeDialog })
        {
            dialog.gun1 = gun1;
            dialog.gun2 = gun2;
            dialog.zoom = zoom.gameObject;
            dialog.gunSwitch = gunSwitch.gameObject;
            dialog.shoot = shootButton;
            dialog.gameObject.SetActive(false);
        }
        var timer = new GameObject("Timer").AddComponent<Timer>();
        timer.style = new GUIStyle { name = "timer" };
        timer.gameOverDialog = gameOver;

        var levels = new GameObject[10];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = new GameObject("Level" + (i + 1));
            levels[i].SetActive(false);
            // Levels 1 to 3 and 7 (i 0 to 2 and 6) hold plain stags and rabbits; the other six
            // hold agents tagged agent or rabbitagent, with names that end in the place number.
            bool plain = i < 3 || i == 6;
            // Seven animals 120 ahead, 60 degrees left to 60 right: stags at even places, rabbits at odd.
            for (int j = 0; j < 7; j++)
            {
                float angle = (-60 + 20 * j) * MathF.PI / 180;
                var animal = Animal(j % 2 == 0 ? (plain ? "stag" : "StagAgent" + j) : (plain ? "rabbit" : "RabbitAgent" + j),
                    j % 2 == 0 ? (plain ? "stag" : "agent") : (plain ? "rabbit" : "rabbitagent"), gameOver, complete);
                // j 0 gives -60 degrees and (120 sin(-60°), 0, 120 cos(-60°)) ≈ (-103.9, 0, 60); j
                // 3 gives 0 degrees and (0, 0, 120).
                animal.transform.position = new Vector3(120 * MathF.Sin(angle), 0, 120 * MathF.Cos(angle));
                // Each animal is parented to its inactive level, so only the animals of a level
                // that is switched on are active.
                animal.transform.parent = levels[i].transform;
            }
        }
        new GameObject("Levels").AddComponent<Levels>().levels = levels;

        var spawn = new GameObject("SpawnPoint").transform;
        spawn.position = new Vector3(0, 0, -150);
        // Engine.Prefab takes the two agent templates out of the scene, so they never act
        // themselves; the detectors get them together with the spawn point and the levels.
        var stagAgent = Engine.Prefab(Animal("StagAgent", "agent", gameOver, complete));
        var rabbitAgent = Engine.Prefab(Animal("RabbitAgent", "rabbitagent", gameOver, complete));
        foreach (int side in new[] { -1, 1 })
        {
            // 180 away, 80 degrees to the left (StagDirections0) and to the right (StagDirections1).
            var marker = new GameObject("StagDirections" + (side + 1) / 2);
            marker.transform.position = new Vector3(side * 177.3f, 0, 31.3f);
            var trigger = marker.AddComponent<Collider>();
            // Each marker is a trigger of radius 25.
            trigger.radius = 25;
            trigger.isTrigger = true;
            var detector = marker.AddComponent<StagDirectionDetector>();
            detector.agent = stagAgent;
            detector.rabbitAgent = rabbitAgent;
            detector.instancePos = spawn;
            detector.instanceParent = levels;
        }

        var pause = Button("PauseButton", 30, 10, 102.8f, 105.4f, null).AddComponent<Pause>();
        pause.pause = pause.gameObject.guiTexture;
        // PlayButton starts below the screen, so only the pause button shows at first.
        pause.play = Button("PlayButton", 30, -126, 102.8f, 105.4f, null).guiTexture;
    }

    /// <summary>
    /// Every scene except Select gets a fresh AdsControl, because each load destroys the previous
    /// scene's objects.
    /// </summary>
    static void Control() => new GameObject("AdsControl") { tag = "control" }.AddComponent<AdsControl>();

    static Camera MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // The child is placed at its parent's position before it is parented, so a position that
        // callers set afterwards is in world coordinates.
        child.transform.position = parent.transform.position;
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Button(string name, float x, float y, float width, float height, GameObject parent)
    {
        // With no parent, the button is a top-level object.
        var button = parent == null ? new GameObject(name) : Child(name, parent);
        button.AddComponent<GUITexture>().pixelInset = new Rect(x, y, width, height);
        return button;
    }

    static GameObject Killed(GameObject dialog)
    {
        var killed = Child("Killed", dialog);
        killed.AddComponent<GUIText>();
        return killed;
    }

    /// <summary>A gun at the player, with its bullet point 5 ahead along its aim.</summary>
    static GameObject Gun(string name, Quaternion rotation)
    {
        var gun = new GameObject(name);
        gun.transform.rotation = rotation;
        gun.AddComponent<GunRaycast>();
        gun.AddComponent<AudioSource>();
        // name.Substring(3) keeps what follows "Gun", so Gun2 gets BulletPos2; the world point (0,
        // 0, 5) lies on Gun2's aim as well, because Gun2 aims along its right axis.
        Child("BulletPos" + name.Substring(3), gun).transform.position = new Vector3(0, 0, 5);
        return gun;
    }

    static GameObject Bullet(string tag)
    {
        var bullet = new GameObject(tag) { tag = tag };
        bullet.AddComponent<Collider>().radius = 2;
        bullet.AddComponent<Rigidbody>();
        // The particle effect is itself a prefab, so it stays out of the scene until it is copied.
        bullet.AddComponent<BulletScript>().particleEffect = Engine.Prefab(new GameObject("particle"));
        // The bullet is returned as a prefab for Shoot to copy; its tag equals its name, bullet or
        // snipperbullet.
        return Engine.Prefab(bullet);
    }

    static GameObject Animal(string name, string tag, GameObject gameOver, GameObject complete)
    {
        var animal = new GameObject(name) { tag = tag };
        // Stags and rabbits, plain or agent, all use the Stag script and the same seven clips;
        // only their name and tag tell them apart.
        var stag = animal.AddComponent<Stag>();
        stag.gameoverDialog = gameOver;
        stag.levelCompleteDialog = complete;
        var clips = animal.AddComponent<Animation>();
        foreach (var clip in new[] { "die", "hit", "walk", "eat", "idle", "hop", "run" })
            clips.AddClip(clip);
        animal.AddComponent<NavMeshAgent>().speed = 100;
        animal.AddComponent<CharacterController>().radius = 20;
        // Both blood children start hidden.
        Child("Blood1", animal).SetActive(false);
        Child("Blood2", animal).SetActive(false);
        return animal;
    }
}
