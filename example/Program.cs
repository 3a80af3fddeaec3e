// The start: does the host's part, Unity's. It builds the scene that the scripts expect, then reads
// commands from standard input, one a line, turns them into taps, key presses and button calls,
// and prints the state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Where the board points stand; 0, 7, 8 and 9 are where GameManager.Reset spawns.
	/// </summary>
	static readonly Vector3[] points = {
		new Vector3(0f, 4.5f, 0f),
		new Vector3(-1.5f, 2f, 0f), new Vector3(0f, 2f, 0f), new Vector3(1.5f, 2f, 0f),
		new Vector3(-3f, -0.5f, 0f), new Vector3(0f, -0.5f, 0f), new Vector3(3f, -0.5f, 0f),
		new Vector3(-5f, -3f, 0f), new Vector3(0f, -3f, 0f), new Vector3(5f, -3f, 0f)
	};

	/// <summary>
	/// The board's lines: "a-b" runs both ways, "a>b" only from a (the goats' way up).
	/// </summary>
	const string lines = "0-1 0-2 0-3 1-2 2-3 1-4 3-6 4-5 5-6 7-8 8-9 7>4 8>5 9>6";

	static readonly string[] menuNames = { "SplashScreen", "MainMenu", "HTPMenu", "ModesMenu", "TwoPlayer", "GameOverMenu" };

	static GameManager GM;
	static Dictionary<string, Menu> menus;

	public static void Main() {
		BuildScene();
		Console.WriteLine(State());
		for (string line; (line = Console.ReadLine()) != null; ) {
			if (line.Trim().Length > 0) {
				Console.WriteLine("\n> " + line.Trim());
				Console.WriteLine(Execute(line) ?? State());
				GM.GetComponent<AudioSource>().played.Clear();
			}
		}
	}

	/// <summary>
	/// Builds a fresh scene and loads it: the scripts wake, and the first frame runs.
	/// </summary>
	public static void BuildScene() {
		Host.Clear();

		var manager = new GameObject("GameManager") { tag = "GameManager" };
		manager.AddComponent<AudioSource>();
		GM = manager.AddComponent<GameManager>();
		UIManager UM = manager.AddComponent<UIManager>();

		// the board, hidden until Menu.ShowMap
		var board = new GameObject("Map");
		board.SetActive(false);
		GM.mapPositions = new GameObject[points.Length];
		for (int i = 0; i < points.Length; i++) {
			GM.mapPositions[i] = new GameObject(i.ToString());
			GM.mapPositions[i].transform.parent = board.transform;
			GM.mapPositions[i].transform.position = points[i];
			Map map = GM.mapPositions[i].AddComponent<Map>();
			map.mapPosition = i;
			map.adjacentPositions = new bool[points.Length];
		}
		foreach (string line in lines.Split(' ')) {
			int a = line[0] - '0', b = line[2] - '0';
			GM.mapPositions[a].GetComponent<Map>().adjacentPositions[b] = true;
			if (line[1] == '-') {
				GM.mapPositions[b].GetComponent<Map>().adjacentPositions[a] = true;
			}
		}

		menus = new Dictionary<string, Menu>();
		foreach (string name in menuNames) {
			var menu = new GameObject(name);
			menu.AddComponent<Animator>();
			menus[name] = menu.AddComponent<Menu>();
		}
		menus["TwoPlayer"].Map_GO = board;
		HTPMenu htp = menus["HTPMenu"].gameObject.AddComponent<HTPMenu>();
		htp.gameplayGO = Child(htp.gameObject, "Gameplay");
		htp.winloseGO = Child(htp.gameObject, "WinLose");

		GM.Map_GO = board;
		GM.Bakri_GO = Piece("Bakri");
		GM.Baagh_GO = Piece("Baagh");
		GM.turnTxt = new GameObject("TurnText").AddComponent<Text>();
		GM.gameOverTxt = new GameObject("GameOverText");
		GM.gameOverTxt.AddComponent<Text>();
		GM.TwoPlayerUI = menus["TwoPlayer"];
		GM.GameOverUI = menus["GameOverMenu"];
		GM.moveAnimTime = 0.3f;
		GM.playersOnBoard = new List<GameObject>();

		UM.splashTime = 1f;
		UM.splashScreen = menus["SplashScreen"];
		UM.mainMenu = menus["MainMenu"];
		UM.modesMenu = menus["ModesMenu"];
		UM.bgSound = new AudioClip("bgSound");
		UM.buttonPress = new AudioClip("buttonPress");
		UM.swooshSound = new AudioClip("swooshSound");
		UM.selectionSound = new AudioClip("selectionSound");
		UM.SFXVolume = 1f;

		Host.Load();
	}

	static GameObject Child(GameObject parent, string name) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(false);
		return child;
	}

	static GameObject Piece(string tag) {
		var piece = new GameObject(tag) { tag = tag };
		piece.AddComponent<OnTouch>().ring = Child(piece, "ring");
		Host.Prefab(piece);
		return piece;
	}

	/// <summary>
	/// Runs one command and then a frame ("wait" runs its own). Returns a line saying what is
	/// wrong with the command, or null.
	/// </summary>
	public static string Execute(string command) {
		string[] words = command.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case "click" when words.Length == 2 && int.TryParse(words[1], out int point) && point >= 0 && point < points.Length:
				Host.Click(Hit(point));
				break;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
				Host.ReleaseKey(key);
				break;
			case "call" when words.Length >= 3:
				string error = Call(words);
				if (error != null) {
					return error;
				}
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Host.Run(seconds);
				return null;
			default:
				return "unknown command: " + command.Trim();
		}
		Host.Frame();
		return null;
	}

	/// <summary>
	/// A tap on a point hits the piece standing there, else the point.
	/// </summary>
	static GameObject Hit(int point) {
		Vector3 at = GM.mapPositions[point].transform.position;
		return GM.playersOnBoard.FirstOrDefault(p => p != null && Vector3.Distance(p.transform.position, at) < 0.5f) ?? GM.mapPositions[point];
	}

	/// <summary>
	/// What a button's On Click does: a public method of a component on the named object, with an
	/// optional text.
	/// </summary>
	static string Call(string[] words) {
		GameObject target = GameObject.Find(words[1]);
		if (target == null) {
			return "no object named " + words[1];
		}
		string[] names = words[2].Split('.');
		Component component = names.Length == 2 ? target.GetComponent(names[0]) : null;
		MethodInfo method = component?.GetType().GetMethod(names[1]);
		object[] arguments = words.Skip(3).Cast<object>().ToArray();
		if (method == null || method.GetParameters().Length != arguments.Length) {
			return "no method " + words[2] + " on " + words[1] + (arguments.Length > 0 ? " taking a text" : "");
		}
		method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		return null;
	}

	/// <summary>
	/// The screen, the turn, the board, the menus and the sounds played since the last command.
	/// </summary>
	public static string State() {
		IEnumerable<OnTouch> pieces = GM.playersOnBoard.Where(p => p != null).Select(p => p.GetComponent<OnTouch>());
		string[] board = new string[points.Length];
		for (int i = 0; i < points.Length; i++) {
			OnTouch piece = pieces.FirstOrDefault(p => p.currentPosition == i);
			board[i] = i + " " + (piece != null ? piece.tag : GM.mapPositions[i].GetComponent<Map>().positionAvailable ? "free" : "taken");
		}
		GameObject selected = GameManager.selectedObject;
		HTPMenu htp = menus["HTPMenu"].GetComponent<HTPMenu>();

		var state = new StringBuilder();
		state.AppendLine("screen: " + GM.currentScreen + "   turn: " + GM.turnTxt.text + "   mode: " + (GM.gameMode ?? "-"));
		state.AppendLine("points: " + string.Join(", ", board));
		state.AppendLine("selected: " + (selected == null ? "none" : selected.tag + " on " + selected.GetComponent<OnTouch>().currentPosition)
			+ "   rings on: " + string.Join(" ", pieces.Where(p => p.ring.activeSelf).Select(p => p.currentPosition.ToString()).DefaultIfEmpty("none")));
		state.AppendLine("board: " + Shown(GM.Map_GO) + "   gameplay panel: " + Shown(htp.gameplayGO) + "   win/lose panel: " + Shown(htp.winloseGO));
		state.AppendLine("menus: " + string.Join(", ", menuNames.Select(m => m + " " + (menus[m].GetComponent<Animator>().lastTrigger ?? "-"))));
		state.AppendLine("game over text: " + (GM.gameOverTxt.GetComponent<Text>().text ?? "-").Replace("\n", " / "));
		state.Append("sounds: " + string.Join(", ", GM.GetComponent<AudioSource>().played.Select(s => s.clip.name + " at " + s.volume)));
		return state.ToString();
	}

	static string Shown(GameObject gameObject) {
		return gameObject.activeSelf ? "shown" : "hidden";
	}
}
