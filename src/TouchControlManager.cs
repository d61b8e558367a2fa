/*
 * Keeps a scene-wide registry of touch controls keyed by their object name, plus a second registry
 * of their axes keyed by axis name, and offers static methods that read or change settings on them
 * by name. Controls enter through AddControl, which calls RegisterControl to record the control
 * and then one or two of its axes depending on its exact runtime type; RemoveControl undoes this.
 * The lookups go through GetOrCreateInstance, so the single manager is found or created on first
 * use. Those lookups write into two shared static fields. Most misses log a warning and return a
 * fixed fallback, while the typed getters and image setters stay silent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton MonoBehaviour that holds both registries; callers normally use its static methods
/// rather than a scene reference.
/// </summary>
public class TouchControlManager : MonoBehaviour
{
	// GLOBAL
	public static TouchControlManager Instance;
	/// <summary>
	/// Axis registry keyed by ETCAxis.name. Axes from different controls that share a name collide:
	/// only the first one registered is kept.
	/// </summary>
	private Dictionary<string, ETCAxis> axisDic = new Dictionary<string, ETCAxis>();
	/// <summary>
	/// Control registry keyed by the component's name, which in Unity is its GameObject's name. Two
	/// controls on objects with the same name cannot both be registered.
	/// </summary>
	private Dictionary<string, ETCBase> baseDic = new Dictionary<string, ETCBase>();
	/// <summary>
	/// Shared out-targets for every lookup below. TryGetValue sets them to null on a miss, and
	/// otherwise they keep pointing at the last control or axis found until the next lookup
	/// overwrites them.
	/// </summary>
	private static ETCBase inputbase;
	private static ETCAxis axis;

	// INITIALISE
    public static TouchControlManager GetOrCreateInstance()
    {
        // Unity's bool conversion is false both for null and for a destroyed object, so a
        // destroyed manager also triggers a new search.
        if (!Instance)
        {
            // Looks for a manager that already exists in the loaded scene before creating one, so
            // a manager placed in the scene by hand is reused.
            Instance = FindObjectOfType(typeof(TouchControlManager)) as TouchControlManager;
            if (!Instance)
            {
                // No manager exists, so one is created on a new GameObject named "ETCInput" and
                // stored directly in Instance.
                Instance = new GameObject("ETCInput").AddComponent<TouchControlManager>();
			}
		}
		return Instance;
    }

	// REGISTER A CONTROL SCHEME
	public void RegisterControl(ETCBase cs)
	{
		// A second control with an already-used name is rejected with a warning, and none of its
		// axes are registered either.
		if (baseDic.ContainsKey(cs.name))
		{
			Debug.LogWarning("EasyTouchControls already registered :" + cs.name);
			return;
		}
		// The control is recorded before its axes, so it stays registered even when its axis names
		// clash and RegisterAxis rejects them.
		baseDic.Add(cs.name, cs);
		// GetType() is compared exactly, so a subclass of these four types matches none of the
		// branches and registers no axes. Joysticks, touch pads and D-pads register an X and a Y
		// axis; a button registers one; any other type is only in baseDic.
		if (cs.GetType() == typeof(ETCJoystick))
		{
			RegisterAxis((cs as ETCJoystick).axisX);
			RegisterAxis((cs as ETCJoystick).axisY);
			return;
		}
		if (cs.GetType() == typeof(ETCTouchPad))
		{
			RegisterAxis((cs as ETCTouchPad).axisX);
			RegisterAxis((cs as ETCTouchPad).axisY);
			return;
		}
		if (cs.GetType() == typeof(ETCDPad))
		{
			RegisterAxis((cs as ETCDPad).axisX);
			RegisterAxis((cs as ETCDPad).axisY);
			return;
		}
		if (cs.GetType() == typeof(ETCButton))
		{
			RegisterAxis((cs as ETCButton).axis);
		}
	}

	// UNREGISTER A CONTROL SCHEME
	public void UnregisterControl(ETCBase cs)
	{
		// Nothing is removed when the component is disabled, so its control and axis entries stay
		// registered. Removal is by name, so it drops whatever entry is stored under cs.name, even
		// one that belongs to another control with that name.
		if (baseDic.ContainsKey(cs.name) && cs.enabled)
		{
			baseDic.Remove(cs.name);
			// Uses the same exact-type dispatch as RegisterControl, so each control releases
			// exactly the axes it added.
			if (cs.GetType() == typeof(ETCJoystick))
			{
				UnRegisterAxis((cs as ETCJoystick).axisX);
				UnRegisterAxis((cs as ETCJoystick).axisY);
				return;
			}
			if (cs.GetType() == typeof(ETCTouchPad))
			{
				UnRegisterAxis((cs as ETCTouchPad).axisX);
				UnRegisterAxis((cs as ETCTouchPad).axisY);
				return;
			}
			if (cs.GetType() == typeof(ETCDPad))
			{
				UnRegisterAxis((cs as ETCDPad).axisX);
				UnRegisterAxis((cs as ETCDPad).axisY);
				return;
			}
			if (cs.GetType() == typeof(ETCButton))
			{
				UnRegisterAxis((cs as ETCButton).axis);
			}
		}
	}
	public void Setup()
	{
	}
	/// <summary>
	/// Static entry point for controls to register themselves; it creates the manager first if none
	/// exists yet.
	/// </summary>
	public static void AddControl(ETCBase c)
	{
		GetOrCreateInstance().RegisterControl(c);
	}
	/// <summary>
	/// Static counterpart of AddControl; it goes through UnregisterControl, so the enabled check
	/// applies.
	/// </summary>
	public static void RemoveControl(ETCBase c)
	{
		GetOrCreateInstance().UnregisterControl(c);
	}
	/// <summary>
	/// Forwards to the control's own SetActivation; a name that is not registered only logs a
	/// warning.
	/// </summary>
	public static void SetControlActivated(string name, bool active)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            inputbase.SetActivation(active);
            return;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
	}
	public static bool IsControlActivated(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            return inputbase.GetActivation();
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
		return false;
	}
	/// <summary>
	/// The bool is passed to SetTouchOffSet, and GetControlMode below reads it back through
	/// GetTouchOffSet.
	/// </summary>
	public static void SetControlMode(string name, bool active)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            inputbase.SetTouchOffSet(active);
            return;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
	}
	public static bool GetControlMode(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            return inputbase.GetTouchOffSet();
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
		return false;
	}
	/// <summary>
	/// The setters and getters for swipe-in and swipe-out change the control's fields directly with
	/// no other side effect.
	/// </summary>
	public static void SetSwipeIn(string name, bool active)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            inputbase.isSwipeIn = active;
            return;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
	}
	public static bool GetSwipeIn(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            return inputbase.isSwipeIn;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
		return false;
	}
	public static void SetSwipeOut(string name, bool active)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            inputbase.isSwipeOut = active;
            return;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
	}
	/// <summary>
	/// Only the name is used for the lookup; the result is the stored isSwipeOut flag, or false on
	/// a miss.
	/// </summary>
	public static bool GetSwipeOut(string name, bool v)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            return inputbase.isSwipeOut;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
		return false;
	}
	public static void SetDPadAxisCount(string name, ETCBase.DPadAxisMode axesCount)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            inputbase.dPadAxisCount = axesCount;
            return;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
	}
	/// <summary>
	/// A missing name returns DPadAxisMode.one, so the result cannot tell a missing control from
	/// one set to that mode.
	/// </summary>
	public static ETCBase.DPadAxisMode GetDPadAxisCount(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            return inputbase.dPadAxisCount;
        }
        Debug.LogWarning("No EasyTouchControls :" + name + " found in the scene");
		return ETCBase.DPadAxisMode.one;
	}
	/// <summary>
	/// Returns null with no warning when the name is missing or the control is not exactly an
	/// ETCJoystick. The same pattern applies to GetDPad, GetTouchPad and GetButton.
	/// </summary>
	public static ETCJoystick GetJoystick(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase) && inputbase.GetType() == typeof(ETCJoystick))
		{
			return (ETCJoystick)inputbase;
		}
		return null;
	}
	public static ETCDPad GetDPad(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase) && inputbase.GetType() == typeof(ETCDPad))
		{
			return (ETCDPad)inputbase;
		}
		return null;
	}
	public static ETCTouchPad GetTouchPad(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase) && inputbase.GetType() == typeof(ETCTouchPad))
		{
			return (ETCTouchPad)inputbase;
		}
		return null;
	}
	public static ETCButton GetButton(string name)
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase) && inputbase.GetType() == typeof(ETCButton))
		{
			return (ETCButton)inputbase;
		}
		return null;
	}
	/// <summary>
	/// Reads the Image on the control's own GameObject, not on its children. default(Color) is
	/// (0,0,0,0), so leaving out imgColor makes the image fully transparent. A missing name or
	/// missing Image is silently ignored.
	/// </summary>
	public static void SetImage(string name, Sprite img, Color imgColor = default(Color))
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase))
        {
            Image componentInChildren = inputbase.GetComponent<Image>();
            if (componentInChildren)
            {
                componentInChildren.sprite = img;
                componentInChildren.color = imgColor;
            }
        }
    }
	/// <summary>
	/// Applies only when the control is exactly an ETCJoystick; the sprite and colour go to the
	/// Image on its thumb object. The same transparent-default rule as SetImage applies.
	/// </summary>
	public static void SetJoystickThumbImage(string name, Sprite img, Color imgColor = default(Color))
	{
        if (GetOrCreateInstance().baseDic.TryGetValue(name, out inputbase) && inputbase.GetType() == typeof(ETCJoystick))
		{
			ETCJoystick eTCJoystick = (ETCJoystick)inputbase;
			if (eTCJoystick)
			{
				Image component = eTCJoystick.thumb.GetComponent<Image>();
				if (component)
				{
					component.sprite = img;
					component.color = imgColor;
				}
			}
		}
	}
	public static void SetButtonSprite(string name, Sprite img, Color imgColor = default(Color))
	{
	}
	/// <summary>
	/// Writes the same speed field as SetAxisSpeed further down.
	/// </summary>
	public static void SetAxisMoveSpeed(string axisName, float value)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(axisName, out axis))
        {
            axis.speed = value;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + axisName + " found in the scene");
	}
	public static void SetAxisGravity(string axisName, float value)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(axisName, out axis))
        {
            axis.gravity = value;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + axisName + " found in the scene");
	}
	/// <summary>
	/// Goes through GetJoystick, so a missing name or a control of another type is ignored without
	/// a warning.
	/// </summary>
	public static void SetJoystickTmSpeed(string name, float tNewValue)
	{
        ETCJoystick control = GetJoystick(name);
        if (control)
        {
            control.tmSpeed = tNewValue;
        }
    }
    /// <summary>
    /// Zeroes both the current value and the speed value, so later reads of either return 0 until
    /// the axis updates them again.
    /// </summary>
    public static void ResetAxisValues(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.axisValue = 0f;
            axis.axisSpeedValue = 0f;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// The axis setters and getters from here on follow one pattern: look the axis up by name, then
	/// write or read a single field. On a miss, bool getters return false and float getters return
	/// -1, which matches a real stored -1.
	/// </summary>
	public static void SetAxisEnabled(string name, bool enable)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.enable = enable;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool IsAxisEnabled(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.enable;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	public static void SetAxisInverted(string name, bool inverted)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.invertedAxis = inverted;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool IsAxisInverted(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.invertedAxis;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	/// <summary>
	/// The dead value is stored as given, with no range check here.
	/// </summary>
	public static void SetAxisDeadValue(string name, float deadValue)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.deadValue = deadValue;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// Returns -1 on a miss; see the note above SetAxisEnabled.
	/// </summary>
	public static float GetAxisDeadValue(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.deadValue;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisSpeed(string name, float speed)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.speed = speed;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisSpeed(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.speed;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisThreshold(string name, float threshold)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.axisThreshold = threshold;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisThreshold(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.axisThreshold;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	/// <summary>
	/// Turns the isEnertia flag on or off; the amount is set separately through SetAxisInertia.
	/// </summary>
	public static void SetAxisInertiaEnabled(string name, bool isEnertia)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.isEnertia = isEnertia;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool GetAxisInertiaEnabled(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.isEnertia;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	public static void SetAxisInertia(string name, float inertia)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.inertia = inertia;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisInertia(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.inertia;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisInertiaThreshold(string name, float inertiaThreshold)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.inertiaThreshold = inertiaThreshold;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisInertiaThreshold(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.inertiaThreshold;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	/// <summary>
	/// Turns auto-stabilisation on or off; its speed and threshold are set separately below.
	/// </summary>
	public static void SetAxisAutoStab(string name, bool isAutoStab)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.isAutoStab = isAutoStab;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool GetAxisAutoStab(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.isAutoStab;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	public static void SetAxisAutoStabSpeed(string name, float autoStabSpeed)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.autoStabSpeed = autoStabSpeed;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisAutoStabSpeed(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.autoStabSpeed;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisAutoStabThreshold(string name, float autoStabThreshold)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.autoStabThreshold = autoStabThreshold;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisAutoStabThreshold(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.autoStabThreshold;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisClampRotation(string name, bool isClampRotation)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.isClampRotation = isClampRotation;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool GetAxisClampRotation(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.isClampRotation;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	/// <summary>
	/// Sets both limits in one lookup. They are stored as given, so min is not checked against max
	/// here.
	/// </summary>
	public static void SetAxisAngleRange(string name, float min, float max)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.minAngle = min;
            axis.maxAngle = max;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// Changes only the lower limit and leaves maxAngle unchanged.
	/// </summary>
	public static void SetAxisMinAngle(string name, float min)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.minAngle = min;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static void SetAxisMaxAngle(string name, float max)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.maxAngle = max;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisMinAngle(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.minAngle;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static float GetAxisMaxAngle(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.maxAngle;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	/// <summary>
	/// Sets the transform through the axis's SetCameraTransform method rather than writing a field
	/// directly.
	/// </summary>
	public static void SetAxisTransform(string name, Transform c)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.SetCameraTransform(c);
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// Returns null on a miss, which looks the same as an axis that has no transform set.
	/// </summary>
	public static Transform GetAxisTransform(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.GetCameraTransform();
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return null;
	}
	public static void SetAxisDirectAction(string name, ETCAxis.AxisDirectAction directAction)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.directAction = directAction;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// Falls back to AxisDirectAction.none on a miss.
	/// </summary>
	public static ETCAxis.AxisDirectAction GetAxisDirectAction(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.directAction;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return ETCAxis.AxisDirectAction.none;
	}
	public static void SetAxisInfluenced(string name, ETCAxis.AxisInfluence influenced)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.axisInfluenced = influenced;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	/// <summary>
	/// Falls back to AxisInfluence.OnMove on a miss, which cannot be told apart from an axis
	/// actually set to OnMove.
	/// </summary>
	public static ETCAxis.AxisInfluence GetAxisInfluenced(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.axisInfluenced;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return ETCAxis.AxisInfluence.OnMove;
	}
	/// <summary>
	/// Turns value-over-time on or off; its step and maximum are set separately below.
	/// </summary>
	public static void SetAxisValueOverTime(string name, bool overTime)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.isValueOverTime = overTime;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static bool IsAxisValueOverTime(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.isValueOverTime;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return false;
	}
	public static void SetAxisOverTimeStep(string name, float timeStep)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.overTimeStep = timeStep;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisOverTimeStep(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.overTimeStep;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	public static void SetAxisMaxOverTimeValue(string name, float maxValue)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            axis.maxOverTimeValue = maxValue;
            return;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
	}
	public static float GetAxisMaxOverTimeValue(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.maxOverTimeValue;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return -1f;
	}
	/// <summary>
	/// Returns 0 on a miss, so it looks the same as an axis at rest. GetAxisValueOrNegative below
	/// reads the same field but returns -1 on a miss.
	/// </summary>
	public static float GetAxisValue(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.axisValue;
        }
        Debug.LogWarning("No EasyTouchControls Axis :" + name + " found in the scene");
		return 0f;
	}
	/// <summary>
	/// Reads axisSpeedValue, the second value that ResetAxisValues zeroes.
	/// </summary>
	public static float GetAxisSpeedValue(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.axisSpeedValue;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
		return 0f;
	}
	/// <summary>
	/// The numbered state checks map to AxisState values: First up, Second down, Third right,
	/// Fourth left, Fifth upRight, Sixth upLeft, Seventh downRight, Eighth downLeft, Ninth none,
	/// NinthOrTenth none or pressed, Eleventh released. Each returns false, with a warning, when
	/// the name is missing.
	/// </summary>
	public static bool IsAxisStateFirst(string name)
	{
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.up)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the axis state is down.
    /// </summary>
    public static bool IsAxisStateSecond(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.down)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the axis state is right.
    /// </summary>
    public static bool IsAxisStateThird(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.right)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the axis state is left.
    /// </summary>
    public static bool IsAxisStateFourth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.left)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is exactly upRight; a plain up or right state returns false.
    /// </summary>
    public static bool IsAxisStateFifth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.upRight)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is exactly upLeft.
    /// </summary>
    public static bool IsAxisStateSixth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.upLeft)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is exactly downRight.
    /// </summary>
    public static bool IsAxisStateSeventh(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.downRight)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is exactly downLeft.
    /// </summary>
    public static bool IsAxisStateEighth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.downLeft)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is none. A missing axis also returns false, so false does not prove
    /// the axis is active.
    /// </summary>
    public static bool IsAxisStateNinth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.none)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// Accepts two states, none or pressed, so it is true both at rest and while pressed.
    /// </summary>
    public static bool IsAxisStateNinthOrTenth(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.none || axis.axisState == ETCAxis.AxisState.pressed)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// True only when the state is released.
    /// </summary>
    public static bool IsAxisStateEleventh(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            if (axis.axisState == ETCAxis.AxisState.released)
            {
                return true;
            }
            return false;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return false;
    }
    /// <summary>
    /// Same read as GetAxisValue, but a miss returns -1. The caller can tell a miss from rest only
    /// when the axis value cannot itself be -1.
    /// </summary>
    public static float GetAxisValueOrNegative(string name)
    {
        if (GetOrCreateInstance().axisDic.TryGetValue(name, out axis))
        {
            return axis.axisValue;
        }
        Debug.LogWarning(name + "is not a registred Axis Name");
        return -1f;
    }
    /// <summary>
    /// The parameter hides the static axis field inside this method. The duplicate check goes
    /// through the singleton's dictionary and the insert uses this object's own; the two are the
    /// same when this object is the singleton. A duplicate logs a warning and keeps the first axis.
    /// </summary>
    private void RegisterAxis(ETCAxis axis)
	{
		if (GetOrCreateInstance().axisDic.ContainsKey(axis.name))
		{
			Debug.LogWarning("Axis already registered :" + axis.name);
			return;
		}
		axisDic.Add(axis.name, axis);
	}
	/// <summary>
	/// Removes by name without warning, so an axis that was never registered is ignored. An axis
	/// registered under the same name by another control is removed as well.
	/// </summary>
	private void UnRegisterAxis(ETCAxis axis)
	{
		if (GetOrCreateInstance().axisDic.ContainsKey(axis.name))
		{
			axisDic.Remove(axis.name);
		}
	}
}
