using System.Reflection;
using UnityEngine;

// The part of EasyTouch's gesture engine (InputUtility in this build) that the stand-in in stubs/ can't hold, as it
// reads the finger through the project's own copy of its input class (InputTracker), and the scene's tap receivers:
// each frame the finger is read from the pointer (the host's `touch x y`); a press let go is a tap, which reaches
// OnTap(gesture) of the topmost open panel or dialog, as the scene's QuickTap components were set to call.
public class TouchInput : MonoBehaviour
{
	private readonly InputTracker tracker = new InputTracker();

	private TouchPointData finger;

	private void Update()
	{
		this.finger = this.tracker.BuildPointerInfo(0, this.finger);
		if (this.finger == null || this.finger.Phase != TouchPhase.Ended)
		{
			return;
		}
		TouchPointInfo tap = new TouchPointInfo();
		tap.fingerIndex = this.finger.fingerIndex;
		tap.position = this.finger.position;
		tap.Gesture = InputUtility.TouchGesture.Tap;
		// The last one drawn is on top: the last open receiver in the hierarchy's order.
		MonoBehaviour top = null;
		MethodInfo onTap = null;
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo method = behaviour.GetType().GetMethod("OnTap", new System.Type[] { typeof(TouchPointInfo) });
			if (method != null && behaviour.isActiveAndEnabled)
			{
				top = behaviour;
				onTap = method;
			}
		}
		if (top != null)
		{
			onTap.Invoke(top, new object[] { tap });
		}
	}
}
