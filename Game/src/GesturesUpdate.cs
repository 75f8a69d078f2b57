/*
 * Reads the player's pose: runs the tracking generator's gestures stream and keeps the
 * description of the latest recognised gesture in GestureName, empty when a frame has none.
 */
using UnityEngine;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ExtremeMotion;
using DalteTor.Net.ExtremeMotion.Gesture;

public class GesturesUpdate : MonoBehaviour {

	public PlatformType Platform = PlatformType.WINDOWS;
	public string GestureName = "";

	private Generator myGenerator;

	// Use this for initialization
	void Start () {
		myGenerator = new Generator();
		myGenerator.Initialize(Platform);
		myGenerator.GesturesStream.Enable();
		myGenerator.GesturesFrameReady += OnGesturesFrameReady;
		myGenerator.Start();
	}

	private void OnGesturesFrameReady(object sender, GesturesFrameReadyEventArgs e)
	{
		using (GesturesFrame frame = e.OpenFrame() as GesturesFrame)
		{
			if (frame == null)
				return;

			BaseGesture[] gestures = frame.FirstSkeletonGestures();
			GestureName = gestures.Length > 0 ? gestures[0].Description : "";
		}
	}

	void OnDestroy () {
		if (myGenerator != null)
			myGenerator.Dispose();
	}
}
