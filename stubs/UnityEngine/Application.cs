// Stand-in for Unity's static services (Unity engine): Time on the stand-in's clock, Debug to standard
// error, Application, Screen, SystemInfo (the device id is a setting of the host), Input and Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			System.Text.StringBuilder trace = new System.Text.StringBuilder();
			foreach (string frame in (exception.StackTrace ?? "").Split('\n'))
			{
				if (!frame.Contains(" System.Reflection.") && !frame.Contains(" InvokeStub_"))
				{
					trace.Append('\n').Append(frame.TrimEnd());
				}
			}
			Console.Error.WriteLine(exception.GetType().FullName + ": " + exception.Message + trace);
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath = "";
		public static string dataPath = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		internal static bool quitting;

		public static bool isQuitting
		{
			get { return Application.quitting; }
		}

		/// <summary>
		/// This only logs and raises the quitting flag, where Unity's Application.Quit shuts the
		/// player down.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Application.quitting = true;
		}
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "";
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		LeftControl = 306,
		LeftAlt = 308,
		Mouse0 = 323
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	// The pointer: the host's `touch x y` presses it for one frame and lets it go on the next.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static int pressFrame = -1;
		internal static int releaseFrame = -1;
		public static Vector3 mousePosition;

		public static int touchCount
		{
			get { return 0; }
		}

		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.pressFrame = Engine.FrameCount + 1;
			Input.releaseFrame = Engine.FrameCount + 2;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && Time.frameCount >= Input.pressFrame && Time.frameCount < Input.releaseFrame;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Time.frameCount == Input.pressFrame;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && Time.frameCount == Input.releaseFrame;
		}

		public static bool GetKey(KeyCode key)
		{
			return Input.keys.Contains(key);
		}

		/// <summary>
		/// This gives false even for keys held in the set, unlike Unity, which is true on the frame
		/// the key went down; GetKeyUp below is the same.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			// This gives any Camera found, where Unity gives the first enabled camera tagged
			// MainCamera.
			get { return Object.FindObjectOfType<Camera>(); }
		}

		// An orthographic camera at the origin: a screen point is a world point.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position + this.transform.position;
		}
	}
}
