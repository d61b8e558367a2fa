/*
 * Mutable per-pointer record of input modes, positions, timings, drag settings, and press, hover
 * and selection targets.
 */
using UnityEngine;

public class TouchState
{
	public InputUtility.InputMode PrimaryMode = InputUtility.InputMode.Mouse;

	public InputUtility.InputMode SecondaryMode = InputUtility.InputMode.Mouse;

	public int PointerId;

	public int TapCount;

	public float Pressure;

	public float Threshold;

	public Vector2 StartPosition;

	public Vector2 CurrentPosition;

	public Vector2 DeltaPosition;

	public Vector2 LastPosition;

	public float StartTime;

	public float HoldDuration;

	public float PressedTime;

	public bool IsDragging;

	public bool IsEnabled = true;

	public float DragThreshold;

	public float DragScale;

	public GameObject PressedObject;

	public GameObject HoveredObject;

	public Camera EventCamera;

	public bool IsPressed;

	public bool IsSelected;

	public GameObject SelectedObject;

	public bool IsClicked;

	public bool IsReleased;

	public bool IsHeld;

	public float ScrollAmount;

	/// <summary>
	/// Clears the press targets and the pressed flag, but leaves selection, position and timing
	/// fields as they are.
	/// </summary>
	public void ResetPressState()
	{
		PressedObject = null;
		HoveredObject = null;
		EventCamera = null;
		IsPressed = false;
	}

	/// <summary>
	/// Selection is cleared separately, so it can survive a new press.
	/// </summary>
	public void ResetSelectState()
	{
		IsSelected = false;
		SelectedObject = null;
	}
}
