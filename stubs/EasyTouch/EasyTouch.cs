// Stand-in for EasyTouch and EasyTouch Controls (its gesture class is InputUtility in this build): the
// members that src/ calls, written from its callers. The pointer comes from the engine stand-in's mouse.
using System;
using UnityEngine;

// The gesture settings singleton (old name InputUtility).
public class InputUtility
{
	public enum InputMode
	{
		Mouse,
		Touch
	}

	public enum TouchGesture
	{
		None,
		Tap,
		DoubleTap,
		Swipe
	}

	public enum ScreenMapping
	{
		Screen,
		World
	}

	private static readonly InputUtility settings = new InputUtility();
	// Read the real touch count (a phone) rather than the mouse.
	public bool readRealTouches;
	// The keys that fake a second finger beside Alt and Control.
	public KeyCode mirrorFingerKey = KeyCode.None;
	public KeyCode offsetFingerKey = KeyCode.None;

	public static InputUtility GetInstance()
	{
		return InputUtility.settings;
	}

	// Whether a second finger may be simulated with the keyboard.
	public static bool GetSecondFingerSimulation()
	{
		return false;
	}

	// Whether the finger is over a UI element; the stand-in has no raycaster.
	public static bool IsFingerOverUIElement(int fingerIndex)
	{
		return false;
	}

	public static GameObject GetPressedObject(int fingerIndex, bool includeUI)
	{
		return null;
	}

	public static GameObject GetHoveredObject(int fingerIndex, bool includeUI)
	{
		return null;
	}
}

// The base of a finger's data: finger index, position, delta and time since the last change.
public class BaseFinger
{
	public int fingerIndex;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;
}

public class ETCAxis
{
	public enum AxisDirectAction
	{
		none,
		Rotate,
		Translate
	}

	public enum AxisInfluence
	{
		OnMove,
		OnPress
	}

	public enum AxisState
	{
		none,
		pressed,
		released,
		up,
		down,
		left,
		right,
		upRight,
		upLeft,
		downRight,
		downLeft
	}

	public string name = "";
	public bool enable = true;
	public float speed;
	public float gravity;
	public float axisValue;
	public float axisSpeedValue;
	public bool invertedAxis;
	public float deadValue;
	public float axisThreshold;
	public bool isEnertia;
	public float inertia;
	public float inertiaThreshold;
	public bool isAutoStab;
	public float autoStabSpeed;
	public float autoStabThreshold;
	public bool isClampRotation;
	public float minAngle;
	public float maxAngle;
	public ETCAxis.AxisDirectAction directAction;
	public ETCAxis.AxisInfluence axisInfluenced;
	public bool isValueOverTime;
	public float overTimeStep;
	public float maxOverTimeValue;
	public ETCAxis.AxisState axisState;
	private Transform cameraTransform;

	public void SetCameraTransform(Transform transform)
	{
		this.cameraTransform = transform;
	}

	public Transform GetCameraTransform()
	{
		return this.cameraTransform;
	}
}

public class ETCBase : MonoBehaviour
{
	public enum DPadAxisMode
	{
		one,
		two
	}

	public ETCBase.DPadAxisMode dPadAxisCount;
	public bool isSwipeIn;
	public bool isSwipeOut;
	private bool activated = true;
	private bool touchOffset;

	public void SetActivation(bool value)
	{
		this.activated = value;
	}

	public bool GetActivation()
	{
		return this.activated;
	}

	public void SetTouchOffSet(bool value)
	{
		this.touchOffset = value;
	}

	public bool GetTouchOffSet()
	{
		return this.touchOffset;
	}
}

public class ETCJoystick : ETCBase
{
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
	public RectTransform thumb;
	public float tmSpeed;
}

public class ETCTouchPad : ETCBase
{
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
}

public class ETCDPad : ETCBase
{
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
}

public class ETCButton : ETCBase
{
	public ETCAxis axis = new ETCAxis();
}
