// The start: opens the build's first scene, then plays the game from typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Runs the game from standard input until it ends. The first word of each line picks a command,
// and the second word, if there is one, is looked up as an object name. Commands that run frames
// or scripts (key, wait, send) let Scenes open any scene the game asked for. Any exception from a
// command, such as a missing or unparsable word, is caught and reported so the loop goes on. The
// invariant culture makes numbers parse and print with a dot.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Open(Scenes.Names[0]);
string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Looked up before the switch so the send and move guards can test it; with no such object,
	// both fall to default and print the unknown line.
	var target = words.Length > 1 ? Scenes.Find(words[1]) : null;
	try
	{
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "wait":
				Scenes.Wait(float.Parse(words[1]));
				break;
			case "key":
				Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
				Scenes.Step();
				break;
			// Loaded rather than Step: the message runs at once without a frame passing, but a
			// scene load it asks for still takes effect.
			case "send" when target != null:
				target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
				Scenes.Loaded();
				break;
			case "move" when target != null:
				target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
				break;
			case "load" when Scenes.Names.Contains(words[1]):
				Scenes.Open(words[1]);
				break;
			case "show":
				Console.WriteLine("scene " + Scenes.Names[Application.loadedLevel] + ", timeScale " + Time.timeScale + ", saved " + string.Join(" ", PlayerPrefs.Ints));
				foreach (var o in Engine.Objects)
					Console.WriteLine(o.name + (o.activeSelf ? " active at " : " inactive at ") + o.transform.position + " facing " + o.transform.TransformDirection(Vector3.forward)
						+ (o.GetComponent<Text>() is Text text ? " text \"" + text.text + "\"" : "") + (o.GetComponent<Image>() is Image image ? " fill " + image.fillAmount : "")
						+ (o.GetComponent<Animator>() is Animator animator ? " trigger " + animator.trigger : ""));
				break;
			default:
				Console.WriteLine("unknown command or object: " + line);
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("failed: " + line + ": " + e.GetBaseException().Message);
	}
}

// x,y,z gives a Vector3; another object's name gives its Collider.
static object Argument(string word)
{
	// Two or four comma parts count as a name, giving null when no object or no Collider matches.
	var numbers = word.Split(',');
	if (numbers.Length == 3)
		return new Vector3(float.Parse(numbers[0]), float.Parse(numbers[1]), float.Parse(numbers[2]));
	return Scenes.Find(word)?.GetComponent<Collider>();
}
