/*
 * Finger state with gesture results, plus helpers that map its screen position to world space,
 * normalized coordinates, rectangles and the objects under it.
 */
using System;
using UnityEngine;

public class TouchPointInfo : BaseFinger, ICloneable
{
	public InputUtility.TouchGesture Gesture;

	public float Angle;

	public Vector2 Direction;

	public float Zoom;

	public float ZoomDelta;

	public float Distance;

	public InputUtility.ScreenMapping Mapping;

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so reference-type fields are shared with the original.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}

	public Vector3 ToWorldPoint(float depth)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, depth));
	}

	public Vector3 ToWorldPointAtDepth(Vector3 reference)
	{
		// The depth is the reference point's z in the main camera's local space, so the result
		// lies at the same camera distance as that point.
		return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, Camera.main.transform.InverseTransformPoint(reference).z));
	}

	public float GetDirectionAngle()
	{
		// Converts radians to degrees, giving -180 to 180; for example, a Direction of (0, 1)
		// gives 90.
		return Mathf.Atan2(Direction.normalized.y, Direction.normalized.x) * 57.29578f;
	}

	public Vector2 GetNormalizedPosition()
	{
		// Reduces to position divided by the screen size; e.g. x 540 on a 1080-wide screen gives 0.5.
		return new Vector2(100f / (float)Screen.width * position.x / 100f, 100f / (float)Screen.height * position.y / 100f);
	}

	public bool IsButtonHeld()
	{
		return InputUtility.IsFingerOverUIElement(fingerIndex);
	}

	public bool IsInsideRect(RectTransform rect, Camera camera = null)
	{
		return (!(camera == null)) ? RectTransformUtility.RectangleContainsScreenPoint(rect, position, camera) : RectTransformUtility.RectangleContainsScreenPoint(rect, position, null);
	}

	public GameObject GetPressedObject(bool includeUI = false)
	{
		return InputUtility.GetPressedObject(fingerIndex, includeUI);
	}

	public GameObject GetHoveredObject(bool includeUI = false)
	{
		return InputUtility.GetHoveredObject(fingerIndex, includeUI);
	}
}
