/*
 * Maps skill names to SkillKind values using a Hashtable built lazily from the settings
 * ItemFactory builds for each kind. ResetLookup drops the table and rebuilds it at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class ActionLookup
{
	private static Hashtable actionsByName;

	public static void ResetLookup()
	{
		ActionLookup.actionsByName = null;
		ActionLookup.FindAction (StringDecoder.DecodeKey ("23Nj"));
	}

	public static SkillKind FindAction(string name)
	{
		if (ActionLookup.actionsByName == null)
		{
			ActionLookup.actionsByName = new Hashtable ();
			foreach (SkillKind skillType in Enum.GetValues(typeof(SkillKind)))
			{
				Building settings = ItemFactory.BuildSettingsByKind (skillType, 1, 0);
				if (settings.name != null)
				{
					// If two kinds share a name, the later kind in enum order overwrites the
					// earlier one.
					ActionLookup.actionsByName[settings.name] = skillType;
				}
			}
		}
		// Unknown names give SkillKind.None.
		if (!ActionLookup.actionsByName.ContainsKey (name))
		{
			return SkillKind.None;
		}
		return (SkillKind)ActionLookup.actionsByName [name];
	}
}
