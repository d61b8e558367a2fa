/*
 * Stacking effect with its own AddStacks: it adds to the count, caps it at 15 and sets power and
 * chance at 15% per stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScalingEffect : StatusEffect {
	public override void OnActivate()
	{
		base.InitView (StringDecoder.nql("aoaJ"));
	}

	public override void AddStacks(int amount) {
		Stacks += amount;
		if (Stacks > 15) {
			Stacks = 15;
		}
		PowerRate = Stacks * 0.15f;
		ChanceRate = Stacks * 0.15f;
		// ChanceRate reaches its cap of 1 from 7 stacks on (7 × 0.15 = 1.05).
		if (ChanceRate > 1) {
			ChanceRate = 1f;
		}

		if (View != null) {
			Label = View.transform.GetComponentInChildren<Text> ();

			Label.text = StringDecoder.nqm("E4aJ") + Stacks;
		}

	}


}
