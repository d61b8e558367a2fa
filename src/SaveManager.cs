/*
 * The code keeps the game's saved state and loads its assets. SaveManager turns one PlayerSave
 * into a file whose name is the MD5 hex of the screen's locale and a number: the JSON is passed
 * through StringCipher, ten table-driven substring swaps and StringCipher again, and read back by
 * the mirror steps. TextLoader appends a line to a file when it starts, then half a second later
 * fetches a file through WWW and shows its text in an OnGUI label. ResourceCache preloads prefabs
 * and audio clips from Resources and caches sprites on first request. SaveManager2 fills its
 * fields and team from PlayerPrefs once, writes most setters through at once, and lets SaveAll
 * flush the queued and dirty parts before PlayerPrefs.Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using Core.Utils;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// Singleton whose private constructor leaves GetInstance as the only way to get one; saveData
/// stays null until LoadSlot runs, so LoadSlot must come before SaveSlot, which calls ToHashtable
/// on it.
/// </summary>
public class SaveManager
{
	private SaveManager()
	{
	}

	public String GetSaveDirectory()
	{
		String result = null;
		// Only in the Windows editor does the folder sit under Application.dataPath, joined with
		// the string StringDecoder.nhz returns; players and other editors use Unity's per-user
		// persistentDataPath.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			result = Application.dataPath + StringDecoder.nhz("");
		}
		else
		{
			result = Application.persistentDataPath;
		}
		return result;
	}

	public static SaveManager GetInstance()
	{
		// Built on the first call and handed back on every later one.
		return SaveManager.instance ?? (SaveManager.instance = new SaveManager());
	}

	public PlayerSave GetSaveData()
	{
		return this.saveData;
	}

	/// <summary>
	/// A missing file (null) or an empty one starts a new game through InitializeNewGame; anything
	/// else is parsed as a JSON object into a Hashtable and rebuilt by PlayerSave.FromHashtable.
	/// ApplyCode runs on both paths.
	/// </summary>
	public void LoadSlot(GameScreen screen)
	{
		var text = this.ReadSaveFile(screen);
		if (text == null || text == "")
		{
			this.saveData = new PlayerSave();
			this.saveData.InitializeNewGame(screen);
		}
		else
		{
			// The importer lets LitJson produce a JsonData from a JSON string value; it is
			// registered before ToObject so the parse can rely on it.
			JsonMapper.RegisterImporter<String, JsonData>((String value) => (JsonData) value);
			this.saveData = PlayerSave.FromHashtable(JsonMapper.ToObject<Hashtable>(text));
		}
		this.saveData.ApplyCode(screen);
	}

	public void SaveSlot(GameScreen screen)
	{
		// Slot -1 makes WriteSaveFile name the file from screen.Version, the same name
		// ReadSaveFile opens, so LoadSlot finds what this writes.
		this.WriteSaveFile(screen, JsonMapper.ToJson(this.saveData.ToHashtable()), true, -1);
	}

	/// <summary>
	/// With encrypt set, the text is ciphered, then ten Replace passes each swap the string from
	/// StringDecoder.nib for an entry of replacementTokens, then it is ciphered again. Each pass
	/// picks its entry by parsing its slot of tokenIndices with ParseIntOrDefault, passing the slot
	/// number as the default. ReadSaveFile runs the same swaps with the arguments exchanged between
	/// its two decrypts, so the tables and the pass order in the two methods must change together,
	/// or existing files stop reading back. The return value is the text as written.
	/// </summary>
	public String WriteSaveFile(GameScreen screen, String content, bool encrypt, int slotIndex = -1)
	{
		if (encrypt)
		{
			content = StringCipher.Encrypt(content, StringCipher.SecretKey);
			content = content.Replace(StringDecoder.nib("uA=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[0], 0)]);
			content = content.Replace(StringDecoder.nib("vg=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[1], 1)]);
			content = content.Replace(StringDecoder.nib("vA=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[3], 3)]);
			content = content.Replace(StringDecoder.nib("vQ=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[4], 4)]);
			content = content.Replace(StringDecoder.nib("vA=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[5], 5)]);
			content = content.Replace(StringDecoder.nib("sQ=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[6], 6)]);
			content = content.Replace(StringDecoder.nib("qQ=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[7], 7)]);
			content = content.Replace(StringDecoder.nib("sA=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[8], 8)]);
			content = content.Replace(StringDecoder.nib("sg=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[9], 9)]);
			content = content.Replace(StringDecoder.nib("tA=="), this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[10], 10)]);
			content = StringCipher.Encrypt(content, StringCipher.SecretKey);
		}
		String text;
		// The parentheses make the addition numeric before it is joined to the string: Version 2
		// adds "3", not "21". Slot -1 with Version 2 and slot 2 produce the same name, and
		// ReadSaveFile only opens the name built from Version.
		if (slotIndex == -1)
		{
			text = this.GetSaveDirectory() + StringDecoder.nib("9S8=") + GameUtils.Md5Hex(screen.Locale + StringDecoder.nib("9VhYREhf") + (screen.Version + 1));
		}
		else
		{
			text = this.GetSaveDirectory() + StringDecoder.nib("9S8=") + GameUtils.Md5Hex(screen.Locale + StringDecoder.nib("9VhYREhf") + (slotIndex + 1));
		}
		var fileInfo = new FileInfo(text);
		// Any earlier file is removed so the file holds only the new content.
		if (fileInfo.Exists)
		{
			fileInfo.Delete();
		}
		this.writer = fileInfo.CreateText();
		// WriteLine adds a line break at the end; ReadSaveFile joins lines without separators, so
		// the break is gone before decryption.
		this.writer.WriteLine(content);
		this.writer.Close();
		this.writer.Dispose();
		return content;
	}

	public String ReadSaveFile(GameScreen screen)
	{
		// The name is built exactly as on the slot -1 path of WriteSaveFile.
		string text = this.GetSaveDirectory() + StringDecoder.nib("9S8=") + GameUtils.Md5Hex(screen.Locale + StringDecoder.nib("9VhYREhf") + (screen.Version + 1));
		if (!new FileInfo(text).Exists)
		{
			// Null tells LoadSlot that no save exists and a new game should begin.
			return null;
		}
		string text2 = "";
		this.reader = new StreamReader(text, Encoding.UTF8);
		string text3;
		// Lines are joined with nothing between them, which removes every line break, including
		// any inside the stored text.
		while ((text3 = this.reader.ReadLine()) != null)
		{
			text2 += text3;
		}
		this.reader.Dispose();
		this.reader.Close();
		// Reverses the outer cipher pass first, then undoes the swaps, then the inner pass.
		text2 = StringCipher.Decrypt(text2, StringCipher.SecretKey);
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[0], 0)], StringDecoder.nib("uA=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[1], 1)], StringDecoder.nib("vg=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[3], 3)], StringDecoder.nib("vA=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[4], 4)], StringDecoder.nib("vQ=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[5], 5)], StringDecoder.nib("vA=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[6], 6)], StringDecoder.nib("sQ=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[7], 7)], StringDecoder.nib("qQ=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[8], 8)], StringDecoder.nib("sA=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[9], 9)], StringDecoder.nib("sg=="));
		text2 = text2.Replace(this.replacementTokens[GameUtils.ParseIntOrDefault(this.tokenIndices[10], 10)], StringDecoder.nib("tA=="));
		return StringCipher.Decrypt(text2, StringCipher.SecretKey);
	}

	/// <summary>
	/// The static pair applies the same three-step scheme as the file methods, but with cipherKeys,
	/// cipherKeyIndices and the strings from StringDecoder.nid, so it needs no instance; Decrypt
	/// must stay matched to it.
	/// </summary>
	public static String Encrypt(String text)
	{
		text = StringCipher.Encrypt(text, StringCipher.SecretKey);
		text = text.Replace(StringDecoder.nid("bw=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[0], 0)]);
		text = text.Replace(StringDecoder.nid("ag=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[1], 1)]);
		text = text.Replace(StringDecoder.nid("aA=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[3], 3)]);
		text = text.Replace(StringDecoder.nid("bQ=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[4], 4)]);
		text = text.Replace(StringDecoder.nid("aA=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[5], 5)]);
		text = text.Replace(StringDecoder.nid("ZQ=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[6], 6)]);
		text = text.Replace(StringDecoder.nid("fQ=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[7], 7)]);
		text = text.Replace(StringDecoder.nid("ZA=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[8], 8)]);
		text = text.Replace(StringDecoder.nid("Zg=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[9], 9)]);
		text = text.Replace(StringDecoder.nid("YA=="), SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[10], 10)]);
		return StringCipher.Encrypt(text, StringCipher.SecretKey);
	}

	public static String Decrypt(String text)
	{
		// Decrypt undoes the outer pass, replaces each cipherKeys entry with a string from
		// StringDecoder.nie, then undoes the inner pass.
		text = StringCipher.Decrypt(text, StringCipher.SecretKey);
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[0], 0)], StringDecoder.nie("dQ=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[1], 1)], StringDecoder.nie("cA=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[3], 3)], StringDecoder.nie("cg=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[4], 4)], StringDecoder.nie("dw=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[5], 5)], StringDecoder.nie("cg=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[6], 6)], StringDecoder.nie("fw=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[7], 7)], StringDecoder.nie("Zw=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[8], 8)], StringDecoder.nie("fg=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[9], 9)], StringDecoder.nie("fA=="));
		text = text.Replace(SaveManager.cipherKeys[GameUtils.ParseIntOrDefault(SaveManager.cipherKeyIndices[10], 10)], StringDecoder.nie("eg=="));
		return StringCipher.Decrypt(text, StringCipher.SecretKey);
	}

	private static SaveManager instance;

	private PlayerSave saveData;

	/// <summary>
	/// Eleven strings that the swap passes write into the ciphered text and search for when
	/// reading; a pass reaches its entry through tokenIndices.
	/// </summary>
	private String[] replacementTokens = new String[]
	{
		StringDecoder.nia("k5W1"), StringDecoder.nia("k5W4"), StringDecoder.nia("kp+b"), StringDecoder.nia("nIKK"), StringDecoder.nia("kLCN"), StringDecoder.nia("kI+j"), StringDecoder.nia("kq+E"), StringDecoder.nia("kbiA"), StringDecoder.nia("nLue"), StringDecoder.nia("k5yo"),
		StringDecoder.nia("nbO0")
	};

	/// <summary>
	/// Parsed as integers to choose the entry of replacementTokens for each swap pass.
	/// </summary>
	private String[] tokenIndices = new String[]
	{
		StringDecoder.nia("TQ=="), StringDecoder.nia("Rw=="), StringDecoder.nia("QQ=="), StringDecoder.nia("RA=="), StringDecoder.nia("RQ=="), StringDecoder.nia("RDA="), StringDecoder.nia("Rg=="), StringDecoder.nia("QA=="), StringDecoder.nia("TA=="), StringDecoder.nia("Qw=="),
		StringDecoder.nia("Qg==")
	};

	/// <summary>
	/// Holds a stream only while WriteSaveFile runs; it is closed before that method returns.
	/// </summary>
	private StreamWriter writer;

	private StreamReader reader;

	/// <summary>
	/// Public and static, so any change here alters both Encrypt and Decrypt at once, and text made
	/// before the change no longer reverses.
	/// </summary>
	public static String[] cipherKeys = new String[]
	{
		StringDecoder.nif("gIe6"), StringDecoder.nif("g6iT"), StringDecoder.nif("jbO8"), StringDecoder.nif("jL2j"), StringDecoder.nif("jKuu"), StringDecoder.nif("gICL"), StringDecoder.nif("gJm0"), StringDecoder.nif("jbK7"), StringDecoder.nif("gJuW"), StringDecoder.nif("gJqE"),
		StringDecoder.nif("jIyi")
	};

	public static String[] cipherKeyIndices = new String[]
	{
		StringDecoder.nif("XQ=="), StringDecoder.nif("Vw=="), StringDecoder.nif("UQ=="), StringDecoder.nif("VA=="), StringDecoder.nif("VQ=="), StringDecoder.nif("VDA="), StringDecoder.nif("Vg=="), StringDecoder.nif("UA=="), StringDecoder.nif("XA=="), StringDecoder.nif("Uw=="),
		StringDecoder.nif("Ug==")
	};
}

/// <summary>
/// Unity calls Start once, OnGUI every GUI event; the coroutines only fill labelText, which OnGUI
/// draws.
/// </summary>
public class TextLoader : MonoBehaviour
{
	public String GetDataDirectory()
	{
		String result = null;
		// Only iPhone players use persistentDataPath; every other platform, editors included, uses
		// dataPath joined with the string from StringDecoder.nii.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			result = Application.persistentDataPath;
		}
		else
		{
			result = Application.dataPath + StringDecoder.nii("");
		}
		return result;
	}

	private void Start()
	{
		// The append runs before the load is scheduled, so it happens first.
		this.AppendToFile(StringDecoder.nij(""), StringDecoder.nij(""));
		base.StartCoroutine(this.DelayedLoad());
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// Draws at a fixed 500 by 20 pixel box at the top left, so long text is cut off.
		GUI.Label(new Rect(10f, 10f, 500f, 20f), this.labelText);
	}

	private void SetLabel(String text)
	{
		this.labelText = text;
	}

	private IEnumerator DelayedLoad()
	{
		// Waits half a second of scaled game time before the fetch starts.
		yield return new WaitForSeconds(0.5f);
		// The load runs as its own coroutine, so this one ends without waiting for it.
		base.StartCoroutine(this.LoadFile(StringDecoder.nig("")));
		yield break;
	}

	private IEnumerator LoadFile(string fileName)
	{
		// The prefix goes before the folder path because WWW takes a URL, not a plain file path.
		var path = StringDecoder.nih("") + this.GetDataDirectory() + fileName;
		Debug.LogError(StringDecoder.nih("") + path);
		var www = new WWW(path);
		// Yielding the WWW suspends the coroutine until the request is done; the label is set only
		// after that.
		yield return www;
		Debug.LogError(StringDecoder.nih(""));
		this.SetLabel(www.text);
		yield break;
	}

	private void AppendToFile(String line, String fileName)
	{
		StreamWriter streamWriter;
		// A missing file is created and an existing one extended, so each call adds exactly one
		// line.
		var fileInfo = new FileInfo(this.GetDataDirectory() + StringDecoder.nik("7i8=") + fileName);
		if (!fileInfo.Exists)
		{
			streamWriter = fileInfo.CreateText();
		}
		else
		{
			streamWriter = fileInfo.AppendText();
		}
		streamWriter.WriteLine(line);
		streamWriter.Close();
		streamWriter.Dispose();
	}

	/// <summary>
	/// Shown until LoadFile replaces it.
	/// </summary>
	private String labelText = StringDecoder.nil("dm90IHR4dCBoYXMgYmVlbiBsb2FkZWQh");
}

/// <summary>
/// Singleton whose constructor does all preloading, so the first GetInstance call pays the cost of
/// reading every prefab and clip from Resources.
/// </summary>
public class ResourceCache
{
	private ResourceCache()
	{
		// prefabTemplates already exists here because field initializers run before the
		// constructor body.
		this.prefabs = new Dictionary<String, GameObject>();
		this.audioClips = new Dictionary<String, AudioClip>();
		var array = Resources.LoadAll<GameObject>(StringDecoder.nim(""));
		for (var i = 0; i < array.Length; i++)
		{
			// Dictionary.Add throws on a repeated key, so two prefabs with the same name make the
			// constructor, and with it GetInstance, throw.
			this.prefabs.Add(array[i].name, array[i]);
			this.prefabTemplates.Add(array[i].name, array[i]);
		}
		this.LoadAudioClips();
	}

	private void LoadAudioClips()
	{
		var array = Resources.LoadAll<AudioClip>(StringDecoder.nin(""));
		for (var i = 0; i < array.Length; i++)
		{
			try
			{
				// A repeated clip name throws inside Add and is caught, so the first clip loaded
				// under a name is kept and later ones are skipped.
				this.audioClips.Add(array[i].name, array[i]);
			}
			catch
			{
			}
		}
	}

	public AudioClip GetAudioClip(String name)
	{
		// With audioEnabled off, every request returns null, whatever the name.
		if (!this.audioEnabled)
		{
			return null;
		}
		AudioClip result;
		try
		{
			// An unknown name throws KeyNotFoundException, which the catch turns into null.
			result = this.audioClips[name];
		}
		catch
		{
			result = null;
		}
		return result;
	}

	public static ResourceCache GetInstance()
	{
		return ResourceCache.instance ?? (ResourceCache.instance = new ResourceCache());
	}

	public GameObject SpawnPrefab(String name)
	{
		// A name with no preloaded template is treated as a Resources path; if nothing loads
		// there, Unity's Instantiate rejects the null and throws.
		return UnityEngine.Object.Instantiate<GameObject>(this.prefabTemplates.ContainsKey(name) ? this.prefabTemplates[name] : Resources.Load<GameObject>(name));
	}

	/// <summary>
	/// GetSprite, GetAlternateSprite and GetOtherSprite share one sprites cache keyed by name
	/// alone, so whichever getter loads a name first decides what all three return for it. A failed
	/// load, or an asset that is not a Sprite, is cached as null and never retried.
	/// </summary>
	public Sprite GetSprite(String name)
	{
		if (this.sprites.ContainsKey(name))
		{
			return this.sprites[name];
		}
		var sprite = Resources.Load(StringDecoder.nio("") + name, typeof(Sprite)) as Sprite;
		this.sprites.Add(name, sprite);
		return sprite;
	}

	public Sprite GetAlternateSprite(String name)
	{
		if (this.sprites.ContainsKey(name))
		{
			return this.sprites[name];
		}
		var sprite = Resources.Load(StringDecoder.nip("") + name, typeof(Sprite)) as Sprite;
		this.sprites.Add(name, sprite);
		return sprite;
	}

	public Sprite GetOtherSprite(String name)
	{
		if (this.sprites.ContainsKey(name))
		{
			return this.sprites[name];
		}
		var sprite = Resources.Load(StringDecoder.niq("") + name, typeof(Sprite)) as Sprite;
		this.sprites.Add(name, sprite);
		return sprite;
	}

	private Dictionary<String, ButtonBase> buttons = new Dictionary<String, ButtonBase>();

	private Dictionary<String, GameObject> prefabTemplates = new Dictionary<String, GameObject>();

	private Dictionary<String, Sprite> sprites = new Dictionary<String, Sprite>();

	/// <summary>
	/// Public switch that only GetAudioClip reads.
	/// </summary>
	public bool audioEnabled = true;

	private static ResourceCache instance;

	private Dictionary<String, GameObject> prefabs;

	private Dictionary<String, AudioClip> audioClips;
}

// The map side's data kept in PlayerPrefs: coins, gems, purchases, the map team and its heroes, story and tower progress, used codes.
public class SaveManager2
{
	private SaveManager2()
	{
	}

	public static SaveManager2 GetInstance()
	{
		return SaveManager2.instance ?? (SaveManager2.instance = new SaveManager2());
	}

	/// <summary>
	/// Loads only while team is still null; LoadFromPrefs sets team at its end, so later calls do
	/// nothing.
	/// </summary>
	public void init()
	{
		if (this.team == null)
		{
			this.LoadFromPrefs();
		}
	}

	public void LoadFromPrefs()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.nis(""));
		// Coins, gems and totalPoints are kept as decimal strings built with string.Concat and
		// read back with int.Parse; a missing key gives "0".
		this.coins = string.Concat(PlayerPrefs.GetInt(StringDecoder.nis(""), 0));
		this.gems = string.Concat(PlayerPrefs.GetInt(StringDecoder.njp("gHk="), 0));
		this.progressLevel = PlayerPrefs.GetInt(StringDecoder.njl("XWhydA=="), 0);
		// The two sound flags default to on (1) when their keys are missing; the others default to
		// off or zero.
		this.soundOn = (PlayerPrefs.GetInt(StringDecoder.nis("UXV0bw=="), 1) == 1);
		NativeAudio.GetInstance().soundEnabled = (PlayerPrefs.GetInt(StringDecoder.nis(""), 1) == 1);
		this.isUseZY = (PlayerPrefs.GetInt(StringDecoder.njk("jXNVc2VaWQ=="), 0) == 1);
		this.ZyLevel = PlayerPrefs.GetInt(StringDecoder.nis(""), 0);
		GearItem.IsReady = (PlayerPrefs.GetInt(StringDecoder.nis("U25tYjE="), 0) == 1);
		this.time = PlayerPrefs.GetInt(StringDecoder.nke("42ltZQ=="), 0);
		string text = @string;
		// An empty stored save yields a blank PlayerSave; only a parsed save gets
		// AddPrimaryStat(0, true).
		if (text == null || text == "")
		{
			this.saveData = new PlayerSave();
		}
		else
		{
			JsonMapper.RegisterImporter<string, JsonData>((string value) => (JsonData) value);
			this.saveData = PlayerSave.FromHashtable(JsonMapper.ToObject<Hashtable>(text));
			this.saveData.AddPrimaryStat(0, true);
		}
		this.totalPoints = string.Concat(PlayerPrefs.GetInt(StringDecoder.njn(""), 0));
		// A missing key yields an empty list, so ItemIds is non-null after loading.
		this.ItemIds = PlayerPrefs.HasKey(StringDecoder.njm("u3M=")) ? JsonMapper.ToObject<List<int>>(PlayerPrefs.GetString(StringDecoder.njm("u3M="))) : new List<int>();
		this.weaponCount = PlayerPrefs.GetInt(SaveManager2.ItemCountKey, 0);
		this.ProgressCode = PlayerPrefs.GetString(SaveManager2.ProgressCodeKey, "0");
		this.flagB = PlayerPrefs.GetInt(SaveManager2.FlagBKey, 0) == 1;
		// LoadTeam runs last because Combatant.FromTable reads this.saveData, which must already
		// be set.
		this.LoadTeam();
	}

	public PlayerSave GetSaveData()
	{
		return this.saveData;
	}

	public bool IsSoundEnabled()
	{
		return this.soundOn;
	}

	public void SetSoundEnabled(bool enabled)
	{
		this.soundOn = enabled;
		PlayerPrefs.SetInt(StringDecoder.nis("UXV0bw=="), enabled ? 1 : 0);
	}

	public String GetStoredText()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.niv("225lbXlUZWFt"));
		// PlayerPrefs.GetString returns an empty string for a missing key; both that and an empty
		// stored value come back as null.
		if (@string == null || @string.Length == 0)
		{
			return null;
		}
		return @string;
	}

	public void SetStoredText(String text)
	{
		PlayerPrefs.SetString(StringDecoder.niv("225lbXlUZWFt"), text);
	}

	public List<String> GetOwnedItems()
	{
		// The stored list is parsed on the first call only, and the same list object is returned
		// after that.
		return this.ownedItems ?? (this.ownedItems = JsonMapper.ToObject<List<String>>(PlayerPrefs.GetString(StringDecoder.niw(""))));
	}

	/// <summary>
	/// Repeated ids are appended again; the whole list is rewritten as JSON on each call.
	/// </summary>
	public void AddSeenItem(String id)
	{
		if (this.seenItems == null)
		{
			this.seenItems = new List<string>();
		}
		this.seenItems.Add(id);
		PlayerPrefs.SetString(StringDecoder.nix(""), JsonMapper.ToJson(this.seenItems));
	}

	public bool HasSeenItem(String id)
	{
		// The stored list is read only while the field is still null; after that the in-memory
		// list answers.
		if (this.seenItems == null && PlayerPrefs.HasKey(StringDecoder.niy("")))
		{
			this.seenItems = JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(StringDecoder.niy("")));
		}
		return this.seenItems != null && this.seenItems.Contains(id);
	}

	public void AddUnlockedItem(String id)
	{
		if (this.unlockedItems == null)
		{
			this.unlockedItems = new List<string>();
		}
		this.unlockedItems.Add(id);
		PlayerPrefs.SetString(StringDecoder.niz(""), JsonMapper.ToJson(this.unlockedItems));
	}

	public bool HasUnlockedItem(String id)
	{
		if (this.unlockedItems == null && PlayerPrefs.HasKey(StringDecoder.nja("")))
		{
			this.unlockedItems = JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(StringDecoder.nja("")));
		}
		return this.unlockedItems != null && this.unlockedItems.Contains(id);
	}

	public void AddOwnedItem(String id)
	{
		if (this.ownedItems == null)
		{
			this.ownedItems = new List<String>();
		}
		this.ownedItems.Add(id);
		PlayerPrefs.SetString(StringDecoder.njb(""), JsonMapper.ToJson(this.ownedItems));
	}

	public bool HasOwnedItem(String id)
	{
		if (this.ownedItems == null && PlayerPrefs.HasKey(StringDecoder.njc("")))
		{
			this.ownedItems = JsonMapper.ToObject<List<string>>(PlayerPrefs.GetString(StringDecoder.njc("")));
		}
		return this.ownedItems != null && this.ownedItems.Contains(id);
	}

	public void SetLevelProgress(int value)
	{
		PlayerPrefs.SetInt(StringDecoder.njd(""), value);
	}

	public int GetLevelProgress()
	{
		return PlayerPrefs.GetInt(StringDecoder.nje(""), 0);
	}

	public void SetHighScore(int value)
	{
		PlayerPrefs.SetInt(StringDecoder.njg("LGJnbDEx"), value);
	}

	public int GetHighScore()
	{
		return PlayerPrefs.GetInt(StringDecoder.njg("LGJnbDEx"), 0);
	}

	/// <summary>
	/// int.Parse throws if totalPoints is not a valid integer string.
	/// </summary>
	public int GetTotalPoints()
	{
		return int.Parse(this.totalPoints);
	}

	public void SetRank(int value)
	{
		PlayerPrefs.SetInt(StringDecoder.njh("9kpC"), value);
	}

	public int GetRank()
	{
		return PlayerPrefs.GetInt(StringDecoder.njh("9kpC"), 0);
	}

	public void SetZyLevel(int value)
	{
		this.ZyLevel = value;
		PlayerPrefs.SetInt(StringDecoder.njj(""), value);
	}

	public void SetZyEnabled(bool enabled)
	{
		this.isUseZY = enabled;
		PlayerPrefs.SetInt(StringDecoder.njk("jXNVc2VaWQ=="), this.isUseZY ? 1 : 0);
	}

	/// <summary>
	/// coins is null until LoadFromPrefs runs, and int.Parse throws on null, so this needs the data
	/// loaded first.
	/// </summary>
	public int GetCoinCount()
	{
		return int.Parse(this.coins);
	}

	public int GetGemCount()
	{
		return int.Parse(this.gems);
	}

	public void SetProgressLevel(int value)
	{
		this.progressLevel = value;
		PlayerPrefs.SetInt(StringDecoder.njl("XWhydA=="), this.progressLevel);
	}

	public void SaveItemIds()
	{
		PlayerPrefs.SetString(StringDecoder.njm("u3M="), JsonMapper.ToJson(this.ItemIds));
	}

	public int GetProgressLevelValue()
	{
		return this.progressLevel;
	}

	public void AddTotalPoints(int amount)
	{
		// The new total is kept as a string and as an int pref, then sent with Code67 so listeners
		// get the sum, not the increment.
		int num = int.Parse(this.totalPoints);
		num += amount;
		this.totalPoints = string.Concat(num);
		PlayerPrefs.SetInt(StringDecoder.njn(""), num);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code67, num);
	}

	/// <summary>
	/// The cap is whatever ParseIntOrDefault returns for the njo string, with int.MaxValue as the
	/// default. Coins already above it are set to the cap and the amount is ignored; otherwise the
	/// sum is clamped. With cap C, coins C-10 and amount 25 give C+15, stored as C. Negative
	/// amounts are not floored here, unlike AddGems. The event carries the string form.
	/// </summary>
	public int AddCoins(int amount)
	{
		int num = int.Parse(this.coins);
		if (num > GameUtils.ParseIntOrDefault(StringDecoder.njo("NTAwMDAwMDAwMA=="), int.MaxValue))
		{
			num = GameUtils.ParseIntOrDefault(StringDecoder.njo("NTAwMDAwMDAwMA=="), int.MaxValue);
		}
		else
		{
			num += amount;
			if (num > GameUtils.ParseIntOrDefault(StringDecoder.njo("NTAwMDAwMDAwMA=="), int.MaxValue))
			{
				num = GameUtils.ParseIntOrDefault(StringDecoder.njo("NTAwMDAwMDAwMA=="), int.MaxValue);
			}
		}
		this.coins = string.Concat(num);
		PlayerPrefs.SetInt(StringDecoder.njo(""), int.Parse(this.coins));
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code66, this.coins);
		return int.Parse(this.coins);
	}

	public int AddGems(int amount)
	{
		int num = int.Parse(this.gems);
		num += amount;
		// Gems are floored at zero but have no upper cap: 5 gems with amount -8 give -3, stored as
		// 0. No event is sent.
		if (num < 0)
		{
			num = 0;
		}
		this.gems = string.Concat(num);
		PlayerPrefs.SetInt(StringDecoder.njp("gHk="), int.Parse(this.gems));
		return int.Parse(this.gems);
	}

	public void SetLastLoginTime(long value)
	{
		// Times are stored as strings because PlayerPrefs has no long type.
		PlayerPrefs.SetString(StringDecoder.njq(""), value.ToString());
	}

	public void SetLastSaveTime(long value)
	{
		var text = value.ToString();
		PlayerPrefs.SetString(StringDecoder.njr(""), text);
	}

	public long GetLastLoginTime()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.njs(""));
		// A missing or empty value gives 0; anything else goes through ParseLongOrDefault.
		if (@string == null || @string == "")
		{
			return 0L;
		}
		return GameUtils.ParseLongOrDefault(@string);
	}

	public void SetLastRewardTime(long value)
	{
		var text = value.ToString();
		PlayerPrefs.SetString(StringDecoder.njt(""), text);
	}

	public long GetLastRewardTime()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.nju(""));
		if (@string == null || @string == "")
		{
			return 0L;
		}
		return GameUtils.ParseLongOrDefault(@string);
	}

	public void SetUserName(String name)
	{
		PlayerPrefs.SetString(StringDecoder.njv("OGltZVRUVA=="), name);
	}

	public String GetUserName()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.njv("OGltZVRUVA=="));
		if (@string == null || @string == "")
		{
			return null;
		}
		return @string;
	}

	public void SetConsumableId(String id)
	{
		PlayerPrefs.SetString(StringDecoder.njx("PFRUQ29uc3VtZTI="), id);
	}

	public String GetConsumableId()
	{
		var @string = PlayerPrefs.GetString(StringDecoder.njx("PFRUQ29uc3VtZTI="));
		if (@string == null || @string.Length == 0)
		{
			// An unset id gets a fixed fallback rather than null.
			return StringDecoder.njy("gzA=");
		}
		return @string;
	}

	public void SetMusicEnabled(bool enabled)
	{
		// This sets the same NativeAudio flag that LoadFromPrefs restores at startup.
		NativeAudio.GetInstance().soundEnabled = enabled;
		PlayerPrefs.SetInt(StringDecoder.njz(""), enabled ? 1 : 0);
	}

	public bool IsMusicEnabled()
	{
		return PlayerPrefs.GetInt(StringDecoder.nka(""), 1) == 1;
	}

	public int GetBonusCount()
	{
		return PlayerPrefs.GetInt(StringDecoder.nkb(""), 0);
	}

	public void SetBonusCount(int value)
	{
		PlayerPrefs.SetInt(StringDecoder.nkc(""), value);
	}

	public int GetStageCount()
	{
		return PlayerPrefs.GetInt(StringDecoder.nkd(""), 0);
	}

	public void SaveTime()
	{
		// The float time is cut to an int, so fractions are dropped: 12.9 is stored as 12.
		PlayerPrefs.SetInt(StringDecoder.nke("42ltZQ=="), (int)this.time);
	}

	public float LoadTime()
	{
		this.time = PlayerPrefs.GetInt(StringDecoder.nke("42ltZQ=="), 0);
		return this.time;
	}

	public void SetNickname(String name)
	{
		PlayerPrefs.SetString(StringDecoder.nkg("GGFu"), name);
	}

	public String GetNickname()
	{
		return PlayerPrefs.GetString(StringDecoder.nkg("GGFu"), StringDecoder.nkh("CW4="));
	}

	public void SetVibration(bool enabled)
	{
		PlayerPrefs.SetInt(StringDecoder.nki(""), enabled ? 1 : 0);
	}

	public bool IsVibrationEnabled()
	{
		return PlayerPrefs.GetInt(StringDecoder.nkj(""), 1) == 1;
	}

	public Team GetTeam(MainScreen screen)
	{
		// The screen is kept so UpdateCombatPower can fetch the team without a caller passing one.
		this.mainScreen = screen;
		if (this.team == null)
		{
			this.init();
		}
		return this.team;
	}

	public void FlushPendingStats()
	{
		// Each queued Combatant is written once, since the set holds no duplicates; the set is
		// emptied afterwards.
		foreach (var combatant in this.pendingSaveItems)
		{
			this.SaveStat(combatant);
		}
		this.pendingSaveItems.Clear();
	}

	public void SaveStat(Combatant combatant)
	{
		// The key is the combatant's name, which LoadTeam later looks up from the lock-flag list.
		PlayerPrefs.SetString(combatant.name, JsonMapper.ToJson(combatant.ToTable(false)));
	}

	public void FlushPendingRecords()
	{
		foreach (var item in this.pendingSaveRecords)
		{
			this.SaveRecord(item);
		}
		this.pendingSaveRecords.Clear();
	}

	public void SaveRecord(ItemBase item)
	{
	}

	public ItemBase FindRecord(String id)
	{
		return null;
	}

	public void SaveTeamData()
	{
		// Writes only when the team reports a change, then clears the mark; team must already be
		// loaded, or this throws.
		if (this.team.changed)
		{
			var value = this.team.ToHashtable();
			PlayerPrefs.SetString(StringDecoder.nkk(""), JsonMapper.ToJson(value));
			this.team.changed = false;
		}
	}

	public void SaveItemFlags()
	{
		if (this.IsDirty)
		{
			var text = "";
			foreach (var member in this.team.GetMembers())
			{
				// Each member adds its name, a separator, a lock mark and a terminator; LoadTeam
				// splits on the terminator and then the separator, so changing any of these
				// strings here breaks reading.
				text = string.Concat(new object[]
				{
					text,
					member.name,
					StringDecoder.nkl("qQ=="),
					member.isLocked ? StringDecoder.nkl("xw==") : StringDecoder.nkl("xg=="),
					StringDecoder.nkl("ig==")
				});
			}
			PlayerPrefs.SetString(StringDecoder.nkl(""), text);
			this.IsDirty = false;
		}
	}

	public void ExportSaveData()
	{
		this.saveData.ToHashtable();
	}

	// Writes every pending change of the map side: heroes, records, team, lock flags, purchases and play time.
	public void SaveAll()
	{
		// The stat, team and flag writes only stage values in PlayerPrefs; the final
		// PlayerPrefs.Save commits them all to disk together.
		this.FlushPendingStats();
		this.FlushPendingRecords();
		this.SaveTeamData();
		this.SaveItemFlags();
		this.SaveItemIds();
		this.SaveTime();
		PlayerPrefs.Save();
	}

	// 1 once the first-purchase pack has been given (MainMenu, Code46).
	public int GetRebirthCount()
	{
		return PlayerPrefs.GetInt(SaveManager2.RebirthCountKey, 0);
	}

	public void SetRebirthCount(int value)
	{
		PlayerPrefs.SetInt(SaveManager2.RebirthCountKey, value);
	}

	// The floor of the doubling tower that the player stands on; the highest one reached is kept too.
	public void SetProgressCode(String code)
	{
		this.ProgressCode = code;
		// The current floor is always written; the stored best changes only if the new value
		// parses higher. A best of "5" with code "3" stays 5, while code "7" raises it to 7. Text
		// that doesn't parse counts as 0.
		PlayerPrefs.SetString(SaveManager2.ProgressCodeKey, code);
		if (GameUtils.ParseIntOrDefault(code, 0) > GameUtils.ParseIntOrDefault(this.GetLastVersion(), 0))
		{
			PlayerPrefs.SetString(SaveManager2.LastVersionKey, code);
		}
	}

	// The highest floor of the doubling tower reached so far.
	public String GetLastVersion()
	{
		// With no best stored yet, the current ProgressCode stands in for it.
		return PlayerPrefs.GetString(SaveManager2.LastVersionKey, this.ProgressCode);
	}

	// The team has just moved to another city, so the story line of that city may start (DialogFlow.HandleAction).
	public bool IsFlagB()
	{
		return this.flagB;
	}

	public void SetFlagB(bool value)
	{
		this.flagB = value;
		PlayerPrefs.SetInt(SaveManager2.FlagBKey, value ? 1 : 0);
	}

	// The mark that the watchdog (PeriodicChecker) sets when the coins don't behave; it stays.
	public bool IsTutorialSeen()
	{
		return PlayerPrefs.GetInt(SaveManager2.TutorialSeenKey, 0) == 1;
	}

	public void MarkTutorialSeen()
	{
		// Saved to disk at once, not left for the next SaveAll.
		PlayerPrefs.SetInt(SaveManager2.TutorialSeenKey, 1);
		PlayerPrefs.Save();
	}

	// The coins stand at the cap that AddCoins keeps them under, where the watchdog's probe can't tell.
	public bool IsScoreLimitReached()
	{
		return this.GetCoinCount() >= GameUtils.ParseIntOrDefault(StringDecoder.njo("NTAwMDAwMDAwMA=="), int.MaxValue);
	}

	// Sums the combat power of the team; a new best is kept as the high score.
	public void UpdateCombatPower(bool save)
	{
		// The team is loaded if needed; power is the plain sum of GetPower over all members.
		var power = 0;
		foreach (var member in this.GetTeam(this.mainScreen).GetMembers())
		{
			power += member.GetPower();
		}
		// The high score only rises: with a best of 900, a team worth 850 leaves it at 900.
		if (power > this.GetHighScore())
		{
			this.SetHighScore(power);
		}
		if (save)
		{
			PlayerPrefs.Save();
		}
	}

	// Brings the rank score up to date with the best combat power.
	public void SyncRankScores()
	{
		// The power check runs first, so the rank takes the best value including the current team.
		this.UpdateCombatPower(false);
		this.SetRank(this.GetHighScore());
	}

	// Counts one more purchase bonus.
	public void GrantBonusUnit(bool save)
	{
		// With save set, the count is committed through the full SaveAll, not just this key.
		this.SetBonusCount(this.GetBonusCount() + 1);
		if (save)
		{
			this.SaveAll();
		}
	}

	// A named unique item (a labelled gear) joins the bag: it is counted and its record saved with the next SaveAll.
	public void RegisterItem(ItemBase item)
	{
		// The count rises on every call, but the set keeps one entry per item, so registering the
		// same item twice counts it twice and queues it once.
		this.pendingSaveRecords.Add(item);
		this.weaponCount++;
		PlayerPrefs.SetInt(SaveManager2.ItemCountKey, this.weaponCount);
	}

	public int GetItemCount()
	{
		return this.weaponCount;
	}

	public void DecrementItemCount()
	{
		// The count never goes below zero; the pref is rewritten either way.
		if (this.weaponCount > 0)
		{
			this.weaponCount--;
		}
		PlayerPrefs.SetInt(SaveManager2.ItemCountKey, this.weaponCount);
	}

	// The cities whose stage was cleared in this round of the map (BattleStageBase); all of them cleared raises the level value.
	public List<String> GetRecentNames()
	{
		if (this.extraNames == null)
		{
			// Loaded once from its JSON key or started empty, so AddRecentName and
			// ClearRecentNames always have a list to change before serializing it.
			this.extraNames = PlayerPrefs.HasKey(SaveManager2.RecentNamesKey) ? JsonMapper.ToObject<List<String>>(PlayerPrefs.GetString(SaveManager2.RecentNamesKey)) : new List<String>();
		}
		return this.extraNames;
	}

	public void AddRecentName(String name)
	{
		this.GetRecentNames().Add(name);
		PlayerPrefs.SetString(SaveManager2.RecentNamesKey, JsonMapper.ToJson(this.extraNames));
	}

	public void ClearRecentNames()
	{
		this.GetRecentNames().Clear();
		PlayerPrefs.SetString(SaveManager2.RecentNamesKey, JsonMapper.ToJson(this.extraNames));
	}

	// The team of the map screen: its table (SaveTeamData) and its members, listed with their lock flags (SaveItemFlags), each stored under its name (SaveStat).
	private void LoadTeam()
	{
		var teamText = PlayerPrefs.GetString(StringDecoder.nkk(""));
		// A missing team table gives an empty Team; the members listed in the lock-flag string are
		// then appended to its member list.
		this.team = (teamText == null || teamText == "") ? new Team() : Team.FromHashtable(JsonMapper.ToObject<Hashtable>(teamText));
		var memberText = PlayerPrefs.GetString(StringDecoder.nkl(""));
		if (memberText == null || memberText == "")
		{
			// With no member list stored, the team keeps only what its own table held.
			return;
		}
		foreach (var entry in memberText.Split(new String[] { StringDecoder.nkl("ig==") }, StringSplitOptions.RemoveEmptyEntries))
		{
			var parts = entry.Split(new String[] { StringDecoder.nkl("qQ==") }, StringSplitOptions.None);
			// The first part is the member's name, which is also the key its stats were saved
			// under by SaveStat.
			var stats = PlayerPrefs.GetString(parts[0]);
			// A member whose stats are missing is built fresh by CardFactory with fixed arguments.
			var member = (stats == null || stats == "") ? CardFactory.GetInstance().CreateCard(parts[0], 0, -1, false, 1f) : Combatant.FromTable(this.saveData, JsonMapper.ToObject<Hashtable>(stats));
			// A member counts as locked only when a second part exists and equals the locked mark;
			// any other value leaves it unlocked.
			member.isLocked = parts.Length > 1 && parts[1] == StringDecoder.nkl("xw==");
			// init's null check on team keeps this from running again on a loaded team, which
			// would add the members a second time.
			this.team.GetMembers().Add(member);
		}
	}

	private const String RebirthCountKey = "rebirthCount";

	private const String ProgressCodeKey = "progressCode";

	private const String LastVersionKey = "lastVersion";

	private const String FlagBKey = "flagB";

	private const String TutorialSeenKey = "tutorialSeen";

	private const String ItemCountKey = "itemCount";

	private const String RecentNamesKey = "recentNames";

	public String ProgressCode = "0";

	private bool flagB;

	private Team team;

	private String coins;

	private String gems;

	private String totalPoints = StringDecoder.nir("/A==");

	public bool isUseZY;

	public int ZyLevel;

	private int weaponCount;

	private int progressLevel;

	private List<String> extraNames;

	/// <summary>
	/// Set from outside this class; SaveItemFlags writes the member list only while it is true and
	/// clears it after writing.
	/// </summary>
	public bool IsDirty;

	private MainScreen mainScreen;

	public List<int> ItemIds;

	public bool IsActive;

	private bool soundOn;

	public float time;

	private PlayerSave saveData;

	private List<String> ownedItems;

	private List<String> seenItems;

	private List<String> unlockedItems;

	private readonly String prefsTag = StringDecoder.nir("qWxuJA==");

	/// <summary>
	/// Combatants added here are written by the next SaveAll or FlushPendingStats and then removed.
	/// </summary>
	public HashSet<Combatant> pendingSaveItems = new HashSet<Combatant>();

	public HashSet<ItemBase> pendingSaveRecords = new HashSet<ItemBase>();

	private static SaveManager2 instance;
}
