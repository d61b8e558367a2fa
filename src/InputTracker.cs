/*
 * Turns mouse input into touch-like pointer data, and lets held modifier keys simulate a second
 * finger for two-finger input on a desktop. CountTouches decides how many pointers exist this
 * frame, then BuildPointerInfo is called for each index to fill a TouchPointData with phase, delta
 * and click count. The per-finger arrays carry positions, times and click counts between frames,
 * and secondPosition, pointerOffset and mirrorCenter keep the simulated finger's placement.
 */
using UnityEngine;

public class InputTracker
{
	/// <summary>
	/// Each per-finger array has two slots: index 0 is the mouse and index 1 is the simulated
	/// second finger.
	/// </summary>
	private Vector2[] lastPositions = new Vector2[2];

	private int[] clickCounts = new int[2];

	private float[] pressStartTimes = new float[2];

	private float[] lastUpdateTimes = new float[2];

	private float[] firstClickTimes = new float[2];

	private bool offsetCaptured;

	private Vector2 pointerOffset;

	private Vector2 secondPosition;

	private Vector2 mirrorCenter;

	public int CountTouches()
	{
		return CountTouches(false);
	}

	private int CountTouches(bool touchOnly)
	{
		int count = 0;
		// Real touches are read when requested or when the InputUtility instance enables them;
		// otherwise the mouse acts as one finger.
		if (touchOnly || InputUtility.GetInstance().readRealTouches)
		{
			count = Input.touchCount;
		}
		else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
		{
			// The button-up frame still counts as a touch, so BuildPointerInfo can report the
			// Ended phase.
			count = 1;
			if (InputUtility.GetSecondFingerSimulation() && (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(InputUtility.GetInstance().mirrorFingerKey) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(InputUtility.GetInstance().offsetFingerKey)))
			{
				count = 2;
			}
			// A simulating key released this frame keeps the count at 2, so the second finger gets
			// its Ended phase before it disappears.
			if (InputUtility.GetSecondFingerSimulation() && (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(InputUtility.GetInstance().mirrorFingerKey) || Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(InputUtility.GetInstance().offsetFingerKey)))
			{
				count = 2;
			}
			if (count == 0)
			{
				mirrorCenter = Vector2.zero;
				lastPositions[0] = new Vector2(-1f, -1f);
				lastPositions[1] = new Vector2(-1f, -1f);
			}
		}
		return count;
	}

	/// <summary>
	/// Reuses the given object when one is provided and keeps its Mode, while a new object is
	/// marked as Mouse input. Returns null when the mouse button is neither held nor released this
	/// frame.
	/// </summary>
	public TouchPointData BuildPointerInfo(int index, TouchPointData reuse)
	{
		TouchPointData pointerData;
		if (reuse != null)
		{
			pointerData = reuse;
		}
		else
		{
			pointerData = new TouchPointData();
			pointerData.Mode = InputUtility.InputMode.Mouse;
		}
		// Releasing a simulating key ends finger 1 at its last simulated position, even while the
		// mouse is still held.
		if (index == 1 && (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(InputUtility.GetInstance().mirrorFingerKey) || Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(InputUtility.GetInstance().offsetFingerKey)))
		{
			pointerData.fingerIndex = index;
			pointerData.position = secondPosition;
			pointerData.deltaPosition = pointerData.position - secondPosition;
			pointerData.ClickCount = clickCounts[index];
			pointerData.deltaTime = Time.realtimeSinceStartup - lastUpdateTimes[index];
			pointerData.Phase = TouchPhase.Ended;
			return pointerData;
		}
		if (Input.GetMouseButton(0))
		{
			pointerData.fingerIndex = index;
			pointerData.position = GetPointerPosition(index);
			// A click series expires 0.5 s after its first click. For example, a press 0.3 s after
			// the first click counts as click 2, while a press at 0.6 s resets the count and
			// becomes click 1.
			if (Time.realtimeSinceStartup - firstClickTimes[index] > 0.5f)
			{
				clickCounts[index] = 0;
			}
			if (Input.GetMouseButtonDown(0) || (index == 1 && (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(InputUtility.GetInstance().mirrorFingerKey) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(InputUtility.GetInstance().offsetFingerKey))))
			{
				pointerData.position = GetPointerPosition(index);
				pointerData.deltaPosition = Vector2.zero;
				clickCounts[index]++;
				pointerData.ClickCount = clickCounts[index];
				pressStartTimes[index] = Time.realtimeSinceStartup;
				lastUpdateTimes[index] = pressStartTimes[index];
				pointerData.deltaTime = 0f;
				pointerData.Phase = TouchPhase.Began;
				if (index == 1)
				{
					secondPosition = pointerData.position;
					lastPositions[index] = pointerData.position;
				}
				else
				{
					lastPositions[index] = pointerData.position;
				}
				if (clickCounts[index] == 1)
				{
					firstClickTimes[index] = Time.realtimeSinceStartup;
				}
				return pointerData;
			}
			pointerData.deltaPosition = pointerData.position - lastPositions[index];
			pointerData.ClickCount = clickCounts[index];
			pointerData.deltaTime = Time.realtimeSinceStartup - lastUpdateTimes[index];
			// Movement under one pixel (squared length below 1) counts as Stationary.
			if (pointerData.deltaPosition.sqrMagnitude < 1f)
			{
				pointerData.Phase = TouchPhase.Stationary;
			}
			else
			{
				pointerData.Phase = TouchPhase.Moved;
			}
			lastPositions[index] = pointerData.position;
			lastUpdateTimes[index] = Time.realtimeSinceStartup;
			return pointerData;
		}
		if (Input.GetMouseButtonUp(0))
		{
			pointerData.fingerIndex = index;
			pointerData.position = GetPointerPosition(index);
			pointerData.deltaPosition = pointerData.position - lastPositions[index];
			pointerData.ClickCount = clickCounts[index];
			pointerData.deltaTime = Time.realtimeSinceStartup - lastUpdateTimes[index];
			pointerData.Phase = TouchPhase.Ended;
			lastPositions[index] = pointerData.position;
			return pointerData;
		}
		return null;
	}

	/// <summary>
	/// Places the second finger according to the held keys. With both key groups held it uses
	/// offset mode and captures the offset once; mirror keys alone reflect the mouse, and offset
	/// keys alone reuse the last captured offset. With no modifier held it returns (-1, -1).
	/// </summary>
	public Vector2 GetModifiedDelta()
	{
		Vector2 vector = new Vector2(-1f, -1f);
		if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(InputUtility.GetInstance().mirrorFingerKey))
		{
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(InputUtility.GetInstance().offsetFingerKey))
			{
				if (!offsetCaptured)
				{
					offsetCaptured = true;
					pointerOffset = (Vector2)Input.mousePosition - secondPosition;
				}
				vector = GetOffsetPosition();
				return vector;
			}
		}
		if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(InputUtility.GetInstance().mirrorFingerKey))
		{
			vector = GetMirroredPosition();
			offsetCaptured = false;
			return vector;
		}
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(InputUtility.GetInstance().offsetFingerKey))
		{
			vector = GetOffsetPosition();
			offsetCaptured = false;
			return vector;
		}
		return vector;
	}

	private Vector2 GetPointerPosition(int index)
	{
		return (index != 0) ? GetModifiedDelta() : ((Vector2)Input.mousePosition);
	}

	private Vector2 GetMirroredPosition(bool unused = false)
	{
		Vector2 vector = default(Vector2);
		if (mirrorCenter == Vector2.zero)
		{
			// With no stored center, the mouse is reflected through the screen center. For
			// example, on a 1080-wide screen x 300 becomes 540 - (300 - 540) = 780.
			vector.x = (float)Screen.width / 2f - (Input.mousePosition.x - (float)Screen.width / 2f);
			vector.y = (float)Screen.height / 2f - (Input.mousePosition.y - (float)Screen.height / 2f);
		}
		else
		{
			vector.x = mirrorCenter.x - (Input.mousePosition.x - mirrorCenter.x);
			vector.y = mirrorCenter.y - (Input.mousePosition.y - mirrorCenter.y);
		}
		secondPosition = vector;
		return vector;
	}

	private Vector2 GetOffsetPosition()
	{
		Vector2 result = default(Vector2);
		result.x = Input.mousePosition.x - pointerOffset.x;
		result.y = Input.mousePosition.y - pointerOffset.y;
		// The midpoint of the two fingers becomes mirrorCenter, so mirror mode afterwards reflects
		// around that point.
		mirrorCenter = new Vector2((Input.mousePosition.x + result.x) / 2f, (Input.mousePosition.y + result.y) / 2f);
		secondPosition = result;
		return result;
	}
}
