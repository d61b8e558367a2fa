/*
 * Static helpers used across the game: in-place shuffles driven by UnityEngine.Random, transform
 * searches by name, distance or prefix, clamping and min/max arithmetic, tolerant parsing of
 * loosely typed values, MD5 and Base64 text conversion, time and date formatting, and
 * LitJson-to-Hashtable conversion. The methods keep no state of their own; the only static data is
 * the SignedOffsets table, built once from decoded strings and literals. Several formatters append
 * text obtained from StringDecoder at call time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;

public class GameUtils
{
	public GameUtils()
	{
	}

	/// <summary>
	/// Walks every position once and swaps it with an index drawn from the whole list, since
	/// Random.Range with int bounds excludes the upper bound; the other shuffle helpers below use
	/// the same pattern.
	/// </summary>
	public static void ShuffleTransformListInPlace(List<Transform> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			Transform value = list[index];
			list[index] = list[i];
			list[i] = value;
		}
	}

	public static void ShuffleStringListInPlace(List<string> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			string value = list[index];
			list[index] = list[i];
			list[i] = value;
		}
	}

	public static float RandomSignedUnit()
	{
		// Integer Range(-100, 100) excludes 100, so results run from -1.00 to 0.99 in steps of
		// 0.01; RandomUnit likewise gives 0.00 to 0.99.
		return (float)UnityEngine.Random.Range(-100, 100) / 100f;
	}

	public static float RandomUnit()
	{
		return (float)UnityEngine.Random.Range(0, 100) / 100f;
	}

	public static bool IsFacingTarget(Transform source, Transform target)
	{
		Vector3 offset = target.position - source.position;
		// The forward vector is unit length but the offset is not normalized, so the test depends
		// on distance: a target 2 units straight ahead gives 2 > 0.5, while one 0.4 units ahead
		// fails.
		return Vector3.Dot(source.TransformDirection(Vector3.forward), offset) > 0.5f;
	}

	public static void Discard(UnityEngine.Object target)
	{
	}

	public static int ClampToHundred(int value)
	{
		int result = value;
		// Only the upper bound is applied; negative values pass through unchanged.
		if (value > 100)
		{
			result = 100;
		}
		return result;
	}

	public static float AddClampedFloat(float value, float delta)
	{
		// Floors the sum at zero with no upper limit; AddClampedDouble and AddClampedInt follow
		// the same rule, the int version only when clampAtZero is true.
		value += delta;
		if (value < 0f)
		{
			value = 0f;
		}
		return value;
	}

	public static double AddClampedDouble(double value, double delta)
	{
		value += delta;
		if (value < 0.0)
		{
			value = 0.0;
		}
		return value;
	}

	public static int AddClampedInt(int value, int delta, bool clampAtZero = true)
	{
		value += delta;
		if (clampAtZero && value < 0)
		{
			value = 0;
		}
		return value;
	}

	public static Transform FindDescendantByName(Transform parent, string namePart)
	{
		foreach (object obj in parent)
		{
			Transform child = (Transform)obj;
			// Only the child name is lowercased, so a namePart containing uppercase letters cannot
			// match. The search is depth-first: each child is tested before its own descendants,
			// and a child's whole subtree is searched before its next sibling.
			if (child.name.ToLower().IndexOf(namePart) != -1)
			{
				return child;
			}
			Transform found = GameUtils.FindDescendantByName(child, namePart);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static ButtonBase FindNearestActive(Vector3 position, IList items)
	{
		// Items farther than this starting distance are never chosen, and with no active item in
		// range the result is null. Every item must be a ButtonBase or the cast throws, and
		// activeSelf ignores whether parents are active.
		float minDistance = 1E+08f;
		ButtonBase result = null;
		foreach (object obj in items)
		{
			ButtonBase button = (ButtonBase)obj;
			if (button.gameObject.activeSelf)
			{
				float distance = Vector3.Distance(button.transform.position, position);
				if (distance < minDistance)
				{
					minDistance = distance;
					result = button;
				}
			}
		}
		return result;
	}

	public static Transform FindNearestChildByPrefix(Vector3 position, Transform parent, string prefix = null)
	{
		float minDistance = 1E+08f;
		Transform result = null;
		// Only direct children are considered; a null prefix accepts every child.
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (prefix == null || child.name.StartsWith(prefix))
			{
				float distance = Vector3.Distance(child.position, position);
				if (distance < minDistance)
				{
					minDistance = distance;
					result = child;
				}
			}
		}
		return result;
	}

	public static float AngleFromVector(Vector2 direction)
	{
		// Atan2 returns radians in (-π, π], converted to degrees: (0, 1) gives 90 and (-1, 0)
		// gives 180.
		return Mathf.Atan2(direction.y, direction.x) * 180f / 3.1415927f;
	}

	public static int[] CreateShuffledRange(int min, int max)
	{
		// Both bounds are inclusive: min 3, max 5 gives length 3 holding 3, 4, 5 before the swap
		// pass.
		int[] array = new int[max - min + 1];
		int i;
		for (i = 0; i < array.Length; i++)
		{
			array[i] = i + min;
		}
		for (i = 0; i < array.Length; i++)
		{
			int value = array[i];
			int index = UnityEngine.Random.Range(0, array.Length);
			array[i] = array[index];
			array[index] = value;
		}
		return array;
	}

	public static void ShuffleStringArrayInPlace(string[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			int index = UnityEngine.Random.Range(0, array.Length);
			array[i] = array[index];
			array[index] = text;
		}
	}

	public static void ShuffleStringListIfMany(List<string> list)
	{
		if (list.Count < 2)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			string text = list[i];
			int index = UnityEngine.Random.Range(0, list.Count);
			list[i] = list[index];
			list[index] = text;
		}
	}

	public static void DestroyAllChildren(Transform parent)
	{
		if (parent == null)
		{
			return;
		}
		// Runs from the last index down and detaches each child first, so indices still to be
		// visited stay valid and childCount drops at once even though Destroy is deferred.
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Transform child = parent.GetChild(i);
			child.SetParent(null);
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public static string FormatMonthYear(float months)
	{
		// The float is truncated before dividing: 27.9 becomes 27, giving 2 years and 3 months,
		// each followed by a decoded suffix.
		int years = (int)months / 12;
		int remainingMonths = (int)months % 12;
		return string.Concat(new object[]
		{
			years,
			StringDecoder.okg("pKSp"),
			remainingMonths,
			StringDecoder.okg("ObR1zfS0cE")
		});
	}

	public static int ParseIntOrDefault(object value, int defaultValue = 0)
	{
		if (value == null)
		{
			return defaultValue;
		}
		// Parses the value's ToString text, so a boxed int, a numeric string or a LitJson value
		// all work; anything unparsable yields defaultValue. The long, float and bool variants
		// follow the same rule.
		return int.TryParse(value.ToString(), out var result) ? result : defaultValue;
	}

	public static long ParseLongOrDefault(object value, long defaultValue = 0L)
	{
		if (value == null)
		{
			return defaultValue;
		}
		return long.TryParse(value.ToString(), out var result) ? result : defaultValue;
	}

	public static float ParseFloatOrDefault(object value, float defaultValue = 0f)
	{
		if (value == null)
		{
			return defaultValue;
		}
		return float.TryParse(value.ToString(), out var result) ? result : defaultValue;
	}

	public static bool ParseBoolOrDefault(object value, bool defaultValue = false)
	{
		if (value == null)
		{
			return defaultValue;
		}
		return bool.TryParse(value.ToString(), out var result) ? result : defaultValue;
	}

	public static string ToStringOrDefault(object value, string defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		return value.ToString();
	}

	public static int MaxOf(params int[] ints)
	{
		// Starting at 0 means an empty call or all-negative inputs return 0; MinOf likewise
		// returns 999999 when given nothing or only values at or above it.
		int max = 0;
		int[] array = ints;
		for (int i = 0; i < array.Length; i++)
		{
			int value = array[i];
			if (value > max)
			{
				max = value;
			}
		}
		return max;
	}

	public static int MinOf(params int[] ints)
	{
		int min = 999999;
		int[] array = ints;
		for (int i = 0; i < array.Length; i++)
		{
			int value = array[i];
			if (value < min)
			{
				min = value;
			}
		}
		return min;
	}

	public static Vector2 LerpVector2Step(Vector2 from, Vector2 to, float speed)
	{
		// Moves a fraction fixedDeltaTime * speed of the remaining gap per call: with
		// fixedDeltaTime 0.02 and speed 5, going from (0,0) toward (10,0) gives (1,0). A factor
		// above 1 overshoots.
		return from + (to - from) * Time.fixedDeltaTime * speed;
	}

	public static string Md5Hash(string input)
	{
		string result;
		using (MD5 md5 = MD5.Create())
		{
			// BitConverter produces uppercase byte pairs separated by hyphens, and Replace removes
			// every occurrence of the decoded string. Input is encoded as ASCII, so non-ASCII
			// characters are replaced before hashing.
			result = BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(input))).Replace(StringDecoder.okh("Sg=="), "");
		}
		return result;
	}

	public static string Md5Hex(string input)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
		StringBuilder stringBuilder = new StringBuilder();
		foreach (byte b in hash)
		{
			// Appends each byte as an unpadded decimal number, so byte 5 adds "5" and byte 200
			// adds "200"; the result length varies and differs from Md5Hash for the same input.
			stringBuilder.Append(b);
		}
		return stringBuilder.ToString();
	}

	public static double CurrentMilliseconds()
	{
		// Ticks count from the start of DateTime's range in local time, so this is milliseconds
		// since that point, not since the Unix epoch.
		TimeSpan timeSpan = new TimeSpan(DateTime.Now.Ticks);
		return timeSpan.TotalMilliseconds;
	}

	public static bool IsAllChinese(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (!GameUtils.IsCjkChar(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsCjkChar(char c)
	{
		// Tests the CJK Unified Ideographs range U+4E00 to U+9FBB; IsAllChinese returns true for
		// an empty string.
		return 19968 <= c && c <= 40891;
	}

	public static string UnixToLocalDate(long timestamp)
	{
		if (timestamp <= 0L)
		{
			return "";
		}
		string text = timestamp.ToString();
		text.Substring(0, 10);
		// The timestamp is read as seconds since the Unix epoch; the DateTime has unspecified
		// kind, which ToLocalTime treats as UTC before shifting to the local zone.
		double seconds = Convert.ToInt64(timestamp);
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		dateTime = dateTime.AddSeconds(seconds).ToLocalTime();
		return dateTime.ToString(StringDecoder.okj("ouOvv2W6H870ouOvv2W6"));
	}

	public static List<string> ShuffleAndReturnStrings(List<string> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			string text = list[i];
			int index = UnityEngine.Random.Range(0, list.Count);
			list[i] = list[index];
			list[index] = text;
		}
		return list;
	}

	public static string FormatAngleDms(int value)
	{
		// Reduces modulo 360, then splits into twelfths: 150 gives 12 and 6, while 360 gives an
		// empty string. Zero parts are omitted, and negative input gives only non-positive parts,
		// so -30 also returns an empty string.
		int wrapped = value % 360;
		int major = wrapped / 12;
		int minor = wrapped % 12;
		string text = "";
		if (major > 0)
		{
			text = major + StringDecoder.okk("zqSp");
		}
		if (minor > 0)
		{
			text = text + minor + StringDecoder.okk("zZe26L6w");
		}
		return text;
	}

	public static bool IsBeyondTarget(Vector3 position, Vector3 target, Vector3 direction)
	{
		// The Vector3 arguments convert to Vector2, so z is ignored in the distance. Returns true
		// within 1 unit of the target or once position is more than 1 unit past it along x in
		// direction's sign: with direction.x -1 and target.x 5, any x below 4.
		return Vector2.Distance(position, target) < 1f || (direction.x < 0f ? (position.x < target.x - 1f) : (position.x > target.x + 1f));
	}

	public static Color ColorFromBytes(int r, int g, int b, float alpha = 1f)
	{
		// Maps 0–255 channels to 0–1: (255, 128, 0) gives about (1, 0.502, 0).
		return new Color((float)r / 255f, (float)g / 255f, (float)b / 255f, alpha);
	}

	public static Hashtable JsonToHashtable(JsonData json)
	{
		Hashtable hashtable = new Hashtable();
		// JsonKeys casts to IDictionary, so json must be a JSON object. Int, bool, string, long
		// and double values become CLR values; null stays null, and arrays or objects stay as
		// JsonData.
		foreach (string key in GameUtils.JsonKeys(json))
		{
			object value = json[key];
			if (json[key] != null)
			{
				if (json[key].IsInt)
				{
					value = int.Parse(json[key].ToString());
				}
				else if (json[key].IsBoolean)
				{
					value = bool.Parse(json[key].ToString());
				}
				else if (json[key].IsString)
				{
					value = json[key].ToString();
				}
				else if (json[key].IsLong)
				{
					value = long.Parse(json[key].ToString());
				}
				else if (json[key].IsDouble)
				{
					value = double.Parse(json[key].ToString());
				}
			}
			hashtable.Add(key, value);
		}
		return hashtable;
	}

	public static string[] JsonKeys(JsonData json)
	{
		List<string> list = new List<string>();
		foreach (string item in ((IDictionary)json).Keys)
		{
			list.Add(item);
		}
		return list.ToArray();
	}

	public static string ToBase64Text(string encodingName, string text)
	{
		string result = "";
		// The encoding lookup sits outside the try, so an unknown encoding name throws; only a
		// failure inside the try returns the input text unchanged.
		byte[] bytes = Encoding.GetEncoding(encodingName).GetBytes(text);
		try
		{
			result = Convert.ToBase64String(bytes);
			return result;
		}
		catch
		{
		}
		result = text;
		return result;
	}

	public static string FromBase64Text(string encodingName, string base64)
	{
		string result = "";
		// Malformed Base64 throws here, outside the try; only a failing decode returns the Base64
		// input itself.
		byte[] bytes = Convert.FromBase64String(base64);
		try
		{
			result = Encoding.GetEncoding(encodingName).GetString(bytes);
			return result;
		}
		catch
		{
		}
		result = base64;
		return result;
	}

	public static int Min(int first, int second)
	{
		int result = first;
		if (first > second)
		{
			result = second;
		}
		return result;
	}

	public static int Max(int first, int second)
	{
		int result = first;
		if (first < second)
		{
			result = second;
		}
		return result;
	}

	public static int BonusForLevel(int level)
	{
		int result;
		// Level 5 gives 5, 6 gives 8, 10 gives 14.
		if (level >= 10)
		{
			result = level + 4;
		}
		else if (level >= 6)
		{
			result = level + 2;
		}
		else
		{
			result = level;
		}
		return result;
	}

	public static int ScaleByTier(int tier)
	{
		int result;
		// Tier 5 gives 5, 8 gives 10, 9 gives 18 and 11 gives 33, so the result jumps at each
		// threshold.
		if (tier >= 11)
		{
			result = tier * 3;
		}
		else if (tier >= 9)
		{
			result = tier * 2;
		}
		else if (tier >= 6)
		{
			result = tier + 2;
		}
		else
		{
			result = tier;
		}
		return result;
	}

	public static int ClampToLimit(int value)
	{
		// Keeps results between 0 and 1,000,000,000 inclusive.
		if (value > 1000000000)
		{
			value = 1000000000;
		}
		else if (value < 0)
		{
			value = 0;
		}
		return value;
	}

	/// <summary>
	/// Six entries, four built by negating ParseIntOrDefault of a decoded string, which gives 0
	/// when the decoded text is not an integer; the table is filled once during type
	/// initialization.
	/// </summary>
	public static readonly int[] SignedOffsets = new int[]
	{
		-ParseIntOrDefault(StringDecoder.okl("uDY0OA==")),
		-ParseIntOrDefault(StringDecoder.okl("vzM1")),
		-28416,
		-ParseIntOrDefault(StringDecoder.okl("vDg5")),
		-6159,
		-ParseIntOrDefault(StringDecoder.okl("szkz"))
	};
}
