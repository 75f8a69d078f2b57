/*
 * Drives a Generator through its lifecycle and each frame stream against scenes set with
 * Engine.SetScene, checking that scene lines come back in colour, skeleton, gesture, exercise and
 * combined frames. xUnit builds a new instance per test, so each test starts with its own
 * Generator and an empty scene, and Dispose releases the generator and deletes scene.txt. Frame
 * handlers record into Events collections, which tests read with Next, passing a count taken
 * beforehand to look only at entries after a Shutdown or Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalteTor.Net;
using DalteTor.Net.AllFrames;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ColorImage;
using DalteTor.Net.Exceptions;
using DalteTor.Net.ExtremeMotion;
using DalteTor.Net.ExtremeMotion.Data;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Gesture;
using DalteTor.Net.ExtremeMotion.Interop.Types;
using DalteTor.Net.Interop.Types;
using Xunit;
using State = DalteTor.Net.BaseTypes.GeneratorBase.GeneratorState;

public class TrackingTests : IDisposable
{
    /// <summary>
    /// A field initializer, so each per-test instance owns a fresh Generator.
    /// </summary>
    private readonly Generator generator = new Generator();

    public TrackingTests()
    {
        Engine.SetScene();
    }

    public void Dispose()
    {
        generator.Dispose();
        File.Delete("scene.txt");
    }

    [Fact]
    public void LifeCycleRaisesEachStateAndDisposeShutsTheEngineDown()
    {
        var states = new List<State>();
        generator.GeneratorStateChanged += states.Add;
        generator.Initialize(PlatformType.WINDOWS);
        generator.Start();
        generator.Stop();
        generator.Reset();
        generator.Shutdown();
        // Stop falls back to Initialized and Reset reports Resumed, so the five calls give five
        // states in call order. After Shutdown the generator counts as uninitialized, so Start
        // throws.
        Assert.Equal(new[] { State.Initialized, State.Started, State.Initialized, State.Resumed, State.Idle }, states);
        Assert.Throws<NotInitializedException>(() => generator.Start());

        states.Clear();
        generator.Initialize(PlatformType.ANDROID);
        // Disposing an initialized generator raises Idle without any Shutdown call.
        generator.Dispose();
        Assert.Equal(new[] { State.Initialized, State.Idle }, states);

        // The lock shared by every generator outlives a disposed one.
        var next = new Generator();
        next.Initialize(PlatformType.WINDOWS);
        next.DataStream.Enable();
        Assert.True(next.IsInitialized);
        next.Dispose();
        Assert.False(next.IsInitialized);
    }

    [Fact]
    public void FedImageComesBackInColourFramesWithItsWarnings()
    {
        Engine.SetScene("warning 10", "warning 30");
        var frames = new Events<Tuple<byte[], ImageWarnings, ImageStreamWarnings, int, int>>();
        generator.ColorImageFrameReady += (sender, e) =>
        {
            using (var frame = (ColorImageFrame)e.OpenFrame())
            {
                // The pixels are cloned inside the using block so the recorded bytes stay
                // independent of the pooled image once the frame is disposed.
                frames.Add(Tuple.Create((byte[])frame.ColorImage.Image.Clone(), frame.Warnings, e.Stream.Warnings, frame.Width, frame.PixelDataLength));
            }
        };
        // A first run at the default size, long enough to fill all 17 pooled images, then a
        // larger image after a Shutdown.
        generator.Initialize(PlatformType.WINDOWS);
        generator.ColorImageStream.Enable();
        // A default-size frame holds 640 × 480 × 3 = 921,600 bytes.
        Assert.Equal(640 * 480 * 3, frames.Next(from: 17).Item5);
        generator.Shutdown();
        // 480 × 640 × 4 = 1,228,800 bytes with values cycling 0 to 250, which the later search
        // matches byte for byte.
        byte[] pattern = Enumerable.Range(0, 480 * 640 * 4).Select(i => (byte)(i % 251)).ToArray();
        // Feeding an image while the generator is shut down throws.
        Assert.Throws<NotInitializedException>(() => DirectImageFeed.HandleCapturedImage(0, pattern));
        int before = frames.Count;
        // With an explicit 480x640 RGBA8888 ImageInfo, the fed frame reports Width 480 and a
        // length equal to the pattern's.
        generator.Initialize(PlatformType.WINDOWS, new ImageInfo(ImageResolution.Resolution480x640, ImageInfo.ImageFormat.RGBA8888));
        generator.ColorImageStream.Enable();

        DirectImageFeed.HandleCapturedImage(0, pattern);

        // Searches only frames recorded after the restart and takes the one whose bytes equal the
        // pattern, skipping any other frames.
        var fed = frames.Next(f => f.Item1.SequenceEqual(pattern), before);
        // The scene's two warning lines surface split between the frame's warnings and the
        // stream's warnings.
        Assert.Equal(ImageWarnings.LightLow, fed.Item2);
        Assert.Equal(ImageStreamWarnings.LowFrameRate, fed.Item3);
        Assert.Equal(480, fed.Item4);
        Assert.Equal(pattern.Length, fed.Item5);
    }

    [Fact]
    public void SkeletonFramesCarryTheSceneAndStaleFramesAreIgnoredAfterReset()
    {
        Engine.SetScene("skeleton 3 1.5 10", "joint 3 0.1 0.6 2.0 0.5 0.2 2", "joint 7 -0.3 0.1 1.9 0.2 0.6 1",
            "warning 21", "warning 2");
        var skeletons = new Events<Skeleton>();
        generator.DataFrameReady += (sender, e) =>
        {
            using (var frame = (DataFrame)e.OpenFrame())
            {
                skeletons.Add(frame.Skeletons[0]);
            }
        };
        generator.Initialize(PlatformType.ANDROID);
        generator.DataStream.Enable();
        generator.Start();

        // The first skeleton read back carries the proximity and head angle from the skeleton line
        // and positions from the joint lines.
        Skeleton skeleton = skeletons.Next();
        Assert.Equal(TrackingState.Tracked, skeleton.TrackingState);
        Assert.Equal(1, skeleton.ID);
        Assert.Equal(1.5f, skeleton.Proximity.SkeletonProximity);
        Assert.Equal(10, skeleton.HeadAngle.SkeletonHeadAngle);
        Assert.Equal(FrameEdges.Far | FrameEdges.Left, skeleton.FrameEdges);
        Joint head = skeleton.Joints[(int)JointType.Head];
        Assert.Equal(new Point { X = 0.1f, Y = 0.6f, Z = 2.0f, ImgCoordNormHorizontal = 0.5f, ImgCoordNormVertical = 0.2f }, head.skeletonPoint);
        Assert.Equal(JointTrackingState.Tracked, head.jointTrackingState);
        Assert.Equal(JointTrackingState.Inferred, skeleton.Joints[(int)JointType.HandLeft].jointTrackingState);

        // Counting before Reset keeps the lookups that follow to frames recorded after it.
        int beforeReset = skeletons.Count;
        generator.Reset();
        // The first frame after Reset shows Calibrating, and a Tracked frame follows later.
        Assert.Equal(TrackingState.Calibrating, skeletons.Next(from: beforeReset).TrackingState);
        Assert.Equal(TrackingState.Tracked, skeletons.Next(s => s.TrackingState == TrackingState.Tracked, beforeReset).TrackingState);
    }

    [Fact]
    public void GestureFramesCarryTypedGesturesAndTheRecognitionFileIsChecked()
    {
        Engine.SetScene("gesture 0 3 Colita", "gesture 1 7 HeadLeft 2", "gesture 3 9 Wings 45", "gesture 6 2 Down");
        var frames = new Events<BaseGesture[]>();
        generator.GesturesFrameReady += (sender, e) =>
        {
            using (var frame = (GesturesFrame)e.OpenFrame())
            {
                frames.Add(frame.FirstSkeletonGestures());
            }
        };
        generator.Initialize(PlatformType.WINDOWS);
        generator.GesturesStream.Enable();
        generator.Start();

        // Gestures keep the scene's order. In each gesture line the second field becomes ID and
        // the third becomes Description, and a trailing number shows up as a type-specific
        // property such as RegionIndex or ArmsAngle.
        BaseGesture[] gestures = frames.Next();
        Assert.Equal(new[] { "Colita", "HeadLeft", "Wings", "Down" }, gestures.Select(g => g.Description));
        Assert.Equal(new[] { 3, 7, 9, 2 }, gestures.Select(g => g.ID));
        Assert.IsType<StaticPositionGesture>(gestures[0]);
        Assert.Equal(2, Assert.IsType<HeadPositionGesture>(gestures[1]).RegionIndex);
        Assert.Equal(45, Assert.IsType<WingsGesture>(gestures[2]).ArmsAngle);
        Assert.IsType<DownGesture>(gestures[3]);

        // A path to an existing file is accepted. A missing path raises
        // GenericEngineErrorException, and its message names the meta-poses file.
        generator.SetGestureRecognitionFile("scene.txt");
        var missing = Assert.Throws<GenericEngineErrorException>(() => generator.SetGestureRecognitionFile("no-such-file.xml"));
        Assert.Contains("Could not find meta-poses file", missing.Message);
    }

    [Fact]
    public void ExerciseFramesCarryTheChosenExerciseAndItsWarnings()
    {
        Engine.SetScene("exercise 4 Squat {\"reps\": 4}", "warning 40", "warning 42");
        var data = new Events<ExerciseData>();
        generator.ExerciseFrameReady += (sender, e) =>
        {
            using (var frame = (ExerciseFrame)e.OpenFrame())
            {
                var d = frame.ExerciseData;
                // Each field is copied into a new ExerciseData, so the record doesn't keep the
                // frame's own object past its using block.
                data.Add(new ExerciseData
                {
                    exerciseType = d.exerciseType, exerciseId = d.exerciseId, exerciseState = d.exerciseState,
                    exerciseDetections = d.exerciseDetections, description = d.description, jsonParams = d.jsonParams,
                    exerciseWarnings = d.exerciseWarnings
                });
            }
        };
        generator.Initialize(PlatformType.MAC);
        generator.ExerciseStream.Enable();
        generator.Start();
        Assert.Equal(ExerciseState.NotAnalyzing, data.Next().exerciseState);

        generator.SetExercise(ExerciseType.ShoulderAbduction);
        // Waits for the first Analyzing frame. Its type is the one passed to SetExercise, while
        // the description and JSON parameters come from the scene line.
        ExerciseData chosen = data.Next(d => d.exerciseState == ExerciseState.Analyzing);
        Assert.Equal(ExerciseType.ShoulderAbduction, chosen.exerciseType);
        Assert.Equal(10u, chosen.exerciseId);
        Assert.Equal(4u, chosen.exerciseDetections);
        Assert.Equal("Squat", chosen.description);
        Assert.Equal("{\"reps\": 4}", chosen.jsonParams);
        Assert.Equal(ExerciseWarnings.LeftShrug | ExerciseWarnings.HeadTilt, chosen.exerciseWarnings);

        // An ExerciseType cast from 99 is rejected with ExerciseIdInvalidException.
        Assert.Throws<ExerciseIdInvalidException>(() => generator.SetExercise((ExerciseType)99));
    }

    [Fact]
    public void AllFramesReadyHoldsEveryStreamsArgsForOneFrame()
    {
        var sets = new Events<Tuple<FrameKey, EventArgs[]>>();
        generator.AllFramesReady += (sender, e) =>
        {
            using (var frame = (AllFramesFrame)e.OpenFrame())
            {
                sets.Add(Tuple.Create(frame.FrameKey, frame.FramesReadyEventArgs.ToArray()));
            }
        };
        generator.Initialize(PlatformType.WINDOWS);
        // All four streams are enabled, so each combined set is expected to carry one args object
        // per stream.
        generator.ColorImageStream.Enable();
        generator.DataStream.Enable();
        generator.GesturesStream.Enable();
        generator.ExerciseStream.Enable();
        generator.Start();

        var set = sets.Next();
        // Each stream's args appears exactly once in the set and carries the same FrameKey as the
        // set itself.
        Assert.Equal(set.Item1, Assert.Single(set.Item2.OfType<DataFrameReadyEventArgs>()).FrameKey);
        Assert.Equal(set.Item1, Assert.Single(set.Item2.OfType<GesturesFrameReadyEventArgs>()).FrameKey);
        Assert.Equal(set.Item1, Assert.Single(set.Item2.OfType<ExerciseFrameReadyEventArgs>()).FrameKey);
        Assert.Equal(set.Item1, Assert.Single(set.Item2.OfType<ColorImageFrameReadyEventArgs>()).FrameKey);
    }

    [Fact]
    public void AssemblyVersionIsTheLibrarys()
    {
        // GetAssemblyVersion must report the version of the assembly that defines GeneratorBase.
        Assert.Equal(typeof(GeneratorBase).Assembly.GetName().Version, HelperMethods.GetAssemblyVersion());
    }
}
