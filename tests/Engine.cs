using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

// The engine stand-in is one per process, so the tests that run it go one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the stand-in camera sees (its scene.txt in the working directory), and the game's frame
/// loop run in real time.
/// </summary>
public static class Engine
{
    public static void SetScene(params string[] lines)
    {
        File.WriteAllLines("scene.txt", lines);
    }

    /// <summary>
    /// Runs the game's frame loop in real time, 50 frames a second, until done, for five
    /// seconds at most.
    /// </summary>
    public static bool StepUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 250; frame++)
        {
            UnityEngine.EngineLoop.Step(0.02f);
            if (done())
            {
                return true;
            }
            Thread.Sleep(20);
        }
        return false;
    }
}

/// <summary>
/// Events gathered from the generator's threads.
/// </summary>
public class Events<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count
    {
        get { lock (_items) { return _items.Count; } }
    }

    public void Add(T item)
    {
        lock (_items)
        {
            _items.Add(item);
            Monitor.PulseAll(_items);
        }
    }

    /// <summary>
    /// The first item from index <paramref name="from"/> on that matches, waiting up to five seconds.
    /// </summary>
    public T Next(Func<T, bool> match = null, int from = 0)
    {
        DateTime deadline = DateTime.UtcNow.AddSeconds(5);
        lock (_items)
        {
            for (int i = from; ; i++)
            {
                while (i >= _items.Count)
                {
                    TimeSpan left = deadline - DateTime.UtcNow;
                    Assert.True(left > TimeSpan.Zero && Monitor.Wait(_items, left), "no matching event in time");
                }
                if (match == null || match(_items[i]))
                {
                    return _items[i];
                }
            }
        }
    }
}
