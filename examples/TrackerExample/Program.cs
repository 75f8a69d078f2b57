/*
 * Runs the tracking generator for a few seconds and prints one line for every event it raises.
 * Arguments: platform (default WINDOWS) and seconds (default 2).
 */
using System;
using System.Linq;
using System.Threading;
using DalteTor.Net;
using DalteTor.Net.AllFrames;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ColorImage;
using DalteTor.Net.ExtremeMotion;
using DalteTor.Net.ExtremeMotion.Data;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Gesture;
using DalteTor.Net.ExtremeMotion.Interop.Types;

/// <summary>
/// Generator options come from the command line and every handler only prints.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Parsing ignores case, so "windows" works; an unknown name throws ArgumentException, and
        // seconds is parsed with the current culture.
        PlatformType platform = args.Length > 0 ? Enum.Parse<PlatformType>(args[0], true) : PlatformType.WINDOWS;
        double seconds = args.Length > 1 ? double.Parse(args[1]) : 2;

        var generator = new Generator();
        // Handlers are attached before Initialize, so events raised from Initialize onward are
        // printed too.
        generator.GeneratorStateChanged += state => Console.WriteLine("state: " + state);
        generator.ColorImageFrameReady += OnColorImage;
        generator.DataFrameReady += OnData;
        generator.GesturesFrameReady += OnGestures;
        generator.ExerciseFrameReady += OnExercise;
        // Once AllFramesReady has a handler, UpdateStreamerInternalInvocations sets
        // HasInternalInvocations on every streamer.
        generator.AllFramesReady += OnAllFrames;

        generator.Initialize(platform);
        generator.ColorImageStream.Enable();
        generator.DataStream.Enable();
        generator.GesturesStream.Enable();
        generator.ExerciseStream.Enable();
        generator.Start();
        // The sleep sets the run length; only events raised before Stop are printed.
        Thread.Sleep(TimeSpan.FromSeconds(seconds));
        generator.Stop();
        generator.Shutdown();
        generator.Dispose();
    }

    static void OnColorImage(object sender, ColorImageFrameReadyEventArgs e)
    {
        // The as-cast yields null both when OpenFrame returns null and for a different frame type,
        // and using disposes the frame at the end of the block.
        using (var frame = e.OpenFrame() as ColorImageFrame)
        {
            if (frame == null) return;
            byte[] image = frame.ColorImage.Image;
            // Prints up to the first four bytes as hex pairs joined by dashes; Math.Min keeps this
            // in range for images shorter than four bytes.
            Console.WriteLine("image {0}: {1}x{2}, warnings {3}, stream warnings {4}, first bytes {5}",
                frame.FrameKey, frame.Width, frame.Height, frame.Warnings, e.Stream.Warnings,
                BitConverter.ToString(image, 0, Math.Min(4, image.Length)));
        }
    }

    static void OnData(object sender, DataFrameReadyEventArgs e)
    {
        using (var frame = e.OpenFrame() as DataFrame)
        {
            if (frame == null) return;
            foreach (Skeleton skeleton in frame.Skeletons)
            {
                // Joints is indexed by the int value of JointType, so the array must reach Head's
                // index.
                Joint head = skeleton.Joints[(int)JointType.Head];
                Console.WriteLine("skeleton {0}: id {1}, {2}, proximity {3}, head angle {4}, edges {5}, head at {6} ({7})",
                    frame.FrameKey, skeleton.ID, skeleton.TrackingState, skeleton.Proximity.SkeletonProximity,
                    skeleton.HeadAngle.SkeletonHeadAngle, skeleton.FrameEdges, head.skeletonPoint, head.jointTrackingState);
            }
        }
    }

    static void OnGestures(object sender, GesturesFrameReadyEventArgs e)
    {
        using (var frame = e.OpenFrame() as GesturesFrame)
        {
            if (frame == null) return;
            // Only gestures of the first skeleton are printed.
            foreach (BaseGesture gesture in frame.FirstSkeletonGestures())
            {
                // HeadPositionGesture adds its region and WingsGesture its arms angle; any other
                // gesture adds nothing.
                string extra = gesture is HeadPositionGesture ? " region " + ((HeadPositionGesture)gesture).RegionIndex
                    : gesture is WingsGesture ? " arms angle " + ((WingsGesture)gesture).ArmsAngle : "";
                Console.WriteLine("gesture {0}: {1} id {2} {3}{4}", frame.FrameKey, gesture.Type, gesture.ID, gesture.Description, extra);
            }
        }
    }

    static void OnExercise(object sender, ExerciseFrameReadyEventArgs e)
    {
        using (var frame = e.OpenFrame() as ExerciseFrame)
        {
            if (frame == null) return;
            ExerciseData data = frame.ExerciseData;
            Console.WriteLine("exercise {0}: {1}, {2}, detections {3}, {4} {5}, warnings {6}", frame.FrameKey,
                data.exerciseType, data.exerciseState, data.exerciseDetections, data.description, data.jsonParams, data.exerciseWarnings);
        }
    }

    static void OnAllFrames(object sender, AllFramesReadyEventArgs e)
    {
        using (var frame = e.OpenFrame() as AllFramesFrame)
        {
            if (frame == null) return;
            // Entries of FramesReadyEventArgs may be null and are skipped; the rest print as their
            // type names, for example "DataFrameReadyEventArgs, GesturesFrameReadyEventArgs".
            Console.WriteLine("all frames {0}: {1}", frame.FrameKey,
                string.Join(", ", frame.FramesReadyEventArgs.Where(a => a != null).Select(a => a.GetType().Name)));
        }
    }
}
