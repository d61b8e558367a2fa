/*
 * Runs a five-round betting ladder on top of DialogFlow, with state split between instance fields,
 * two static flags and values in SaveManager2. Restart either resumes with a bet prompt when the
 * saved progress code is above zero, or queues a message whose callback, OfferStake, charges coins
 * to set that code. Accepting the prompt builds five three-name teams, and each round shows a
 * label and then dispatches its team. Code79 events advance the round or reset progress, and
 * declining hands control to the parent, which must be a StageNavigator.
 */
using UnityEngine.UI;
using System.Collections.Generic;

public class DoublingGamble : DialogFlow
{
    public static bool isReady = true;
    public DoublingGamble(MainScreen screen, ShopItemButton button, DialogFlow parentFlow = null) : base(screen, button, parentFlow)
    {
		this.Restart();
		this.parentFlow = parentFlow;
	}

	public void Restart()
	{
		DoublingGamble.isReady = true;
		// A stored progress code above zero skips the stake offer and goes straight to the bet
		// prompt.
		if (GameUtils.ParseIntOrDefault(SaveManager2.GetInstance().ProgressCode) > 0)
		{
			DoublingGamble.IsPlaying = true;
			this.ShowBetPrompt();
			return;
		}
		DoublingGamble.IsPlaying = false;
		this.AddMessage(StringDecoder.oix(""), StringDecoder.oix(""), new DialogueCallback(this.OfferStake));
	}
	public override void QueueRandomChoices()
	{
	}
	public override void OnStep(int step)
	{
	}
	private void OnRetryChosen(int index, List<Button> buttons)
	{
		// Index 0 retries from Restart; any other index ends play and hands off to the parent
		// StageNavigator.
		if (index == 0)
		{
			this.Restart();
			return;
		}
		DoublingGamble.IsPlaying = false;
		((StageNavigator)this.parent).OfferNavigation();
	}
	protected void AddTeam(params string[] names)
	{
		Core.Utils.Team item = NameGenerator2.GetInstance().CreateSquad(names.Length, names);
		this.teams.Add(item);
	}
	protected void AddStageLabel(string label)
	{
		this.stageLabels.Add(label);
	}
	public void ShowBetPrompt()
	{
		DoublingGamble.isReady = true;
		this.AddMessage(StringDecoder.oiy(""), StringDecoder.oiy(""), null);
		this.AddChoice(new string[]
		{
			StringDecoder.oiy("Bqys") + SaveManager2.GetInstance().ProgressCode + StringDecoder.oiy("BLGC"),
			StringDecoder.oiy("Bqa75byA")
		}).OptionSelected += this.OnStartChosen;
	}
	private void ShowRound()
	{
		// round is 1-based, so round 1 reads label 0.
		string text = this.stageLabels[this.round - 1];
		text = text.Replace(StringDecoder.oiz("FQ=="), StringDecoder.oiz("ioCB"));
		text = text.Replace(StringDecoder.oiz("B18="), "");
		// The unedited label is saved, and OnStartChosen reads it back as round 1's label and
		// team.
		SaveManager2.GetInstance().SetStoredText(this.stageLabels[this.round - 1]);
		// ProgressCode and round are format arguments 0 and 1 for the decoded prefix plus the
		// edited label.
		this.AddMessage(StringDecoder.oiz(""), string.Format(StringDecoder.oiz("") + text, SaveManager2.GetInstance().ProgressCode, this.round), new DialogueCallback(this.StartRound));
	}
	public override void OnPhaseChanged(EventBus.EventKind kind, object data)
	{
		base.OnPhaseChanged(kind, data);
		// With Code79, non-null data clears the saved label and advances; null data ends play,
		// resets the progress code and restarts.
		if (kind == EventBus.EventKind.Code79)
		{
			if (data != null)
			{
				SaveManager2.GetInstance().SetStoredText("");
				// Rounds run 1 to 5; after round 5 the level step is queued instead.
				if (this.round < 5)
				{
					this.round++;
					this.ShowRound();
				}
				else
				{
					this.AddMessage(StringDecoder.oja(""), StringDecoder.oja(""), new DialogueCallback(this.AdvanceLevel));
				}
				this.view.Refresh();
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
				return;
			}
			DoublingGamble.IsPlaying = false;
			SaveManager2.GetInstance().SetStoredText("");
			SaveManager2.GetInstance().SetProgressCode(StringDecoder.oja("DA=="));
			this.Restart();
			this.view.Refresh();
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
		}
	}
	private void OnStartChosen(int index, List<Button> buttons)
	{
		if (index == 0)
		{
			this.round = 1;
			this.teams.Clear();
			this.stageLabels.Clear();
			// A saved label becomes round 1, its first three '|'-separated names forming the team,
			// so it needs at least three parts; generated labels follow it.
			if (SaveManager2.GetInstance().GetStoredText() != null)
			{
				this.AddStageLabel(SaveManager2.GetInstance().GetStoredText());
				string[] array = SaveManager2.GetInstance().GetStoredText().Split(new char[]
				{
					'|'
				});
				this.AddTeam(new string[]
				{
					array[0],
					array[1],
					array[2]
				});
			}
			// Each of the five stages takes the next three shuffled labels, so fifteen entries of
			// the order are used: stage 1 uses positions 0 to 2, stage 5 positions 12 to 14.
			int[] array2 = GameUtils.CreateShuffledRange(0, NameGenerator2.GetInstance().Labels.Length - 1);
			int num = 0;
			for (int i = 0; i < 5; i++)
			{
				string text = NameGenerator2.GetInstance().Labels[array2[num]];
				string text2 = NameGenerator2.GetInstance().Labels[array2[num + 1]];
				string text3 = NameGenerator2.GetInstance().Labels[array2[num + 2]];
				this.AddStageLabel(text + StringDecoder.ojc("Ow==") + text2 + StringDecoder.ojc("Ow==") + text3);
				this.AddTeam(new string[]
				{
					text,
					text2,
					text3
				});
				num += 3;
			}
			DoublingGamble.isReady = false;
			this.ShowRound();
			return;
		}
		DoublingGamble.IsPlaying = false;
		((StageNavigator)this.parent).OfferNavigation();
	}
	private void OfferStake()
	{
		// The value from GetUserName serves here as the last-seen local date. A new date resets
		// the stake to a fixed value; otherwise the saved stake is reloaded and capped.
		string text = SaveManager2.GetInstance().GetUserName();
		if (this.host.PausedTicks > 0L)
		{
			string text2 = GameUtils.UnixToLocalDate(this.host.PausedTicks);
			if (text == null || text2 != text)
			{
				SaveManager2.GetInstance().SetUserName(text2);
				this.stake = "" + GameUtils.ParseIntOrDefault(StringDecoder.ojb("kDA="));
				SaveManager2.GetInstance().SetConsumableId(this.stake);
			}
			else
			{
				this.stake = SaveManager2.GetInstance().GetConsumableId();
				if (int.Parse(this.stake) > GameUtils.ParseIntOrDefault(StringDecoder.ojb("kjAwMDAwMA==")))
				{
					this.stake = StringDecoder.ojb("kjAwMDAwMA==");
				}
				SaveManager2.GetInstance().SetConsumableId(this.stake);
			}
			this.AddMessage(StringDecoder.ojb(""), string.Format(StringDecoder.ojb(""), this.stake), null);
			// winnings is fixed when the offer is made; for example, a stake of 100 with the last
			// version parsing to 3 gives 300.
			int winnings = int.Parse(this.stake) * GameUtils.ParseIntOrDefault(SaveManager2.GetInstance().GetLastVersion());
			this.AddChoice(new string[]
			{
				StringDecoder.ojb("R7uO56ysMeWxguW8gOWniwo=") + this.stake + StringDecoder.ojb(""),
				string.Format(StringDecoder.ojb(""), SaveManager2.GetInstance().GetLastVersion(), winnings),
				StringDecoder.ojb("RKa75byA")
			}).OptionSelected += delegate(int index, List<Button> buttons)
			{
				if (index == 0)
				{
					// Paying sets the progress code, queues the bet prompt and doubles the stored
					// stake, so 100 becomes 200 for the next offer; with too few coins a dialog is
					// shown instead. Option 1 works the same way with winnings and sets the code
					// to the last version value.
					if (SaveManager2.GetInstance().GetCoinCount() >= int.Parse(this.stake))
					{
						SaveManager2.GetInstance().AddCoins(-int.Parse(this.stake));
						SaveManager2.GetInstance().SetProgressCode(StringDecoder.oiv("WQ=="));
						this.ShowBetPrompt();
						this.stake = string.Concat(int.Parse(this.stake) * 2);
						SaveManager2.GetInstance().SetConsumableId(this.stake);
						DoublingGamble.IsPlaying = true;
						return;
					}
					this.host.DialogPanel.ShowDialog(StringDecoder.oiv(""), true);
					return;
				}
				else
				{
					if (index != 1)
					{
						if (index != 2)
						{
							return;
						}
						((StageNavigator)this.parent).OfferNavigation();
						return;
					}
					else
					{
						if (SaveManager2.GetInstance().GetCoinCount() >= winnings)
						{
							SaveManager2.GetInstance().AddCoins(-winnings);
							SaveManager2.GetInstance().SetProgressCode(SaveManager2.GetInstance().GetLastVersion());
							this.ShowBetPrompt();
							this.stake = string.Concat(int.Parse(this.stake) * 2);
							SaveManager2.GetInstance().SetConsumableId(this.stake);
							DoublingGamble.IsPlaying = true;
							return;
						}
						this.host.DialogPanel.ShowDialog(StringDecoder.oiv(""), true);
					}
					return;
				}
			};
			return;
		}
		this.AddMessage(StringDecoder.ojb(""), StringDecoder.ojb(""), null);
		this.AddChoice(new string[]
		{
			StringDecoder.ojb("SoeN6K+V"),
			StringDecoder.ojb("RKa75byA")
		}).OptionSelected += this.OnRetryChosen;
    }
    private DialogFlow parentFlow;
    /// <summary>
    /// Static, so it is shared by all instances and also reset by DialogFlow's first constructor.
    /// </summary>
    public static bool IsPlaying;
	private int round = 1;
	private string stake = StringDecoder.oiw("uQ==");
	/// <summary>
	/// teams and stageLabels are parallel; round r uses index r - 1.
	/// </summary>
	private List<Core.Utils.Team> teams = new List<Core.Utils.Team>();
	private List<string> stageLabels = new List<string>();
	private void AdvanceLevel()
	{
		// int.Parse requires a numeric progress code; for example, "2" becomes "3" before the next
		// bet prompt.
		SaveManager2.GetInstance().SetProgressCode(string.Concat(int.Parse(SaveManager2.GetInstance().ProgressCode) + 1));
		this.ShowBetPrompt();
    }
    private void StartRound()
	{
		AppConfig.CurrentProfile = BattleKind.DoublingTower;
		this.ShowTeam(this.teams[this.round - 1]);
    }
    private int[] shuffledOrder;
}
