/*
 * Wraps a Java bridge object created with the current activity and forwards sound, time, text and
 * navigation requests to it as Java method calls. GetInstance creates one shared instance whose
 * constructor runs init. init loads every AudioClip from a Resources folder, builds the bridge,
 * derives region from data read through the activity, then registers each clip with the bridge and
 * caches it by name for GetClip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NativeAudio
{
	private NativeAudio()
	{
		this.init();
	}

	public static NativeAudio GetInstance()
	{
		if (NativeAudio.instance == null)
		{
			NativeAudio.instance = new NativeAudio();
		}
		return NativeAudio.instance;
	}

	public void HandleMessage(MainScreen a)
	{
	}

	public void SetContext(GameScreen a)
	{
		this.context = a;
	}

	public void init()
	{
		// initialized is set only after every step succeeds, so if a Java call throws, a later
		// init call starts again from the beginning.
		if (!this.initialized)
		{
			AudioClip[] array = Resources.LoadAll<AudioClip>(global::StringDecoder.DecodeInitText(""));
			this.unityClass = new AndroidJavaClass(global::StringDecoder.DecodeInitText(""));
			this.activity = this.unityClass.GetStatic<AndroidJavaObject>(global::StringDecoder.DecodeInitText(""));
			this.bridge = new AndroidJavaObject(global::StringDecoder.DecodeInitText(""), new object[]
			{
				5,
				this.activity
			});
			AndroidJavaClass androidJavaClass = new AndroidJavaClass(global::StringDecoder.DecodeInitText(""));
			AndroidJavaObject androidJavaObject = this.activity.Call<AndroidJavaObject>(global::StringDecoder.DecodeInitText(""), new object[0]);
			string text = this.activity.Call<string>(global::StringDecoder.DecodeInitText(""), new object[0]);
			int flag = androidJavaClass.GetStatic<int>(global::StringDecoder.DecodeInitText(""));
			// Calls a method on the object returned by the activity, passing the activity's string
			// and the static int, then reads an array field from the result.
			AndroidJavaObject[] array2 = androidJavaObject.Call<AndroidJavaObject>(global::StringDecoder.DecodeInitText(""), new object[]
			{
				text,
				flag
			}).Get<AndroidJavaObject[]>(global::StringDecoder.DecodeInitText(""));
			// region keeps its field default unless that array has an element. In that case the
			// first element's bytes are decoded with Encoding.Default and passed through Md5Hex
			// four times, each pass hashing the previous hex text.
			if (array2 != null && array2.Length >= 1)
			{
				this.region = Encoding.Default.GetString(array2[0].Call<byte[]>(global::StringDecoder.DecodeInitText(""), new object[0]));
				this.region = GameUtils.Md5Hex(GameUtils.Md5Hex(GameUtils.Md5Hex(GameUtils.Md5Hex(this.region))));
			}
			for (int i = 0; i < array.Length; i++)
			{
				// The int returned by loadSound is not kept. A clip with a duplicate name
				// overwrites the earlier cache entry.
				this.loadSound(array[i].name);
				this.clips[array[i].name] = array[i];
			}
			this.initialized = true;
		}
	}

	public void Release()
	{
		// Calls a method on the activity, then disposes unityClass and activity, so neither may be
		// used afterwards.
		this.activity.Call(global::StringDecoder.DecodeReleaseText(""), new object[0]);
		this.unityClass.Dispose();
		this.activity.Dispose();
	}

	public AudioClip GetClip(string a)
	{
		if (this.clips.ContainsKey(a))
		{
			return this.clips[a];
		}
		// Unknown names fall back to one fixed key. If no clip with that key was loaded, the
		// indexer throws KeyNotFoundException.
		return this.clips[global::StringDecoder.DecodeClipKey("BXJyb3I=")];
	}

	public void PlayCue(string a, ActionCallback b = null)
	{
		// The non-empty test matters because StartsWith with an empty prefix matches every cue.
		// Cues with the prefix are played and also sent to the bridge whatever soundEnabled says.
		if (global::StringDecoder.DecodeCueText("") != "" && a.StartsWith(global::StringDecoder.DecodeCueText("")))
		{
			this.playSound(a, 1f);
			this.bridge.Call(global::StringDecoder.DecodeCueText("TmxheVVybA=="), new object[]
			{
				a
			});
			return;
		}
		// Any other cue plays only when sound is enabled and the cue is not the one excluded name.
		if (!(a == global::StringDecoder.DecodeCueText("SW9jYW8=")) && this.soundEnabled)
		{
			this.playSound(a, 1f);
		}
	}

	public long GetCurrentTime()
	{
		return this.bridge.Call<long>(global::StringDecoder.DecodeTimeMethod(""), new object[0]);
	}

	public string GetNativeText1()
	{
		return this.bridge.Call<string>(global::StringDecoder.DecodeText1Method(""), new object[0]);
	}

	public string GetNativeText2()
	{
		return this.bridge.Call<string>(global::StringDecoder.DecodeText2Method(""), new object[0]);
	}

	public string getImageUrl()
	{
		return this.bridge.Call<string>(global::StringDecoder.DecodeImageMethod(""), new object[0]);
	}

	public void playSound(string a, float b)
	{
		// Passes the cue name and volume through to the bridge's play method.
		this.bridge.Call(global::StringDecoder.DecodePlayMethod(""), new object[]
		{
			a,
			b
		});
	}

	public void goToQQ(string a)
	{
		this.bridge.Call(global::StringDecoder.DecodeQqMethod("P29Ub1FR"), new object[]
		{
			a
		});
	}

	public void goToMore()
	{
		this.bridge.Call(global::StringDecoder.DecodeMoreMethod("V29Ub01vcmU="), new object[0]);
	}

	public int loadSound(string a)
	{
		return this.bridge.Call<int>(global::StringDecoder.DecodeLoadMethod(""), new object[]
		{
			a
		});
	}

	public void unloadSound(int a)
	{
		this.bridge.Call(global::StringDecoder.DecodeUnloadMethod(""), new object[]
		{
			a
		});
	}

	private static NativeAudio instance;

	private bool initialized;

	public AudioSource sfxSource;

	public AndroidJavaClass unityClass;

	public AndroidJavaObject activity;

	private AndroidJavaObject bridge;

	private GameScreen context;

	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public string region = global::StringDecoder.DecodeDefaultRegion("MW5pdA==");

	public bool soundEnabled = true;
}
