/*
 * Base status effect attached to a BoardUnit. AddStacks or ApplyDuration start it, and the first
 * start calls OnActivate to spawn a view under the owner's anchor. Tick then advances it each turn
 * until Reset destroys the view. Layers maps turns left to stacks; while it has entries, Tick ages
 * them instead of counting Duration down and calls OnLayerExpired as each batch leaves. SetOwner
 * must come first, since InitView and AddStacks use Owner.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatusEffect
{

    protected BoardUnit Owner;

    protected int Duration = 0;

    protected GameObject View;

    protected int Stacks = 0;

    public float PowerRate;
    public float ChanceRate;
    public bool IsNegative = false;

    protected Text Label;
    protected string Caption;

    public void SetOwner(BoardUnit owner)
    {
        Owner = owner;
    }

    public int GetStacks()
    {
        return Stacks;
    }

    public virtual int GetBonus()
    {
        return 0;
    }

    protected virtual void InitView(string caption)
    {
        Caption = caption;

        View = ResourceCache.GetInstance().SpawnPrefab("nobendShow");
        View.transform.SetParent(Owner.anchor);
        View.transform.localScale = Vector3.one;
        Label = View.transform.GetComponentInChildren<Text>();
        Label.text = caption;

        // Reads IsNegative at spawn time, so subclasses must set it before calling here.
        if (IsNegative)
        {
            View.GetComponent<Image>().color = new Color(255, 0, 0);
        }
    }

    protected virtual void RefreshLabel()
    {
        // Uses Label, so OnActivate must have built a view before any stack change.
        Label.text = Caption + Stacks;
    }

    public virtual void AddStacks(int amount)
    {

        Building resist = Owner.FindCardFor(SkillKind.bfw);
        if (resist != null && resist.GetOutputD(null) > Random.Range(0, 100))
        {
            return;
        }

        if (amount <= 0)
        {
            return;
        }
        Duration = 2;

        // Stacks are replaced, not added, in both branches; only the first start calls OnActivate.
        if (Stacks == 0)
        {
            Stacks = amount;
            OnActivate();
        }
        else { Stacks = amount; }
        RefreshLabel();
    }

    public virtual void OnActivate()
    {

    }
    public virtual void ApplyDuration(int duration)
    {
        // OnActivate fires only when starting from zero duration; otherwise the duration is just
        // overwritten.
        if (Duration == 0)
        {
            Duration = duration;
            OnActivate();
        }
        else
        {
            Duration = duration;
        }
    }

    public virtual void Reset()
    {
        Stacks = 0;
        Duration = 0;

        PowerRate = 0;
        ChanceRate = 0;

        Layers.Clear();
        if (View != null)
        {
            Object.Destroy(View);
        }
        View = null;
    }

    public virtual void OnLayerExpired(int amount)
    {

    }

    public virtual void Tick()
    {
        if (Duration <= 0)
        {
            return;
        }
        OnTick();

        // Example: 4 stacks added at Duration 2 sit in Layers[2]. The first Tick moves them to
        // Layers[1]. The second subtracts them, calls OnLayerExpired(4) and, with every layer at
        // zero, resets. A missing key reads as null, hence the null checks.
        if (Layers.Count > 0)
        {
            if (Layers[1] != null && (int)Layers[1] > 0)
            {
                Stacks -= (int)Layers[1];
                OnLayerExpired((int)Layers[1]);
                Layers[1] = 0;
            }

            if (Layers[2] != null && (int)Layers[2] > 0)
            {
                Layers[1] = Layers[2];
                Layers[2] = 0;
            }

            if (Layers[3] != null && (int)Layers[3] > 0)
            {
                Layers[2] = Layers[3];
                Layers[3] = 0;
            }
            bool flg = true;
            foreach (DictionaryEntry data in Layers)
            {
                if ((int)data.Value > 0)
                {
                    flg = false;
                    break;
                }
            }

            if (flg)
            {
                Layers.Clear();
                Reset();
                return;
            }
            RefreshLabel();
            return;

        }
        else
        {
            // Only the layer-free path counts Duration down and resets when it reaches zero.
            Duration--;
            if (Duration == 0)
            {
                Reset();
            }
        }
    }

    protected virtual void OnTick()
    {

    }

    /// <summary>
    /// Keys are boxed ints for turns left and values are stack counts; zeroed slots stay until
    /// Layers is cleared.
    /// </summary>
    protected Hashtable Layers = new Hashtable();

    public bool IsEmpty()
    {
        return Duration <= 0 && Layers.Count == 0 && Stacks <= 0;
    }
}
