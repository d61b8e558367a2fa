// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): the phone's
// side isn't here. A call answers plainly by the type asked for: a Java object is another bridge object,
// an array is empty, a long is the device clock in milliseconds (the stand-in's own clock, which moves
// with the frames), anything else its default. Nothing on the Java side ever calls a proxy back; the last call's
// arguments and the last proxy handed over are kept for a test to look at and call.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// The device clock at the start; the host may set it.
		public static long ClockStartMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public static long DeviceClockMillis
		{
			get { return AndroidJavaObject.ClockStartMillis + (long)(Time.realtimeSinceStartup * 1000.0); }
		}

		// The test seam: the arguments of the last call made on the phone's side (a sound played, a listener handed over).
		public static object[] LastCallArgs;

		public void Call(string methodName, params object[] args)
		{
			AndroidJavaObject.LastCallArgs = args;
			foreach (object arg in args)
			{
				if (arg is AndroidJavaProxy proxy)
				{
					AndroidJavaProxy.LastHandedOver = proxy;
				}
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return AndroidJavaObject.Answer<T>();
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return AndroidJavaObject.Answer<T>();
		}

		public T Get<T>(string fieldName)
		{
			return AndroidJavaObject.Answer<T>();
		}

		public T GetStatic<T>(string fieldName)
		{
			return AndroidJavaObject.Answer<T>();
		}

		internal static T Answer<T>()
		{
			Type type = typeof(T);
			if (type == typeof(long))
			{
				return (T)(object)AndroidJavaObject.DeviceClockMillis;
			}
			if (type.IsArray)
			{
				return (T)(object)Array.CreateInstance(type.GetElementType(), 0);
			}
			if (typeof(AndroidJavaObject).IsAssignableFrom(type))
			{
				return (T)(object)new AndroidJavaObject(type.Name);
			}
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		// The test seam: the listener last handed to the Java side, which never calls it; a test may call it itself.
		public static AndroidJavaProxy LastHandedOver;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}
	}
}
