/*
 * Keeps one status effect per module kind, creating each on first request and binding it to the
 * context set through SetContext. Effects sit in a hashtable for lookup and in a list that
 * UpdateAll and RenderAll walk. IsActive never creates an effect, but GetModule and ComputeWeight
 * do.
 */
using System.Collections;
using System.Collections.Generic;

public class ModuleManager
{
	private BoardUnit gameUtils;
	public Hashtable Modules = new Hashtable();
	/// <summary>
	/// Holds the same effects as Modules in creation order, for the tick and reset passes.
	/// </summary>
	private List<StatusEffect> showList = new List<StatusEffect>();

	public bool IsActive(ModuleKind kind)
	{
		// A kind never requested counts as inactive, as does one whose effect reports empty.
		return this.Modules.ContainsKey(kind) && !((StatusEffect)this.Modules[kind]).IsEmpty();
	}

	public StatusEffect GetModule(ModuleKind kind)
	{
		// The first request builds and stores the effect; later requests return that same
		// instance.
		if (!this.Modules.ContainsKey(kind))
		{
            StatusEffect effect = null;
			switch (kind)
			{
			case ModuleKind.Ranged:
				effect = new ChainDamageEffect();
				break;
			case ModuleKind.Fire:
				effect = new ScalingDamageEffect();
				break;
			case ModuleKind.Reserve:
				effect = new ReserveEffect();
				break;
			case ModuleKind.Journal:
				effect = new PlainEffect();
				break;
			case ModuleKind.Archer:
				effect = new ScaledEffect();
				break;
			case ModuleKind.Sniper:
				effect = new BasicLayeredEffect();
				break;
			case ModuleKind.Hand:
				effect = new StackEffect();
				break;
			case ModuleKind.Rogue:
				effect = new ExpiringEffect();
				break;
			case ModuleKind.Knight:
				effect = new TempStatEffect();
				break;
			case ModuleKind.Mage:
				effect = new RetaliationEffect();
				break;
			case ModuleKind.Guard:
				effect = new ScalingEffect();
				break;
			case ModuleKind.Healer:
				effect = new RecoilEffect();
				break;
			default:
				effect = null;
				break;
			}
			// Binds to whatever SetContext last set, so call SetContext first; a later SetContext
			// does not rebind existing effects.
			effect.SetOwner(this.gameUtils);
			this.Modules.Add(kind, effect);
			if (!this.showList.Contains(effect))
			{
				this.showList.Add(effect);
			}
			return effect;
		}
		return (StatusEffect)this.Modules[kind];
	}

	public void SetContext(BoardUnit context)
	{
    	this.gameUtils = context;
    }

	public void UpdateAll()
	{
		for (int i = this.showList.Count - 1; i >= 0; i--)
		{
			this.showList[i].Tick();
		}
	}

	public void RenderAll()
	{
		for (int i = this.showList.Count - 1; i >= 0; i--)
		{
			this.showList[i].Reset();
		}
	}

	public string GetLabel()
	{
		// Checks run in this order, so if Fire and Mage are both active the first label wins; null
		// when none match.
		if (IsActive(ModuleKind.Fire) || IsActive(ModuleKind.Archer))
		{
			return StringDecoder.nqv("DWluZw==");
		}
		if (IsActive(ModuleKind.Mage) || IsActive(ModuleKind.Rogue))
		{
			return StringDecoder.nqv("CGFu");
		}
		if (IsActive(ModuleKind.Ranged))
		{
			return StringDecoder.nqv("Cmll");
		}
		return null;
	}

	public int ComputeWeight()
	{
		// Going through GetModule creates any of these seven modules not yet present.
		return this.GetModule(ModuleKind.Rogue).GetStacks() + this.GetModule(ModuleKind.Fire).GetStacks() + this.GetModule(ModuleKind.Mage).GetStacks() + this.GetModule(ModuleKind.Ranged).GetStacks() + this.GetModule(ModuleKind.Sniper).GetStacks() + this.GetModule(ModuleKind.Healer).GetStacks() + this.GetModule(ModuleKind.Archer).GetStacks();
	}

	public enum ModuleKind
	{
		Ranged,
		Reserve,
		Journal,
		Archer,
		Sniper,
		Rogue,
		Knight,
		Mage,
		Hand,
		Fire,
		Guard,
		Healer
	}
}
