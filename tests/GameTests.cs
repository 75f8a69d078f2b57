using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs on the scene GameHost builds. The frame loop runs in real time until the
/// camera's pose is read, then faster than real time.
/// </summary>
public class GameTests : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The gesture wait below can succeed only if this file is written before the scene is
        // built.
        Engine.SetScene("gesture 0 3 Colita");
        // Redirected before BuildScene so that every line the game writes, including Debug.Log
        // output, is captured in output for Printed to count.
        Console.SetOut(output);
        GameHost.BuildScene();
        var reader = GameObject.FindGameObjectWithTag("GestureUpdate").GetComponent<GesturesUpdate>();
        Assert.True(Engine.StepUntil(() => reader.GestureName == "Colita"));
    }

    public void Dispose()
    {
        EngineLoop.UnloadScene();
        // Music survives UnloadScene (the last test shows this), so it is destroyed by hand.
        UnityEngine.Object.Destroy(GameObject.Find("Music"));
        // Platform is a static setting, so a test that switches to Android would otherwise leak
        // that into the tests after it.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(console);
        File.Delete("scene.txt");
    }

    private static void Run(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded, so Run(GameHost.FrameTime) is
        // exactly one frame.
        for (int i = 0; i < Math.Round(seconds / GameHost.FrameTime); i++)
        {
            EngineLoop.Step(GameHost.FrameTime);
        }
    }

    /// <summary>
    /// Clicks the god's button for a calamity, 1 to 6.
    /// </summary>
    private static void Queue(int calamity)
    {
        // Buttons sit 50 apart on the row at y 55: calamity 1 is clicked at x 265 and calamity 6
        // at x 515. The click is taken by the next OnGUI pass, so one frame is run.
        EngineLoop.Click(265 + 50 * (calamity - 1), 55);
        Run(GameHost.FrameTime);
    }

    /// <summary>
    /// Runs up to the start of the next beat.
    /// </summary>
    private void RunToNextBeat()
    {
        // A beat is marked by a "MusicTempo" line. This steps one frame at a time until one more
        // appears, gives up after 200 frames, and fails unless exactly one new line arrived.
        int beats = Printed("MusicTempo");
        for (int frame = 0; frame < 200 && Printed("MusicTempo") == beats; frame++)
        {
            Run(GameHost.FrameTime);
        }
        Assert.Equal(beats + 1, Printed("MusicTempo"));
    }

    private int Printed(string line)
    {
        // Counts whole lines equal to the text, so a longer line that contains it does not count.
        return output.ToString().Split(Environment.NewLine).Count(l => l == line);
    }

    private static string[] Queued()
    {
        var scene = new StringWriter();
        EngineLoop.PrintScene(scene);
        // The trailing space keeps only the clone lines themselves, not children whose path starts
        // with that name. Lines come in scene order, which is the order the clones were made.
        return scene.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("CalamityContainer(Clone) ")).ToArray();
    }

    private static SpriteRenderer Renderer(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>();
    }

    [Fact]
    public void ButtonsQueueUpToSixCalamitiesAtSuccessiveSlots()
    {
        for (int calamity = 1; calamity <= 6; calamity++)
        {
            Queue(calamity);
        }
        // A seventh click with six queued must add nothing: the queue and the "Add" count both
        // stay at six.
        Queue(1);

        string[] queued = Queued();
        string[] icons = { "lightning", "trees_sway", "trees_storm", "rain", "volcano", "rabbit_plague" };
        Assert.Equal(6, queued.Length);
        for (int slot = 0; slot < 6; slot++)
        {
            // Slot n sits at x = -5 + 2n, so slot 0 is at -5.00 and slot 5 at 5.00, all at height
            // 3.
            Assert.Contains(string.Format("pos=({0:F2}, 3.00, 0.00)", -5 + 2 * slot), queued[slot]);
            // The space after the sprite name stops one icon name from matching a longer one.
            Assert.Contains("sprite=" + icons[slot] + "_icon ", queued[slot]);
        }
        Assert.Equal(6, Printed("Add"));
    }

    [Fact]
    public void RainStrikesOnTheNextBeatWhileTheTimeBarShrinksAndResets()
    {
        Transform wholeBar = GameObject.Find("WholeBar").transform;
        Queue(4);
        Assert.Equal(0, Printed("RainSystem: particles play"));

        RunToNextBeat();
        Assert.Equal(1, Printed("RainSystem: particles play"));
        Assert.Equal(1, Printed("rain: sound plays"));
        Run(GameHost.FrameTime);
        // Just after the strike the bar is nearly full; about 1.5 s later it is near half.
        Assert.InRange(wholeBar.localScale.x, 0.95f, 1.0f);
        Run(1.5f);
        Assert.InRange(wholeBar.localScale.x, 0.45f, 0.55f);

        // The rain sound is still playing about 12.9 s after the strike beat and has stopped 0.2 s
        // later.
        Run(11.4f);
        Assert.Equal(0, Printed("rain: sound stops"));
        Run(0.2f);
        Assert.Equal(1, Printed("rain: sound stops"));
    }

    [Fact]
    public void TreesSwayOnTheBeatAndAreBackInPlaceFourSecondsLater()
    {
        Transform tree = GameObject.Find("tree_4").transform;
        Vector3 start = tree.position;
        Queue(2);
        RunToNextBeat();
        Run(0.5f);
        // Half a second after the beat the tree has moved sideways and tilted.
        Assert.NotEqual(start.x, tree.position.x);
        Assert.NotEqual(0, tree.rotation.z);

        // About 4.1 s after the beat, position and tilt must equal their starting values exactly,
        // and the tree's movement component is switched off.
        Run(3.6f);
        Assert.Equal(start.x, tree.position.x);
        Assert.Equal(0, tree.rotation.z);
        Assert.False(tree.GetComponent<movement>().enabled);
    }

    [Fact]
    public void PosesAreJudgedOneBeatAfterTheStrike()
    {
        // Two are queued: the first strikes on the next beat and is judged on the beat after that.
        // The second is judged one beat later still.
        Queue(3);
        Queue(4);
        RunToNextBeat();
        Assert.Equal(0, Printed("CORRECT"));
        RunToNextBeat();
        Assert.Equal(1, Printed("CORRECT"));
        Assert.Equal(1, Printed("confirm_miao: sound plays"));
        Run(GameHost.FrameTime);
        Assert.Equal("rabbit_happy", Renderer("rabbit_0").sprite.name);
        // After the first judgement only the rain clone is left, and it has moved up to slot 0 at
        // x -5.
        string front = Assert.Single(Queued());
        Assert.Contains("pos=(-5.00, 3.00, 0.00) rot=0.0 scale=(1.00, 1.00, 1.00) sprite=rain_icon ", front);

        RunToNextBeat();
        // Rain is judged as a failure, which empties the queue.
        Assert.Equal(1, Printed("FAIL"));
        Assert.Equal(1, Printed("angry_miao: sound plays"));
        Assert.Empty(Queued());
        bool skyFlashed = false, darkened = false;
        // The sky flash and the Darkener are brief, so they are sampled every frame for 100
        // frames. Both must appear at some point and both must be gone by the end.
        for (int frame = 0; frame < 100; frame++)
        {
            Run(GameHost.FrameTime);
            skyFlashed |= Renderer("Sky").color.g < 1;
            darkened |= GameObject.Find("Darkener") != null;
        }
        Assert.True(skyFlashed);
        Assert.True(darkened);
        Assert.Null(GameObject.Find("Darkener"));
        Assert.Equal(Color.white, Renderer("Sky").color);

        var rabbits = Enumerable.Range(0, 5).Select(i => GameObject.Find("rabbit_" + i)).ToArray();
        // Exactly one rabbit has its renderer hidden. Its first child must be no higher than the
        // rabbit, and the other four show the scared sprite.
        GameObject dead = Assert.Single(rabbits, r => !r.GetComponent<SpriteRenderer>().enabled);
        Assert.True(dead.transform.GetChild(0).position.y <= dead.transform.position.y);
        Assert.All(rabbits.Where(r => r != dead), r => Assert.Equal("rabbit_scared", r.GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void PortraitWarningShowsOnPhonesInPortraitOnly()
    {
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Run(0.1f);
        // On the default Linux platform, portrait shows no warning.
        Assert.Null(GameObject.Find("NotSupportedMessage"));

        Application.platform = RuntimePlatform.Android;
        Run(0.1f);
        Transform message = GameObject.Find("NotSupportedMessage").transform;
        // For a turn about z, z/w of the quaternion is the tangent of half the angle. A ratio of 1
        // means a half angle of 45°, a +90° turn, and -1 further down means -90°. Both are checked
        // to 3 decimals.
        Assert.Equal(1, message.localRotation.z / message.localRotation.w, 3);

        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Run(0.1f);
        Assert.Null(GameObject.Find("NotSupportedMessage"));

        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Run(0.1f);
        Assert.NotNull(GameObject.Find("NotSupportedMessage"));
        // message still holds the transform found earlier, so this checks that the same object is
        // now turned the other way.
        Assert.Equal(-1, message.localRotation.z / message.localRotation.w, 3);

        Input.deviceOrientation = DeviceOrientation.LandscapeRight;
        Run(0.1f);
        Assert.Null(GameObject.Find("NotSupportedMessage"));
    }

    [Fact]
    public void TitleIsWrittenIntoItsText()
    {
        Assert.Equal("Visual Skeleton Sample", GameObject.Find("Title").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void GestureIconSwitchesSpritesAndMusicOutlivesTheScene()
    {
        gestInterface icon = GameObject.Find("GestureIcon").GetComponent<gestInterface>();
        icon.CambiaSprite1();
        Assert.Equal("gesture_seen", Renderer("GestureIcon").sprite.name);
        icon.CambiaSprite0();
        Assert.Equal("gesture_idle", Renderer("GestureIcon").sprite.name);

        // UnloadScene spares only root objects kept with DontDestroyOnLoad, so the icon goes and
        // Music stays.
        EngineLoop.UnloadScene();
        Assert.Null(GameObject.Find("GestureIcon"));
        Assert.NotNull(GameObject.Find("Music"));
    }
}
