/*
 * Per-finger sample that InputTracker.BuildPointerInfo fills each frame with phase and click
 * count.
 */
using UnityEngine;

public class TouchPointData : BaseFinger
{
	public float Pressure;

	public Vector2 Offset;

	public int ClickCount;

	public TouchPhase Phase;

	public InputUtility.InputMode Mode;

	public InputUtility.TouchGesture Gesture;
}
