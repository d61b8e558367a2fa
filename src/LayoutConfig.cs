/*
 * Holds default sizes for portrait and landscape, scroll damping, stop threshold, header height
 * and padding; Create returns an instance with these defaults.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LayoutConfig
{
	public float portraitWidth = 300f;

	public float portraitHeight = 200f;

	public float landscapeWidth = 300f;

	public float landscapeHeight = 200f;

	public float scrollDamping = 0.3f;

	public float stopThreshold = 0.01f;

	public float headerHeight = 145f;

	public float padding = 20f;

	public static LayoutConfig Create()
	{
		return new LayoutConfig();
	}
}
