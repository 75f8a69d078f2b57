/*
 * Checks that a GesturesUpdate component's GestureName follows the gesture in the engine's scene
 * and returns to an empty string once the scene is emptied.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GestureReadingTests : IDisposable
{
    public void Dispose()
    {
        // Unloads the scene and deletes scene.txt after each test.
        EngineLoop.UnloadScene();
        File.Delete("scene.txt");
    }

    [Fact]
    public void GestureNameFollowsThePoseTheCameraSees()
    {
        Engine.SetScene("gesture 0 3 Colita");
        var reader = new GameObject("GestureUpdate").AddComponent<GesturesUpdate>();

        Assert.True(Engine.StepUntil(() => reader.GestureName == "Colita"));
        Engine.SetScene();
        Assert.True(Engine.StepUntil(() => reader.GestureName == ""));
    }
}
