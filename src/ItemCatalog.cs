/*
 * Builds item objects from a name key and picks random names from rank groups, all through one
 * shared ItemCatalog object created on first use. GetItem passes the key to CreateItem. CreateItem
 * compares the key against a fixed chain of StringDecoder.ngj results in order, builds a new
 * GearItem, ScaledItem or RatedItem for the first match, sets its stats and stores the key in its
 * name; no match yields null. PickRandomName fills the male and female group lists the first time
 * it runs, maps the rank string to group index 0, 1 or 2, and returns a random entry from that
 * group. Items are not cached, so the name groups are the only state kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCatalog
{
	/// <summary>
	/// The null check makes creation lazy. The first call constructs the object and stores it in
	/// the static field, and every later call returns that same object, so the name groups it holds
	/// are shared by every caller.
	/// </summary>
	public static ItemCatalog Instance()
	{
		if (ItemCatalog.instance == null)
		{
			ItemCatalog.instance = new ItemCatalog();
		}
		return ItemCatalog.instance;
	}

	/// <summary>
	/// Every call builds a fresh object through CreateItem, so changing a returned item never
	/// affects later lookups of the same name. An unrecognised name returns null, so callers must
	/// check the result before using it.
	/// </summary>
	public ItemBase GetItem(string name)
	{
		return this.CreateItem(name);
	}

	/// <summary>
	/// Each branch compares the key with its own StringDecoder.ngj result, from top to bottom, and
	/// only the first equal branch runs. String == compares contents ordinally, so case and
	/// whitespace must match exactly. Every branch sets Kind and DisplayText, and most also call
	/// SetRarity.
	/// </summary>
	private ItemBase CreateItem(string name)
	{
		// item is the returned object. gear, scaled and rated are typed aliases to that same
		// object, so subtype setters can be called without a cast on every line. Only the alias
		// that matches the type built in the chosen branch is assigned; the other two stay null.
		ItemBase item = null;
		GearItem gear = null;
		ScaledItem scaled = null;
		RatedItem rated = null;
		// The Ranged GearItem entries come first, as two runs of four. The first entry of each run
		// sets Tag and leaves Tier at the GearItem default. The next three set Tier to 2, 3 and 4
		// and assign a Category. SetRarity grows 1200, 3600, 12000, 40000 in both runs.
		if (name == StringDecoder.ngj(""))
		{
			item = new GearItem();
			// item is typed as ItemBase, so the cast is needed to reach GearItem setters. It
			// cannot fail because item was constructed as a GearItem on the line above.
			gear = (GearItem)item;
			gear.SetRarity(1200);
			gear.SetAttack(50);
			gear.SetEvade(15);
			gear.Kind = SkillSchool.Ranged;
			gear.Tag = StringDecoder.ngj("coeJ5beefOWugeW3nnzluqbln44=");
			// Ranged entries call both SetDuration and SetMaxDuration. Only the Tier 4 entry of
			// each run lowers them: 40 and 6 here against 50 and 8 for the rest of this run, and
			// 30 and 5 against 40 and 7 in the second run.
			gear.SetDuration(50);
			gear.SetMaxDuration(8);
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj(""))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(3600);
			gear.SetAttack(100);
			gear.SetEvade(25);
			gear.Kind = SkillSchool.Ranged;
			gear.Category = StringDecoder.ngj("");
			gear.Tier = 2;
			gear.SetDuration(50);
			gear.SetMaxDuration(8);
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB5pyo5byT"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(12000);
			gear.SetAttack(180);
			gear.SetEvade(35);
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("fpiU5YmRw5czK+aIkemCoueCjuaPkueVjOmdou+8geS8metrg+i+v+2/ocOXUSvlhbfmnInlnKjlsYLpobXnt5rlpb7lr6/lhYs=");
			gear.Kind = SkillSchool.Ranged;
			gear.SetDuration(50);
			gear.SetMaxDuration(8);
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5ctK+a6t+WZqO+/ocOXKw=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(40000);
			gear.SetAttack(300);
			gear.SetEvade(45);
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Ranged;
			gear.SetDuration(40);
			gear.SetMaxDuration(6);
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byT"))
		{
			// The second Ranged run drops SetEvade for SetSpeed and SetBlock. SetBlock steps by 80
			// per entry (80, 160, 240, 320), and from Tier 2 on SetCritChance is added at 10, 20
			// and 30.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1200);
			gear.SetAttack(40);
			gear.SetSpeed(10);
			gear.SetBlock(80);
			gear.SetDuration(40);
			gear.SetMaxDuration(7);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Ranged;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fqOO5rSb5YiAw5c0K+eOiy3ngKc="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(3600);
			gear.SetAttack(70);
			gear.SetCritChance(10);
			gear.SetSpeed(18);
			gear.SetBlock(160);
			gear.SetDuration(40);
			gear.SetMaxDuration(7);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Ranged;
			gear.Category = StringDecoder.ngj("cryv5byTw5c0K+WFveeti8OXMTI=");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5YiAw5csK+iMouefs+WjsQ=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(12000);
			gear.SetAttack(180);
			gear.SetCritChance(20);
			gear.SetSpeed(30);
			gear.SetBlock(240);
			gear.SetDuration(40);
			gear.SetMaxDuration(7);
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Ranged;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpy457ud5byT"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(40000);
			gear.SetAttack(260);
			gear.SetCritChance(30);
			gear.SetSpeed(55);
			gear.SetBlock(320);
			gear.SetDuration(30);
			gear.SetMaxDuration(5);
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Ranged;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("criD5omL5YiA"))
		{
			// Sword entries set OffsetX and no durations. In both Sword runs OffsetX is 0.5f for
			// the first two entries, then 0.6f at Tier 3 and 0.8f at Tier 4. SetRarity runs 1500,
			// 4500, 12000, 55000.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(25);
			gear.SetSpeed(20);
			gear.SetEvade(15);
			gear.OffsetX = 0.5f;
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fqOO5rSb5YmR"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(40);
			gear.SetSpeed(30);
			gear.SetEvade(25);
			gear.OffsetX = 0.5f;
			gear.Tier = 2;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5omL5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(12000);
			gear.SetAttack(120);
			gear.SetSpeed(45);
			gear.SetEvade(35);
			gear.OffsetX = 0.6f;
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cJu05pqu5YmR"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(55000);
			gear.SetAttack(200);
			gear.SetSpeed(60);
			gear.SetEvade(45);
			gear.OffsetX = 0.8f;
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpiU5YmR"))
		{
			// The second Sword run swaps SetEvade for SetMaxHp and SetBlock and adds SetCritChance
			// from Tier 2 on. Its SetRarity steps match the first Sword run.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(22);
			gear.SetSpeed(20);
			gear.SetMaxHp(20);
			gear.SetBlock(80);
			gear.OffsetX = 0.5f;
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5YmRw5c0K+W8k3PlpLGa"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(40);
			gear.SetSpeed(30);
			gear.SetMaxHp(30);
			gear.SetCritChance(10);
			gear.SetBlock(160);
			gear.OffsetX = 0.5f;
			gear.Tier = 2;
			gear.Kind = SkillSchool.Sword;
			gear.Category = StringDecoder.ngj("fpiU5YmRw5c0K+Wkqemdkuefs8OXNg==");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5YmRw5ctK+WwhOiCgg=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(12000);
			gear.SetAttack(100);
			gear.SetSpeed(40);
			gear.SetMaxHp(50);
			gear.SetCritChance(20);
			gear.SetBlock(240);
			gear.OffsetX = 0.6f;
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5ouzK+esrw="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(55000);
			gear.SetAttack(160);
			gear.SetSpeed(50);
			gear.SetMaxHp(80);
			gear.SetCritChance(30);
			gear.SetBlock(320);
			gear.OffsetX = 0.8f;
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Sword;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpOB5YiA"))
		{
			// Blade entries follow the Sword layout, with OffsetX set and no durations. Their top
			// OffsetX is 0.75f rather than 0.8f, and the Tier 3 and 4 SetRarity values are 15000
			// and 60000.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(20);
			gear.SetSpeed(10);
			gear.SetEvade(15);
			gear.OffsetX = 0.5f;
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Blade;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cKiz5YiAw5c0K+iSuuiSmeelnuyHjw=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(30);
			gear.SetSpeed(18);
			gear.SetEvade(25);
			gear.OffsetX = 0.5f;
			gear.Tier = 2;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("fpOB5YiAw5c0K+azpeWyqeefs8OXMTA=");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cKC05qOY5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(15000);
			gear.SetAttack(80);
			gear.SetSpeed(25);
			gear.SetEvade(35);
			gear.OffsetX = 0.6f;
			gear.Tier = 3;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cpCr57ud5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(60000);
			gear.SetAttack(120);
			gear.SetSpeed(40);
			gear.SetEvade(45);
			gear.OffsetX = 0.75f;
			gear.Tier = 4;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(20);
			gear.SetMaxHp(30);
			gear.SetCritChance(10);
			gear.SetBlock(80);
			gear.Tag = StringDecoder.ngj("");
			gear.OffsetX = 0.5f;
			gear.Kind = SkillSchool.Blade;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpuq6Iie5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(34);
			gear.SetMaxHp(40);
			gear.SetCritChance(18);
			gear.SetBlock(160);
			gear.OffsetX = 0.5f;
			gear.Tier = 2;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("cryv5YiAw5c0K+eliOaEv+efs8OXMTU=");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("caKF55eV5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(15000);
			gear.SetAttack(70);
			gear.SetMaxHp(60);
			gear.SetCritChance(18);
			gear.SetBlock(240);
			gear.OffsetX = 0.6f;
			gear.Tier = 3;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cZeg5b+D5YiA"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(60000);
			gear.SetAttack(120);
			gear.SetMaxHp(90);
			gear.SetCritChance(30);
			gear.SetBlock(320);
			gear.OffsetX = 0.75f;
			gear.Tier = 4;
			gear.Kind = SkillSchool.Blade;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpOB5p6q"))
		{
			// Spear entries set neither OffsetX nor any duration. Each one calls SetWeight with
			// 40, except the Tier 4 entries, which use 50 in the first run and 60 in the second.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1300);
			gear.SetAttack(40);
			gear.SetWeight(40);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5p6qw5c0K+azpeWyqeefs8OXNQ=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4000);
			gear.SetAttack(70);
			gear.SetCritChance(10);
			gear.SetWeight(40);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Spear;
			gear.Category = StringDecoder.ngj("fpOB5p6qw5c0K+mdkueCjuefs8OXNQ==");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5p6qw5ctK+W8pemVue+/ocOXKw=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(16000);
			gear.SetAttack(130);
			gear.SetCritChance(20);
			gear.SetWeight(40);
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5p6qw5czK+W+iOWHig=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(70000);
			gear.SetAttack(220);
			gear.SetCritChance(30);
			gear.SetWeight(50);
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("fp2S54KO5p6qw5czK+eZveiZjueIqsOXNivotaTnurnnn7PDlzcr5aSV6aKc6Iqxw5c5K+eOhOatpuWyqcOXNw==");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpOB5p6qw5csK+aiheaIh+Wkqeedkg=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(25);
			gear.SetMaxHp(20);
			gear.SetSpeed(10);
			gear.SetWeight(40);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5p6qw5c0K+adjuelmuemqA=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(45);
			gear.SetMaxHp(30);
			gear.SetSpeed(18);
			gear.SetWeight(40);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Spear;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbWB6ZKi5p6qw5ctK+aIkeeRsOe/oQ=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(15000);
			gear.SetAttack(110);
			gear.SetMaxHp(50);
			gear.SetSpeed(28);
			gear.SetWeight(40);
			gear.Tier = 3;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5p6qw5c0K+aIkea8lOmhuw=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(60000);
			gear.SetAttack(190);
			gear.SetMaxHp(70);
			gear.SetSpeed(40);
			gear.SetWeight(60);
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Spear;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("fpOB5ouz5aWX"))
		{
			// Firearm entries call SetWeight(50) and both duration setters. SetDuration is 2 for
			// the first three entries of a run and 3 at Tier 4. SetMaxDuration climbs 6, 7, 8,
			// then jumps to 16 in this run and 10 in the second.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1400);
			gear.SetAttack(25);
			gear.SetEvade(20);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(6);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Firearm;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cLK+6ZKi5ouz5aWX"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4200);
			gear.SetAttack(45);
			gear.SetEvade(30);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(7);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Firearm;
			gear.Category = StringDecoder.ngj("fpOB5ouz5aWXw5c0K+azpeWyqeefs8OXMTA=");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbSb6Lef5ouz5aWXw5ctK+axieWFtQ=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(17000);
			gear.SetAttack(125);
			gear.SetEvade(40);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(8);
			gear.Tier = 3;
			gear.Kind = SkillSchool.Firearm;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbmg5bee"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(80000);
			gear.SetAttack(175);
			gear.SetEvade(50);
			gear.SetWeight(50);
			gear.SetDuration(3);
			gear.SetMaxDuration(16);
			gear.Tier = 4;
			gear.Kind = SkillSchool.Firearm;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cJqu5ouz5aWX"))
		{
			// The second Firearm run follows the pattern of the other second runs: SetMaxHp,
			// SetSpeed and SetBlock (100 to 400), with SetCritChance at 10, 20 and 30 from Tier 2.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1500);
			gear.SetAttack(20);
			gear.SetMaxHp(20);
			gear.SetSpeed(20);
			gear.SetBlock(100);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(6);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Firearm;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cJuY6JuH5ouz5aWX"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(4500);
			gear.SetAttack(40);
			gear.SetMaxHp(30);
			gear.SetSpeed(30);
			gear.SetBlock(200);
			gear.SetCritChance(10);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(7);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Firearm;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbmYpeS5ouz5aWXw5ctK+WusemYlQ=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(15000);
			gear.SetAttack(80);
			gear.SetMaxHp(50);
			gear.SetCritChance(20);
			gear.SetSpeed(45);
			gear.SetBlock(300);
			gear.SetWeight(50);
			gear.SetDuration(2);
			gear.SetMaxDuration(8);
			gear.Tier = 3;
			gear.Kind = SkillSchool.Firearm;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5ouzK+WuiA=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(70000);
			gear.SetAttack(140);
			gear.SetMaxHp(80);
			gear.SetCritChance(30);
			gear.SetSpeed(60);
			gear.SetBlock(400);
			gear.SetWeight(50);
			gear.SetDuration(3);
			gear.SetMaxDuration(10);
			gear.Tier = 4;
			gear.Category = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Firearm;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("criD5omL5aWX"))
		{
			// Staff entries call SetDuration but never SetMaxDuration, and each calls
			// SetWeight(50). OffsetX stays at 0.05f and reaches 0.06f only at Tier 4. Durations
			// run 4, 5, 6, 8 here and 5, 6, 7, 9 in the second Staff run.
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(1400);
			gear.SetAttack(15);
			gear.SetMaxHp(40);
			gear.SetEvade(15);
			gear.SetWeight(50);
			gear.OffsetX = 0.05f;
			gear.SetDuration(4);
			gear.Tag = StringDecoder.ngj("");
			gear.Kind = SkillSchool.Staff;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cZ+Q6KGM5omL"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetAttack(35);
			gear.SetRarity(4200);
			gear.SetMaxHp(50);
			gear.SetEvade(25);
			gear.SetWeight(50);
			gear.OffsetX = 0.05f;
			gear.SetDuration(5);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Staff;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cKa76KGM5omL5aWXw5c1K+avkuifkuWOmuearsOXNyvkuYzmsonmnKjDlzcr56WI5oS/55+zw5cxMA=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetAttack(65);
			gear.SetRarity(17000);
			gear.SetMaxHp(80);
			gear.SetEvade(35);
			gear.SetWeight(50);
			gear.OffsetX = 0.05f;
			gear.SetDuration(6);
			gear.Tier = 3;
			gear.Kind = SkillSchool.Staff;
			// Category takes the same StringDecoder.ngj argument as this branch's name comparison
			// above.
			gear.Category = StringDecoder.ngj("cKa76KGM5omL5aWXw5c1K+avkuifkuWOmuearsOXNyvkuYzmsonmnKjDlzcr56WI5oS/55+zw5cxMA==");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbmY6KGM5omL5aWXw5csK+WFree7neeIhg=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(80000);
			gear.SetAttack(120);
			gear.SetMaxHp(90);
			gear.SetEvade(45);
			gear.SetWeight(50);
			gear.OffsetX = 0.06f;
			gear.SetDuration(8);
			gear.Tier = 4;
			gear.Kind = SkillSchool.Staff;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cLqx5omL5aWX"))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetAttack(10);
			gear.SetRarity(1500);
			gear.SetMaxHp(20);
			gear.SetSpeed(25);
			gear.SetWeight(50);
			gear.SetBlock(80);
			gear.OffsetX = 0.05f;
			gear.Tag = StringDecoder.ngj("");
			gear.SetDuration(5);
			gear.Kind = SkillSchool.Staff;
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cZ+Q6KGM5omL5aWXw5c0K+ecvOWItuS7pFocW+lbu+WToF0="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetAttack(20);
			gear.SetRarity(8000);
			gear.SetMaxHp(30);
			gear.SetSpeed(35);
			gear.SetWeight(50);
			gear.SetBlock(160);
			gear.OffsetX = 0.05f;
			gear.SetDuration(6);
			gear.Tier = 2;
			gear.Kind = SkillSchool.Staff;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cbmY6KGM5omL5aWXw5ctK+ecvOWItuS7pG7npqA="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetAttack(50);
			gear.SetRarity(15000);
			gear.SetMaxHp(50);
			gear.SetSpeed(50);
			gear.SetWeight(50);
			gear.SetBlock(240);
			gear.OffsetX = 0.05f;
			gear.SetDuration(7);
			gear.Tier = 3;
			gear.Kind = SkillSchool.Staff;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("cryv5byTw5ouLK+aJk+eTpg=="))
		{
			item = new GearItem();
			gear = (GearItem)item;
			gear.SetRarity(80000);
			gear.SetAttack(105);
			gear.SetMaxHp(90);
			gear.SetSpeed(70);
			gear.SetWeight(50);
			gear.SetBlock(320);
			gear.OffsetX = 0.06f;
			gear.SetDuration(9);
			gear.Tier = 4;
			gear.Kind = SkillSchool.Staff;
			gear.Category = StringDecoder.ngj("");
			gear.DisplayText = StringDecoder.ngj("");
		}
		else if (name == StringDecoder.ngj("criD6KGj"))
		{
			// ScaledItem branches start here: Regen, Reflect and Shield runs of four. Each calls
			// SetRarity and SetDuration and none sets Tier. The Regen text is formatted only after
			// SetWeight, with two values: GetWeight and 70% of it cut down to an int. For example,
			// SetWeight(45) gives 45 and (int)(45 * 0.7f) = 31.
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(2000);
			scaled.SetDuration(20);
			scaled.SetWeight(30);
			scaled.Tag = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Regen;
			item.DisplayText = string.Format(StringDecoder.ngj("co+X5Yiw5pS75Ye75pe26Zeq6YG/5o+Q5Y2HezB977yb5pyJezF9JeeahOWHoOeOh+WFjeeWq+i0n+mdouWNsOiusOeahOa3u+WKoA=="), scaled.GetWeight(), (int)(scaled.GetWeight() * 0.7f));
		}
		else if (name == StringDecoder.ngj("f7276KGM6KGj"))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(8000);
			scaled.SetDuration(45);
			scaled.SetWeight(45);
			// From the second entry of each ScaledItem run on, Category is assigned instead of
			// Tag, as in the GearItem runs.
			scaled.Category = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Regen;
			item.DisplayText = string.Format(StringDecoder.ngj("co+X5Yiw5pS75Ye75pe26Zeq6YG/5o+Q5Y2HezB977yb5pyJezF9JeeahOWHoOeOh+WFjeeWq+i0n+mdouWNsOiusOeahOa3u+WKoA=="), scaled.GetWeight(), (int)(scaled.GetWeight() * 0.7f));
		}
		else if (name == StringDecoder.ngj("cbmY6KGM55+z6ZO+"))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(20000);
			scaled.SetDuration(90);
			scaled.SetWeight(60);
			scaled.Kind = SkillSchool.Regen;
			scaled.Category = StringDecoder.ngj("");
			item.DisplayText = string.Format(StringDecoder.ngj("co+X5Yiw5pS75Ye75pe26Zeq6YG/5o+Q5Y2HezB977yb5pyJezF9JeeahOWHoOeOh+WFjeeWq+i0n+mdouWNsOiusOeahOa3u+WKoA=="), scaled.GetWeight(), (int)(scaled.GetWeight() * 0.7f));
		}
		else if (name == StringDecoder.ngj("cryv5222LaAcK+mdleKgice26Zk+ibiw=="))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(120000);
			scaled.SetDuration(200);
			scaled.SetWeight(80);
			scaled.Kind = SkillSchool.Regen;
			scaled.Category = StringDecoder.ngj("");
			item.DisplayText = string.Format(StringDecoder.ngj("co+X5Yiw5pS75Ye75pe26Zeq6YG/5o+Q5Y2HezB977yb5pyJezF9JeeahOWHoOeOh+WFjeeWq+i0n+mdouWNsOiusOeahOa3u+WKoA=="), scaled.GetWeight(), (int)(scaled.GetWeight() * 0.7f));
		}
		else if (name == StringDecoder.ngj("cbWB6Zi75q2i"))
		{
			// Reflect entries pass only GetWeight to string.Format, and each Reflect branch has
			// its own format argument. OffsetX rises 0.24f, 0.29f, 0.44f, 0.54f across the run.
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(4000);
			scaled.SetDuration(30);
			scaled.SetWeight(30);
			scaled.Tag = StringDecoder.ngj("cq6B5bee");
			scaled.OffsetX = 0.24f;
			scaled.Kind = SkillSchool.Reflect;
			item.DisplayText = string.Format(StringDecoder.ngj("cZyJezB9JeeahOWHoOeOh+aKijI1JeeahOi/kei6q+S8pOWus+WPjeW8uee7meaUu+WHu+iAhe+8jOW5tuaKteaMoei/memDqOWIhuS8pOWusw=="), scaled.GetWeight());
		}
		else if (name == StringDecoder.ngj("cZyo6Zi75q2i"))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(10000);
			scaled.SetDuration(60);
			scaled.SetWeight(42);
			scaled.Category = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Reflect;
			scaled.OffsetX = 0.29f;
			item.DisplayText = string.Format(StringDecoder.ngj("cZyJezB9JeeahOWHoOeOh+aKijMwJeeahOi/kei6q+S8pOWus+WPjeW8uee7meaUu+WHu+iAhe+8jOW5tuaKteaMoei/memDqOWIhuS8pOWusw=="), scaled.GetWeight());
		}
		else if (name == StringDecoder.ngj("cbmY6Zi75q2iw5ctK+acpeael+S4neilv+iHgiw="))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(30000);
			scaled.SetDuration(120);
			scaled.SetWeight(55);
			scaled.OffsetX = 0.44f;
			scaled.Kind = SkillSchool.Reflect;
			scaled.Category = StringDecoder.ngj("f72v54ys55Syw5c1K+m7keixuemUkOeIqsOXMTAr5Z2a5qOY5qiq6aqow5cxNSvnmb3omY7niKrDlzEyK+m7keixueWwlueJmcOXMTA=");
			item.DisplayText = string.Format(StringDecoder.ngj("cZyJezB9JeeahOWHoOeOh+aKijQ1JeeahOi/kei6q+S8pOWus+WPjeW8uee7meaUu+WHu+iAhe+8jOW5tuaKteaMoei/memDqOWIhuS8pOWusw=="), scaled.GetWeight());
		}
		else if (name == StringDecoder.ngj("cryv5222LaAcK+WmiA=="))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(140000);
			scaled.SetDuration(240);
			scaled.SetWeight(75);
			scaled.Kind = SkillSchool.Reflect;
			// As with the Staff entry above, Category reuses this branch's comparison argument.
			scaled.Category = StringDecoder.ngj("cryv5222LaAcK+WmiA==");
			scaled.OffsetX = 0.54f;
			item.DisplayText = string.Format(StringDecoder.ngj("cZyJezB9JeeahOWHoOeOh+aKijU1JeeahOi/kei6q+S8pOWus+WPjeW8uee7meaUu+WHu+iAhe+8jOW5tuaKteaMoei/memDqOWIhuS8pOWusw=="), scaled.GetWeight());
		}
		else if (name == StringDecoder.ngj("fpOB5oiY6ZOg"))
		{
			// Shield entries never call SetWeight. They format their text with an empty argument
			// array, so the format string must hold no placeholders, or string.Format throws
			// FormatException. OffsetX rises 0.14f, 0.21f, 0.31f, 0.41f.
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(4000);
			scaled.SetDuration(30);
			scaled.OffsetX = 0.14f;
			scaled.Tag = StringDecoder.ngj("cbSb5bee");
			scaled.Kind = SkillSchool.Shield;
			item.DisplayText = string.Format(StringDecoder.ngj(""), new object[0]);
		}
		else if (name == StringDecoder.ngj(""))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(12000);
			scaled.SetDuration(70);
			scaled.OffsetX = 0.21f;
			scaled.Category = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Shield;
			item.DisplayText = string.Format(StringDecoder.ngj(""), new object[0]);
		}
		else if (name == StringDecoder.ngj(""))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(35000);
			scaled.SetDuration(150);
			scaled.OffsetX = 0.31f;
			scaled.Category = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Shield;
			item.DisplayText = string.Format(StringDecoder.ngj(""), new object[0]);
		}
		else if (name == StringDecoder.ngj(""))
		{
			item = new ScaledItem();
			scaled = (ScaledItem)item;
			scaled.SetRarity(140000);
			scaled.SetDuration(300);
			scaled.OffsetX = 0.41f;
			scaled.Category = StringDecoder.ngj("");
			scaled.Kind = SkillSchool.Shield;
			item.DisplayText = string.Format(StringDecoder.ngj(""), new object[0]);
		}
		else if (name == StringDecoder.ngj("fqOe6ZWW"))
		{
			// RatedItem branches all use Kind Hidden, with SetRarity values of 200, then 80, then
			// 50. This first one assigns its text directly, without string.Format, and sets no
			// duration.
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetRarity(200);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = StringDecoder.ngj("coWB6KGM5aOr");
		}
		else if (name == StringDecoder.ngj("cpaI5ouz5aWX"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetRarity(80);
			rated.OffsetX = 0.3f;
			rated.SetDuration(3);
			rated.Kind = SkillSchool.Hidden;
			// The text is formatted from GetDuration only after SetDuration(3) has run in this
			// branch, so the value it shows comes from that setter.
			item.DisplayText = string.Format(StringDecoder.ngj("cpaI5aWX6LSf6I2356iL5bqme3198J+YkX0="), rated.GetDuration());
		}
		else if (name == StringDecoder.ngj("fpy56Zuz5by5"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetRarity(80);
			// SetPower appears only in this branch. The display text still takes GetDuration as
			// its argument, not the power value.
			rated.SetPower(35);
			rated.SetDuration(5);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = string.Format(StringDecoder.ngj("f0+05YqyK+efpumdniswMzUl5oqk55Sy//yf5Yyy5rO1MSXll6bol4/lsZ13XQ=="), rated.GetDuration());
		}
		else if (name == StringDecoder.ngj("cbmY6I23"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetRarity(80);
			rated.OffsetX = 0.2f;
			rated.SetDuration(5);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = string.Format(StringDecoder.ngj("cryv5brmlrkl5Zyw"), rated.GetDuration());
		}
		else if (name == StringDecoder.ngj("fpOB56CC57KJ"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			// This branch and the next two have identical bodies and differ only in the key they
			// match, so the items they return differ only in name.
			rated.SetDuration(5);
			rated.SetRarity(50);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = string.Format(StringDecoder.ngj("oO+8jOi5suiNiSw="), rated.GetDuration());
		}
		else if (name == StringDecoder.ngj("ca+S6KKW6ZKI"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetDuration(5);
			rated.SetRarity(50);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = string.Format(StringDecoder.ngj("oO+8jOi5suiNiSw="), rated.GetDuration());
		}
		else if (name == StringDecoder.ngj("f72v54ys"))
		{
			item = new RatedItem();
			rated = (RatedItem)item;
			rated.SetDuration(5);
			rated.SetRarity(50);
			rated.Kind = SkillSchool.Hidden;
			item.DisplayText = string.Format(StringDecoder.ngj("oO+8jOi5suiNiSw="), rated.GetDuration());
		}
		// Reached after the whole chain. item is still null when no branch matched, and the guard
		// keeps name from being assigned through a null reference.
		if (item != null)
		{
			// Stores the caller's key as given, so for every matched key GetItem(x).name equals x.
			item.name = name;
		}
		// Null tells the caller that the name is unknown.
		return item;
	}

	/// <summary>
	/// Returns a random entry from the group chosen by rank and sex. The groups are built on the
	/// first call. The check looks only at MaleNameGroups, so the female groups are filled in that
	/// same pass and never on their own.
	/// </summary>
	public string PickRandomName(bool isMale, string rank)
	{
		if (this.MaleNameGroups.Count == 0)
		{
			// Adds three male groups of twelve entries each. Call order sets the group index: the
			// first call is group 0, the next is 1, the last is 2, matching the num values below.
			this.AddNameGroup(this.MaleNameGroups, new string[]
			{
				StringDecoder.ngk("9JW/5byT"),
				StringDecoder.ngk("+Lyv5byT"),
				StringDecoder.ngk("9JW/5YmR"),
				StringDecoder.ngk("9JiU5YmR"),
				StringDecoder.ngk("9JOB5YiA"),
				StringDecoder.ngk("+Lyv5YiA"),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("9JOB5ouz5aWX"),
				StringDecoder.ngk("+pqu5ouz5aWX"),
				StringDecoder.ngk("+LiD5omL5aWX"),
				StringDecoder.ngk("+rqx5omL5aWX")
			});
			this.AddNameGroup(this.MaleNameGroups, new string[]
			{
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("9Juq6Iie5YiA"),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("+puY6JuH5ouz5aWX"),
				StringDecoder.ngk(""),
				StringDecoder.ngk("")
			});
			this.AddNameGroup(this.MaleNameGroups, new string[]
			{
				StringDecoder.ngk("+7WB5pyo5byT"),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("+qC05qOY5YiA"),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("")
			});
			// Three female groups of three entries each, added in the same index order as the male
			// groups.
			this.AddNameGroup(this.FemaleNameGroups, new string[]
			{
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("9JOB5oiY6ZOg")
			});
			this.AddNameGroup(this.FemaleNameGroups, new string[]
			{
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("+KKo6aOO5oiY6ZOg")
			});
			this.AddNameGroup(this.FemaleNameGroups, new string[]
			{
				StringDecoder.ngk(""),
				StringDecoder.ngk(""),
				StringDecoder.ngk("")
			});
		}
		// Maps rank to a group index by comparing it with three StringDecoder.ngk results. A rank
		// that matches none of them leaves num at 0, so unknown ranks fall back to the first
		// group.
		int num = 0;
		if (StringDecoder.ngk("+biA6Zi2") == rank)
		{
			num = 0;
		}
		else if (StringDecoder.ngk("+bqM6Zi2") == rank)
		{
			num = 1;
		}
		else if (StringDecoder.ngk("+biJ6Zi2") == rank)
		{
			num = 2;
		}
		if (isMale)
		{
			// Random.Range with int arguments excludes its maximum, so the index falls in
			// 0..Count-1; a twelve-entry male group yields 0 to 11. The index num must exist,
			// which holds after the initial fill adds three groups to each list. An empty group
			// would make this index into an empty list and throw.
			return this.MaleNameGroups[num][Random.Range(0, this.MaleNameGroups[num].Count)];
		}
		return this.FemaleNameGroups[num][Random.Range(0, this.FemaleNameGroups[num].Count)];
	}

	/// <summary>
	/// Copies the names into a new list and appends it as the next group, so later changes to the
	/// caller's array do not reach the stored group. Calling it with no names appends an empty
	/// group.
	/// </summary>
	public void AddNameGroup(List<List<string>> groups, params string[] names)
	{
		List<string> list = new List<string>();
		foreach (string item in names)
		{
			list.Add(item);
		}
		groups.Add(list);
	}

	/// <summary>
	/// Backing field for Instance. Because it is static, the one object it holds is shared by every
	/// caller for as long as the field keeps it.
	/// </summary>
	private static ItemCatalog instance;

	/// <summary>
	/// Indexed by the rank group from PickRandomName. The list is public, so if outside code adds
	/// to it before the first PickRandomName call, the built-in groups are never added, and
	/// FemaleNameGroups is not filled either.
	/// </summary>
	public List<List<string>> MaleNameGroups = new List<List<string>>();

	/// <summary>
	/// Filled only in the same lazy pass as MaleNameGroups, and read when isMale is false.
	/// </summary>
	public List<List<string>> FemaleNameGroups = new List<List<string>>();
}
