/*
 * Spawns pop-in text labels over one board unit, parented under its battle's LeftSpawn transform.
 * Jump and ShowCritical run the same steps with different prefab keys: spawn, place at the unit's
 * anchored position, set colour and scaled font, hook a TargetFloatingText to the unit, then tween
 * scale from zero to 1.2 over 0.35 seconds. Both share activeTexts, trimming the oldest label and
 * shifting earlier labels before adding the new one.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextSpawner
{
	public Text floatingText;

	private float duration = 2f;

	private RectTransform targetRect;

	private Vector3 offset;

	private Color color;

	private BoardUnit panel;

	private Transform textParent;

	public List<TargetFloatingText> activeTexts = new List<TargetFloatingText>();

	public FloatingTextSpawner(BoardUnit _panel)
	{
		panel = _panel;
		targetRect = _panel.GetComponent<RectTransform>();
	}

	public void Jump(Color tcolor, float scale, string _str)
	{
		GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.otg(""));
		floatingText = gameObject.GetComponent<Text>();
		// Looked up on first use, then reused.
		if (textParent == null)
		{
			textParent = panel.battle.LeftSpawn;
		}
		gameObject.transform.SetParent(textParent);
		offset = new Vector3(0f, 0f, 0f);
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = targetRect.anchoredPosition3D + offset;
		floatingText.text = _str;
		floatingText.color = tcolor;
		color = tcolor;
		// Font size is the prefab's size times scale, truncated: 30 at scale 1.5 gives 45, and
		// since 1.5 is at least 1.3 the label also turns bold.
		floatingText.fontSize = (int)(floatingText.fontSize * scale);
		gameObject.transform.localScale = Vector2.zero;
		if (scale >= 1.3f)
		{
			floatingText.fontStyle = FontStyle.Bold;
		}
		TargetFloatingText component = gameObject.GetComponent<TargetFloatingText>();
		component.SetTarget(targetRect);
		component.owner = this;
		component.color = floatingText.color;
		// With six or more tracked labels the oldest is destroyed first, so these methods alone
		// never grow the list past six.
		if (activeTexts.Count > 5)
		{
			Transform transform = activeTexts[0].transform;
			activeTexts.RemoveAt(0);
			Object.Destroy(transform.gameObject);
		}
		foreach (TargetFloatingText item in activeTexts)
		{
			item.yOffset += 25f;
		}
		activeTexts.Add(component);
		gameObject.transform.DOScale(Vector2.one * 1.2f, 0.35f);
	}

	public void ShowCritical(Color textColor, float scale, string text)
	{
		GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.oth("0XVtcFRleHQ="));
		floatingText = gameObject.GetComponent<Text>();
		if (textParent == null)
		{
			textParent = panel.battle.LeftSpawn;
		}
		gameObject.transform.SetParent(textParent);
		offset = new Vector3(0f, 0f, 0f);
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = targetRect.anchoredPosition3D + offset;
		floatingText.text = text;
		floatingText.color = textColor;
		color = textColor;
		floatingText.fontSize = (int)(floatingText.fontSize * scale);
		gameObject.transform.localScale = Vector2.zero;
		if (scale >= 1.3f)
		{
			floatingText.fontStyle = FontStyle.Bold;
		}
		TargetFloatingText component = gameObject.GetComponent<TargetFloatingText>();
		component.SetTarget(targetRect);
		component.owner = this;
		component.color = floatingText.color;
		if (activeTexts.Count > 5)
		{
			Transform transform = activeTexts[0].transform;
			activeTexts.RemoveAt(0);
			Object.Destroy(transform.gameObject);
		}
		// Unlike Jump, which adds 25 to each earlier label's yOffset, this sets every earlier
		// label's offset to 50.
		foreach (TargetFloatingText item in activeTexts)
		{
			item.yOffset = 50f;
		}
		activeTexts.Add(component);
		gameObject.transform.DOScale(Vector2.one * 1.2f, 0.35f);
	}
}
