/*
 * Drives the game headless from a script of text commands. Main reads its options, starts the
 * scenes on the data folder and device id, and runs one frame. It then passes each line from
 * standard input or the named file to Run, which acts on the game as a player would and advances
 * frames. Exceptions from the game's handlers are logged without stopping the script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: sets the data folder and the device id, loads the launch scene, runs frames and reads the
// commands of DESIGN.md ("The start"), one a line, from standard input or a file.
public static class Program
{
	public static int Main(string[] args)
	{
		string data = "data";
		string device = "device-0001";
		TextReader input = Console.In;
		// --data and --device each take the next argument; any other argument names the command
		// file, and a later one replaces an earlier one.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data")
			{
				data = args[++i];
			}
			else if (args[i] == "--device")
			{
				device = args[++i];
			}
			else
			{
				input = new StreamReader(args[i]);
			}
		}
		Scenes.Start(Path.GetFullPath(data), device);
		Engine.RunFrames(1);
		string line;
		// Stops at end of input, once the game quits, or when Run returns false for quit.
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			if (line.Trim() == "" || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			try
			{
				if (!Program.Run(line.Trim()))
				{
					break;
				}
			}
			catch (TargetInvocationException e)
			{
				// Call invokes by reflection, so an exception thrown inside the game's method
				// arrives wrapped; its inner exception is logged.
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				// A missing object, method or input field ends only this command with an error
				// line.
				Console.WriteLine("error: " + e.Message);
			}
			Console.Out.Flush();
		}
		return 0;
	}

	private static bool Run(string line)
	{
		string[] words = line.Split(' ');
		// rest is the line after the command word and one space: "click Canvas/Ok" gives
		// "Canvas/Ok", and a bare word gives "".
		string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
		switch (words[0])
		{
			case "show":
				Console.Write(Engine.Describe(rest == "" ? null : Program.Find(rest)));
				break;
			case "click":
				Program.Click(Program.Find(rest));
				Engine.RunFrames(1);
				break;
			case "call":
				// The arguments follow the path and method name: "call Hud SetActive true" cuts
				// 3+9+2=14 characters from "Hud SetActive true", leaving ["true"].
				Program.Call(Program.Find(words[1]), words[2], words.Length > 3 ? rest.Substring(words[1].Length + words[2].Length + 2).Split(' ') : new string[0]);
				Engine.RunFrames(1);
				break;
			case "type":
				// The text keeps its spaces: "type Name hello world" sets "hello world".
				Program.Type(Program.Find(words[1]), rest.Length > words[1].Length ? rest.Substring(words[1].Length + 1) : "");
				Engine.RunFrames(1);
				break;
			case "wait":
				Engine.RunSeconds(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "touch":
				Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
				Engine.RunFrames(2);
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(words[1]));
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("error: unknown command " + words[0]);
				break;
		}
		return true;
	}

	private static GameObject Find(string path)
	{
		GameObject go = Engine.FindPath(path);
		if (go == null)
		{
			throw new ArgumentException("no object at " + path);
		}
		return go;
	}

	// A pointer click: the button's onClick when it is interactable, else the object's pointer handlers.
	public static void Click(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		if (button != null && button.interactable && button.isActiveAndEnabled)
		{
			Program.Handle(button.onClick.Invoke);
			return;
		}
		PointerEventData data = new PointerEventData();
		foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
		{
			Program.Handle(() => handler.OnPointerDown(data));
		}
		foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
		{
			Program.Handle(() => handler.OnPointerUp(data));
		}
		foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
		{
			// The Button component is skipped here, so a button that failed the check above still
			// gets no click.
			if (!(handler is Button))
			{
				Program.Handle(() => handler.OnPointerClick(data));
			}
		}
	}

	// Calls a public method of a component there, or of the object itself (SetActive), as a button's listener set in
	// the scene would.
	public static void Call(GameObject go, string method, string[] args)
	{
		// The GameObject comes last, after the components, so its methods such as SetActive are
		// reached only when no component has a match. The first method with that name and argument
		// count wins.
		foreach (object component in new List<object>(go.GetComponents<MonoBehaviour>()) { go })
		{
			foreach (MethodInfo info in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				ParameterInfo[] parameters = info.GetParameters();
				if (info.Name != method || parameters.Length != args.Length)
				{
					continue;
				}
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					// Enums are parsed by member name and other types are converted with the
					// invariant culture, e.g. "2.5" to a float.
					values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, System.Globalization.CultureInfo.InvariantCulture);
				}
				info.Invoke(component, values);
				return;
			}
		}
		throw new ArgumentException("no public method " + method + " with " + args.Length + " arguments on " + go.name);
	}

	public static void Type(GameObject go, string text)
	{
		InputField field = go.GetComponent<InputField>();
		if (field == null)
		{
			throw new ArgumentException("no input field on " + go.name);
		}
		field.text = text;
		// Each event runs through Handle, so a failing onValueChanged still lets onEndEdit run.
		Program.Handle(() => field.onValueChanged.Invoke(text));
		Program.Handle(() => field.onEndEdit.Invoke(text));
	}

	// An event handler of the game that throws is reported with its stack, as Unity's event system does.
	private static void Handle(Action handler)
	{
		try
		{
			handler();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
