// Stand-in for UnityEngine.Resources and the assets it gives (Unity engine): loads from the folder that
// the host names; missing art is a blank placeholder (a Sprite, an AudioClip, a prefab is a placeholder
// GameObject).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// The folder that stands for the game's Resources folder; the host sets it.
		public static string Folder = "";

		public static Object Load(string path, Type type)
		{
			return Resources.Make(type, Path.GetFileName(path));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Resources.Load(path, typeof(T));
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string folder = Path.Combine(Resources.Folder, path);
			if (Resources.Folder != "" && Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder))
				{
					found.Add((T)Resources.Make(typeof(T), Path.GetFileNameWithoutExtension(file)));
				}
			}
			return found.ToArray();
		}

		private static Object Make(Type type, string name)
		{
			if (type == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name);
				Engine.RemoveRoot(prefab);
				prefab.placeholder = true;
				prefab.asset = true;
				return prefab;
			}
			Object made = (Object)Activator.CreateInstance(type);
			made.name = name;
			return made;
		}
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class AudioClip : Object
	{
		public float length;
	}

	// The speaker: a device; it keeps its state and plays nothing.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			this.isPlaying = this.clip != null;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}

		public void PlayOneShot(AudioClip shot)
		{
		}
	}
}
