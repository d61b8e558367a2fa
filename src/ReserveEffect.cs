/*
 * Status effect that does nothing beyond showing its caption when activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReserveEffect : StatusEffect {

	public override void OnActivate()
	{
		base.InitView (StringDecoder.nqk("nZiO"));
	}
}
