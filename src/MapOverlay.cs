/*
 * Panel with an empty event handler and lifecycle that only exposes an Anchor transform.
 */
using UnityEngine;

public class MapOverlay : PanelBase
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
	}

	public Transform Anchor;
}
