/*
 * Builds one SaveData for a unit card and caches it, so later LoadOrCreate calls only reshow its
 * dialog. For one specific name, it maps the card's unitKey to a counterpart card and shows a line
 * plus a two-option choice. Picking the second option runs ApplyResult once that dialog ends,
 * which queues a new inactive SaveData built from the counterpart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ResourceLoader
{
    private UnitCard card;

    private GameScreen screen;

    private SaveData cached;

    private SaveData result;

    private string stageName;

    private string imageName;

    private Combatant target;

    private StageController uiBinder;

    public ResourceLoader(UnitCard unitCard, GameScreen gameScreen)
    {
        card = unitCard;
        screen = gameScreen;
    }

    /// <summary>
    /// The cache is set before the counterpart lookup, so a second call returns the first result
    /// whatever name is passed.
    /// </summary>
    public SaveData LoadOrCreate(string name, int i = 1)
    {
        if (cached != null)
        {
            screen.Board.Dialogue.ShowDialog(cached, new string[0]);
            return cached;
        }
        result = new SaveData();
        if (name.Contains(StringDecoder.olt("2w==")))
        {
            // The first piece split on '-' becomes the Id and the second piece the LocationName.
            var left = name.Split('-');
            name = left[0];
            result.LocationName = left[1];
        }
        result.SetNpc(card);
        result.Id = name;
        result.SetImageName(card.imageName);
        imageName = screen.GetSession().GetTeam().imgName;
        cached = result;
        stageName = name;
        target = null;
        if (name == StringDecoder.olt("H4CB5L+h"))
        {
            uiBinder = screen.Board.Dialogue;
            string unitKey = card.unitKey;
            // Each recognised unitKey maps to a fixed counterpart card; for any other key, target
            // stays null.
            if (unitKey == StringDecoder.olt("EYeV5769"))
            {
                target = CardFactory.GetInstance().CreateCard(StringDecoder.olt("EJ2o6LaK"), 0, -1, false, 1f);
            }
            else if (unitKey == StringDecoder.olt("HqO05pa55oCd"))
            {
                target = CardFactory.GetInstance().CreateCard("背包", 0, -1, false, 1f);
            }
            else if (unitKey == StringDecoder.olt("EJ6X5aaC57Wu"))
            {
                target = CardFactory.GetInstance().CreateCard(StringDecoder.olt("ELKJ6aao5YS/"), 0, -1, false, 1f);
            }
            else if (unitKey == "4")
            {
                target = CardFactory.GetInstance().CreateCard(StringDecoder.olt("HqO05pa55oCd"), 0, -1, false, 1f);
            }
            else if (unitKey == StringDecoder.olt("ELKJ6aao5YS/"))
            {
                target = CardFactory.GetInstance().CreateCard(StringDecoder.olt("EJ6X5aaC57Wu"), 0, -1, false, 1f);
            }
            else if (unitKey == StringDecoder.olt("EJ2o6LaK"))
            {
                target = CardFactory.GetInstance().CreateCard(StringDecoder.olt("EYeV5769"), 0, -1, false, 1f);
            }

            uiBinder.AddDialogEvent(card.imageName, string.Format("{0}*{1}", target.name, target.menPai), null);
            // Option index 0 shows a plain line; index 1 shows another line whose callback is
            // ApplyResult.
            uiBinder.AddChoiceEvent(new string[] { StringDecoder.olt("E5Cm"), StringDecoder.olt("EJiv") }).OptionSelected += OnClick;
        }
        

        return cached;
    }
    private void OnClick(int i, List<Button> bt)
    {
        switch (i)
        {
            case 0:
                uiBinder.AddDialogEvent(imageName, "true", null);
                break;
            case 1:
                uiBinder.AddDialogEvent(imageName, "false", new DialogueCallback(ApplyResult));
                break;
        }
    }

    /// <summary>
    /// Replaces result with a fresh inactive task flagged "function" and titled menPai*name, the
    /// reverse of the order in the dialog text; cached is not changed.
    /// </summary>
    private void ApplyResult()
    {
        screen.Board.BeginWaitStep();
        result = new SaveData();
        result.Id = stageName;
        result.Active = false;
        result.SetFlags(new string[] { "function" });
        result.LocationName = target.menPai;
        result.ImageKey = target.name;
        result.Title = string.Format("{0}*{1}", target.menPai, target.name);
        TaskManager.Instance().AddTask(result);
    }
}
