/*
 * Rebuilds the list of craftable recipes under ListRoot, one spawned row per recipe id, each row
 * wired to a craft action and an info action. BuildRecipeList removes the old rows, looks each id
 * up in ConsumableCatalog, shows its rarity as the cost and shows its Category text when there is
 * one. The craft button checks the session's primary stat against that cost, then checks that the
 * current city's records hold every ingredient. Only after both checks pass does it remove the
 * ingredients, deduct the cost and add one item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using App.Core;
using App.Utilities;

public class CraftListPanel : PanelBase
{
	public Transform ListRoot;

	private string[] recipeIds = new string[0];

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void BuildRecipeList(string[] recipes)
	{
		// Old rows are destroyed first, so a repeated call replaces the list instead of appending
		// to it.
		GameUtils.DestroyAllChildren(this.ListRoot);
		for (int i = 0; i < recipes.Length; i++)
		{
			int quantity = 1;
			string recipeId = recipes[i];
			ItemBase recipe = ConsumableCatalog.GetInstance().Find(recipeId);
			GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.owo(""));
			// The craft closure captures cost and recipe, which are declared inside the loop, so
			// each row charges for its own recipe.
			int cost = recipe.GetRarity();
			gameObject.transform.Find(StringDecoder.owo("/HV0dG9u")).GetComponentInChildren<Text>().text = StringDecoder.owo("V5O25Lik") + cost;
			// After reparenting, localScale is reset to one so the row is not left at a scale
			// adjusted to the parent.
			gameObject.transform.SetParent(this.ListRoot);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.Find(StringDecoder.owo("")).GetComponent<Text>().text = recipeId;
			if (recipe.Category != null)
			{
				string text2 = StringDecoder.owo("") + recipe.Category.Replace(StringDecoder.owo("lQ=="), StringDecoder.owo("XYCB"));
				gameObject.transform.Find(StringDecoder.owo("")).GetComponent<Text>().text = text2;
			}
			gameObject.transform.Find(StringDecoder.owo("/HV0dG9u")).GetComponent<Button>().onClick.AddListener(delegate()
			{
				NativeAudio.GetInstance().PlayCue(StringDecoder.owm(""), null);
				// When the stat is below the cost, a dialog is shown and nothing changes.
				if (this.context.GetSession().GetPrimaryStat() < cost)
				{
					this.context.Dialog.ShowDialog(StringDecoder.owm(""), true);
					return;
				}
				// Category holds parts joined by '+', each written as name×count. For example,
				// "Herb×2+Ore×1" needs 2 Herb and 1 Ore. A null Category gives no parts, so only
				// the cost is charged. Each part needs a '×' followed by an integer count, or the
				// split and int.Parse below fail.
				string[] array = recipe.Category?.Split(new char[]
				{
					'+'
				}) ?? new string[0];
				// The first pass only checks ingredients, so a missing ingredient stops the craft
				// before anything is removed. The second pass does the removal.
				for (int k = 0; k < array.Length; k++)
				{
					string[] array2 = array[k].Split(new char[]
					{
						'×'
					});
					string text3 = array2[0];
					int num3 = int.Parse(array2[1]);
					if (this.context.GetCurrentCity().records.FindAny(text3, num3) == null)
					{
						this.context.Dialog.ShowPrompt(null, text3 + StringDecoder.owm("jLiN6Laz"), true);
						return;
					}
				}
				for (int m = 0; m < array.Length; m++)
				{
					string[] array3 = array[m].Split(new char[]
					{
						'×'
					});
					string text4 = array3[0];
					int num4 = int.Parse(array3[1]);
					this.context.GetCurrentCity().records.RemoveAny(text4, num4);
				}
				// The cost is deducted by adding its negative, then one item of recipeId is
				// granted.
				this.context.GetSession().AddPrimaryStat(-cost, true);
				this.context.GetCurrentCity().records.AddItemWithNotice(this.context, recipeId, quantity);
			});
			// The row's own button shows the recipe details. Crafting is on the inner button.
			gameObject.transform.GetComponent<Button>().onClick.AddListener(delegate()
			{
				NativeAudio.GetInstance().PlayCue(StringDecoder.own("mXV0dG9u"), null);
				this.context.Dialog.ShowPrompt(recipe.name, recipe.GetDisplayText(), true);
			});
		}
	}
}
