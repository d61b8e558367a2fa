using UnityEngine;
using UnityEngine.UI;

public class StackEffect : StatusEffect {
	public override void OnActivate()
	{
		InitView (StringDecoder.nqj("56+S"));
	}
}
