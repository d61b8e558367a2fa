/*
 * Shared static UI colours, with custom ones given as RGB channels from 0 to 1 and Green written
 * as byte values over 255.
 */
using UnityEngine;

public class Palette
{
	public static Color Green = new Color(1f / 255f, 197f / 255f, 87f / 255f);

	public static Color Red = Color.red;

	public static Color Yellow = Color.yellow;

	public static Color Orange = new Color(1f, 0.46666667f, 0f);

	public static Color White = Color.white;

	public static Color Blue = new Color(0f, 0.7411765f, 0.8980392f);
}
