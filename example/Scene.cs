/*
 * Builds a Unity-style prompt in code and drives it with typed text lines. The prompt is a root
 * holding a Manager, with a canvas under it that holds a donate panel and a rate panel, chained as
 * first and next. Type turns a line into an input, a dropdown choice or a button click. It then
 * advances the stub engine in frames of step seconds and prints the active part of the canvas
 * tree. Button words are matched through a table, and only buttons active at that moment qualify.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ConvertUser;

/// <summary>
/// The scene that the prompt's prefab holds, built in code, and the lines that a player or the game
/// types into it. Unity's part: each line is followed by one frame, then the screen is printed.
/// </summary>
public class Scene {
	/// <summary>
	/// Seconds per frame. For example, "wait 1" runs Round(1 / 0.125) = 8 frames.
	/// </summary>
	public const float step = 0.125f;
	/// <summary>
	/// Labels indexed by the dropdown value. Print reads amounts[dropdown.value], so the value must
	/// stay in 0..5, the only range "amount" accepts.
	/// </summary>
	public static readonly string[] amounts = { "$0", "$1", "$2", "$3", "$5", "$10" };

	public GameObject root;
	public Manager manager;
	public Donate donate;
	public Rate rate;
	(string line, GameObject button, Action click)[] buttons;

	public Scene (string androidID = "com.example.game") {
		root = new GameObject ("Prompt");
		manager = root.AddComponent<Manager> ();
		manager.canvas = new GameObject ("Canvas", root);
		// While the canvas is inactive, nothing under it wakes, runs or prints, because Print
		// starts from the canvas.
		manager.canvas.SetActive (false);

		GameObject panel = new GameObject ("DonatePanel", manager.canvas);
		panel.SetActive (false);
		manager.first = panel.AddComponent<Panel> ();
		donate = panel.AddComponent<Donate> ();
		panel.AddComponent<LogAnalytics> ().screenName = "Donate";
		donate.amountDropdown = new GameObject ("Amount", panel).AddComponent<Dropdown> ();
		donate.donateButton = new GameObject ("DonateButton", panel);
		donate.doneButton = new GameObject ("DoneButton", panel);
		donate.loading = new GameObject ("Loading", panel);
		donate.acknowledgmentText = Fading ("Acknowledgment", panel);

		panel = new GameObject ("RatePanel", manager.canvas);
		panel.SetActive (false);
		manager.first.next = panel.AddComponent<Panel> ();
		rate = panel.AddComponent<Rate> ();
		rate.androidID = androidID;
		panel.AddComponent<LogAnalytics> ().screenName = "Rate";
		rate.subtitleText = Fading ("Subtitle", panel);
		rate.buttonText = new GameObject ("RateButton", panel).AddComponent<Text> ();
		GameObject rateDone = new GameObject ("DoneButton", panel);

		buttons = new (string, GameObject, Action)[] {
			("donate", donate.donateButton, donate.OnDonateButtonClick),
			("done", donate.doneButton, manager.OnDoneClick),
			("rate", rate.buttonText.gameObject, rate.OnAppStoreClick),
			("done", rateDone, manager.OnDoneClick)
		};
		// This one frame lets the components on the active root get Awake and OnEnable before the
		// first typed line.
		Engine.Frame (step);
	}

	/// <summary>
	/// Adds a named child with an AnimateFade that has a 0.5 s delay and a Text, points the fade at
	/// that Text, and returns the Text.
	/// </summary>
	static Text Fading (string name, GameObject parent) {
		GameObject gameObject = new GameObject (name, parent);
		AnimateFade fade = gameObject.AddComponent<AnimateFade> ();
		fade.delay = 0.5f;
		return fade.text = gameObject.AddComponent<Text> ();
	}

	/// <summary>
	/// Does what the line says, runs one frame (or S seconds of them for "wait S") and returns the screen.
	/// </summary>
	public string Type (string line) {
		// The limit of two keeps the rest of the line as one argument. An empty line gives [""],
		// which reaches default.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		int frames = 1;
		// A non-null refusal returns early, so no frame runs and no screen is printed.
		string refused = null;
		switch (words[0]) {
		case "event":
			Manager.instance.LogEvent ();
			break;
		case "key":
			Input.key = arg;
			break;
		// A non-numeric count fails the guard and falls to default, since no unguarded "touch"
		// case exists.
		case "touch" when int.TryParse (arg, out int touches):
			Input.touchCount = touches;
			break;
		case "amount" when int.TryParse (arg, out int option) && option >= 0 && option < amounts.Length:
			donate.amountDropdown.value = option;
			break;
		// Reached when the option is non-numeric or outside 0..5. It lists choices such as "amount
		// 4 for $5".
		case "amount":
			refused = "options: " + string.Join (", ", amounts.Select ((amount, i) => "amount " + i + " for " + amount));
			break;
		// "wait 0" or "wait 0.05" rounds to 0 frames, so only the screen is printed. A negative
		// value also runs no frame.
		case "wait" when float.TryParse (arg, out float seconds):
			frames = (int) Math.Round (seconds / step);
			break;
		case "scene":
			// Builds a second prompt, and its constructor runs its own frame, but the fields still
			// drive this scene.
			new Scene ();
			break;
		case "donate":
		case "done":
		case "rate":
			// When nothing matches, FirstOrDefault returns the default tuple, whose click is null.
			var button = buttons.FirstOrDefault (b => b.line == words[0] && b.button.activeInHierarchy);
			if (button.click == null) {
				refused = "no " + words[0] + " button on screen";
			} else {
				button.click ();
			}
			break;
		default:
			refused = "lines: event, key c, touch N, amount N, donate, done, rate, wait S, scene";
			break;
		}
		if (refused != null) {
			return refused + "\n";
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame (step);
		}
		StringWriter screen = new StringWriter ();
		Print (manager.canvas, "", screen);
		screen.WriteLine ("showing: " + manager.IsShowing ());
		return screen.ToString ();
	}

	void Print (GameObject gameObject, string indent, StringWriter screen) {
		// An inactive object is skipped together with its whole subtree.
		if (!gameObject.activeInHierarchy) {
			return;
		}
		Text text = gameObject.GetComponent<Text> ();
		Dropdown dropdown = gameObject.GetComponent<Dropdown> ();
		// Each level indents two more spaces. Lines look like: Acknowledgment "text" alpha 0.00,
		// or Amount $3.
		screen.WriteLine (indent + gameObject.name
			+ (text != null ? " \"" + text.text + "\" alpha " + text.color.a.ToString ("0.00") : "")
			+ (dropdown != null ? " " + amounts[dropdown.value] : ""));
		foreach (GameObject child in gameObject.children) {
			Print (child, indent + "  ", screen);
		}
	}
}
