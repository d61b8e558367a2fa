/*
 * Lists ItemBase entries as buttons under entryRoot; clicking one shows its display text in a
 * dialog, and tapping the panel hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectionListPanel : PanelBase {

	public Transform entryRoot;
	// Use this for initialization
	void Start () {
	}

	public void ShowEntries(List<ItemBase> mstages){
		// Earlier entries are destroyed first, so each call replaces the whole list.
		GameUtils.DestroyAllChildren (entryRoot);
		for (int i = 0; i < mstages.Count; i++) {
			string entryName = mstages [i].name;
			GameObject child = ResourceCache.GetInstance ().SpawnPrefab ("");
			child.transform.SetParent (entryRoot);
			child.transform.localScale = Vector3.one;
			child.transform.Find ("").GetComponent<Text> ().text = entryName;
			// Copied per iteration so that each button shows its own entry.
			ItemBase entry = mstages [i];
			child.transform.GetComponent<Button> ().onClick.AddListener (() => {
				NativeAudio.GetInstance ().PlayCue ("", null);
				game.DialogPanel.ShowDialog (entry.GetDisplayText (), true);
			});
		}
	}

	void Update () {
	}

	public override void OnTap (TouchPointInfo touch) {
		NativeAudio.GetInstance ().PlayCue ("", null);
		gameObject.SetActive (false);
	}
}
