/*
 * Status effect whose only behaviour is showing its caption on activation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlainEffect : StatusEffect {
	public override void OnActivate()
	{
		base.InitView (StringDecoder.nqi("Maej"));
	}
}
