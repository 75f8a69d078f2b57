/*
 * Does the host's part that Unity would do: builds, in code, the scene the game's scripts look up,
 * with the fields an inspector would set and blank placeholder pictures named after what they
 * show, then runs the frame loop in real time, 50 frames a second, while it reads commands from
 * standard input:
 *   click <x> <y>   a mouse click at that screen point
 *   wait <seconds>  the next command waits that long
 *   show            prints the scene
 *   quit            (or end of input) destroys the scene and ends
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only the reader thread runs apart from Main; every EngineLoop call is made from the frame loop.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// 0.02 seconds a frame gives the 50 frames a second of the loop.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        BuildScene();
        var commands = new BlockingCollection<string>();
        // Console.ReadLine blocks on this thread, not the frame loop; at end of input it queues
        // quit so the loop ends, and being a background thread it cannot keep the process alive.
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        double waitUntil = 0;
        // Frame n is due at n times FrameTime seconds on the clock, which the sleep below keeps
        // to.
        for (long frame = 1; ; frame++)
        {
            string command;
            // At most one command is taken per frame, and none while a wait is pending: "wait 1"
            // then "click 3 4" runs the click on the first frame at least one second after the
            // wait was taken.
            if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out command))
            {
                string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // A blank line gives the verb "", which matches no branch and is dropped, as is
                // any unknown verb.
                string verb = words.Length > 0 ? words[0] : "";
                if (verb == "click")
                {
                    // click needs two numbers after it; a missing or unparsable one throws out of
                    // Main.
                    EngineLoop.Click(float.Parse(words[1]), float.Parse(words[2]));
                }
                else if (verb == "wait")
                {
                    // The wait counts from the moment it is taken, and a second wait replaces the
                    // first rather than adding to it.
                    waitUntil = clock.Elapsed.TotalSeconds + double.Parse(words[1]);
                }
                else if (verb == "show")
                {
                    EngineLoop.PrintScene(Console.Out);
                }
                else if (verb == "quit")
                {
                    // Commands still queued after quit are never run.
                    EngineLoop.UnloadScene();
                    return;
                }
            }
            // Scene time always advances by exactly FrameTime a step, even when real frames fall
            // behind.
            EngineLoop.Step(FrameTime);
            // Example: frame 10 is due at 0.2 s; at 0.185 s the loop sleeps 0.015 s. When ahead is
            // negative nothing sleeps, so late frames run back to back until the clock catches up.
            double ahead = frame * FrameTime - clock.Elapsed.TotalSeconds;
            if (ahead > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }
    }

    /// <summary>
    /// Builds the objects the scripts look up, in the order their Start must run: the time bar
    /// before the player, whose first beat resets it.
    /// </summary>
    public static void BuildScene()
    {
        GameObject background = Make("BackGround", null, 0, 0, "landscape");
        for (int i = 0; i < 14; i++)
        {
            // Fourteen trees from x -6.5 to 6.5 in steps of 1, each a child of the background.
            GameObject tree = Make("tree_" + i, background.transform, -6.5f + i, -1, "tree");
            movement sway = tree.AddComponent<movement>();
            sway.TransDirection = new Vector2(1, 0);
            sway.speed = 0.5f;
            sway.speedRotation = 20;
            sway.rootAng = 5;
            sway.spazio = 0.25f;
            sway.enabled = false;
        }

        GameObject lightning = Make("fulmine_3", null, 0, 3, "lightning");
        // The lightning object is built with its picture hidden.
        lightning.GetComponent<SpriteRenderer>().enabled = false;
        lightning.AddComponent<Animator>();
        GameObject flash = Make("Flash", lightning.transform, 0, 0, "white_flash");
        flash.AddComponent<FlashUpdate>().AlfaDec = 2;
        flash.SetActive(false);
        FlashLightning flashLightning = lightning.AddComponent<FlashLightning>();
        flashLightning.flash = flash;
        flashLightning.enabled = false;

        Make("RainSystem", null, 0, 5, null).AddComponent<ParticleSystem>();

        GameObject sky = Make("Sky", null, 0, 4, "sky");
        GameObject darkener = Make("Darkener", null, 0, 0, "darkness");
        darkener.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
        darkener.SetActive(false);
        GodWrathScript wrath = Make("GodWrath", null, 0, 0, null).AddComponent<GodWrathScript>();
        wrath.Sky = sky;
        wrath.Darkener = darkener;
        wrath.MaxFlashes = 2;
        wrath.FlashTime = 0.25f;
        wrath.FlashColor = new Color(1, 0.2f, 0.2f, 1);

        GameObject volcano = Make("Volcano", null, 5, 0, "volcano");
        volcano.GetComponent<SpriteRenderer>().enabled = false;
        volcano.AddComponent<Animator>();

        GameObject prayers = Make("ContenitorePrayer", null, 0, -3, null);
        // One array is shared by all five rabbits, so a change to an element through one rabbit
        // shows in every rabbit.
        var rabbitLooks = new[] { new Sprite("rabbit_calm"), new Sprite("rabbit_happy"), new Sprite("rabbit_scared"), new Sprite("rabbit_ill") };
        for (int i = 0; i < 5; i++)
        {
            // Rabbits sit at x -4, -2, 0, 2 and 4, each with its tomb as a child at the same x.
            GameObject rabbit = Make("rabbit_" + i, prayers.transform, -4 + 2 * i, -3, "rabbit_calm");
            Make("Tomba", rabbit.transform, -4 + 2 * i, 0, "tomb");
            RabbitStatus status = rabbit.AddComponent<RabbitStatus>();
            status.ImageStatus = rabbitLooks;
            status.SpeedFall = 3;
        }

        Make("sfondosakura_1", null, 0, 4.5f, "sakura_panel");

        GameObject timeBar = Make("TimeBar", null, 0, 4, null);
        timeBar.tag = "Pergamena";
        timeBar.AddComponent<Collider2D>();
        // The bar's fields are filled after AddComponent, so they are set only if its Start runs
        // after this method returns.
        TimeBar bar = timeBar.AddComponent<TimeBar>();
        bar.WholeBar = Make("WholeBar", timeBar.transform, 0, 4, "scroll");
        // Head and tail sit 2.22 either side of the bar's centre.
        bar.HeadBar = Make("HeadBar", timeBar.transform, -2.22f, 4, "scroll_head");
        bar.TailBar = Make("TailBar", timeBar.transform, 2.22f, 4, "scroll_tail");

        GameObject sounds = Make("GestoreSuoni", null, 0, 0, null);
        foreach (string sound in new[] { "normal_miao", "angry_miao", "confirm_miao", "thunder_1", "thunder_2", "thunder_3", "rain" })
        {
            Make(sound, sounds.transform, 0, 0, null).AddComponent<AudioSource>();
        }

        GameObject waypoints = Make("Waypoints", null, 0, 3, null);
        waypoints.tag = "WaypointManager";
        waypoints.AddComponent<BufferWaypointsManager>();
        for (int i = 0; i < 6; i++)
        {
            // Six slots at x -5, -3, -1, 1, 3 and 5.
            Make("slot_" + i, waypoints.transform, -5 + 2 * i, 3, null);
        }

        GameObject gestures = Make("GesturesUpdate", null, 0, 0, null);
        gestures.tag = "GestureUpdate";
        gestures.AddComponent<GesturesUpdate>();

        GameObject prefabs = Make("Prefabs", null, 0, 0, null);
        GameObject calamityContainer = Make("CalamityContainer", prefabs.transform, 0, 0, "calamity");
        // The container is made before its parent is deactivated, so the player holds an object
        // that is inactive in the hierarchy.
        prefabs.SetActive(false);
        Player player = Make("Player", null, 0, 0, null).AddComponent<Player>();
        string[] calamities = { "lightning", "trees_sway", "trees_storm", "rain", "volcano", "rabbit_plague" };
        // Calam and MySprites are parallel six-entry arrays in the order of calamities: index 4 is
        // volcano_button and volcano_icon.
        player.Calam = Array.ConvertAll(calamities, c => new Texture2D(c + "_button"));
        player.MySprites = Array.ConvertAll(calamities, c => new Sprite(c + "_icon"));
        player.CalamityContainer = calamityContainer;

        GameObject portraitMessage = Make("NotSupportedMessage", null, 0, 0, "turn_to_landscape");
        portraitMessage.SetActive(false);
        Make("OrientationManager", null, 0, 0, null).AddComponent<OrientationManager>().notSupportedMessage = portraitMessage;

        GameObject title = Make("Title", null, 0, 5, null);
        title.AddComponent<Text>();
        title.AddComponent<AppName>();

        GameObject gestureIcon = Make("GestureIcon", null, 6, 4, "gesture_idle");
        // spr[0] is the idle picture the icon starts with; spr[1] is the seen picture.
        gestureIcon.AddComponent<gestInterface>().spr = new[] { new Sprite("gesture_idle"), new Sprite("gesture_seen") };

        Make("Music", null, 0, 0, null).AddComponent<DontDestroy>();
    }

    /// <summary>
    /// With a null sprite no SpriteRenderer is added, so a lookup of that component on such an
    /// object finds none.
    /// </summary>
    private static GameObject Make(string name, Transform parent, float x, float y, string sprite)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        // The position is set after parenting, through position, which in Unity terms is a world
        // position.
        gameObject.transform.position = new Vector3(x, y, 0);
        if (sprite != null)
        {
            gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        }
        return gameObject;
    }
}
