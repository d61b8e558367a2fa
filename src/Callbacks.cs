using System.Collections.Generic;
using UnityEngine.UI;

// The game's callback types.

// A dialog's answer: true keeps the dialog open.
public delegate bool DialogAnswer();

// Called when a dialogue line or message closes.
public delegate void DialogueCallback();

// A choice among options: the option's index and the buttons shown.
public delegate void OptionSelectedHandler(int choice, List<Button> buttons);

// The indices picked in a pick-n dialog.
public delegate void PickHandler(List<int> selected);

// A count picked in the count picker.
public delegate void AmountPickedHandler(int amount);

// Called when a unit arrives where it was sent.
public delegate void ArrivalCallback();

// Applied to each living unit.
public delegate void UnitAction(BoardUnit unit);

// A text computed when it is shown.
public delegate string TextSource();

// A number computed when it is read.
public delegate int IntSource();

// Called on each step of a progress bar.
public delegate void ProgressStepCallback();

// Called when a native action (a sound, an ad) completes.
public delegate void ActionCallback();
