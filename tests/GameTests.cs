/*
 * Each test drives the game with the same command strings the console start reads. The constructor
 * builds a fresh scene, commands go through Program.Execute, and results come from the "points:"
 * line of Program.State or from fields of the GameManager, menus and audio source. Game time moves
 * only through "wait" and the single frame every other command runs, so the asserted positions and
 * texts depend on where those waits fall. Play and Moves chain commands in a fixed order: splash,
 * mode, board; then tap piece, tap point, wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the start's scene and drives it with the start's commands.
/// </summary>
public class GameTests {

	/// <summary>
	/// Tests compare whole strings, so this must match State's wording and order exactly: tiger on
	/// 0, goats on 7, 8 and 9.
	/// </summary>
	const string NewRound = "0 Baagh, 1 free, 2 free, 3 free, 4 free, 5 free, 6 free, 7 Bakri, 8 Bakri, 9 Bakri";

	readonly GameManager GM;

	/// <summary>
	/// xUnit builds a new instance for every test, so BuildScene's Host.Clear restarts each test at
	/// time 0 with new objects.
	/// </summary>
	public GameTests() {
		Program.BuildScene();
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) {
			// Execute returns text only for a malformed command, an unknown object or an unknown
			// method, so a typo fails here instead of doing nothing.
			Assert.Null(Program.Execute(command));
		}
	}

	/// <summary>
	/// Past the splash screen, into a round on the board.
	/// </summary>
	static void Play(string mode) {
		// "wait 1" runs 50 frames of 20 ms, which reaches the one-second splashTime that
		// BuildScene sets.
		Do("wait 1", "call GameManager GameManager.Mode " + mode, "call TwoPlayer Menu.Show", "call TwoPlayer Menu.ShowMap");
	}

	/// <summary>
	/// Each move, "from to", taps a piece and then its new point, and lets the turn pass.
	/// </summary>
	static void Moves(params string[] moves) {
		foreach (string move in moves) {
			// Half a second is longer than the 0.4 s after which TwoPlayerTurnsPassAfterEachMove
			// sees the turn text change.
			Do("click " + move.Split(' ')[0], "click " + move.Split(' ')[1], "wait 0.5");
		}
	}

	static string Points() {
		// Eight characters is the length of the "points: " prefix.
		return Program.State().Split('\n').First(l => l.StartsWith("points: ")).Substring(8);
	}

	static string Trigger(string menu) {
		return GameObject.Find(menu).GetComponent<Animator>().lastTrigger;
	}

	string GameOverText() {
		return GM.gameOverTxt.GetComponent<Text>().text;
	}

	[Fact]
	public void SplashScreenGivesWayToTheMainMenuAfterSplashTime() {
		// 0.9 s is 45 frames, short of the 1000 ms splash; the next 0.1 s adds the 5 frames that
		// reach it.
		Do("wait 0.9");
		Assert.Null(Trigger("MainMenu"));
		Do("wait 0.1");
		Assert.Equal("Hide", Trigger("SplashScreen"));
		Assert.Equal("Show", Trigger("MainMenu"));
		Assert.Equal(GameManager.CurrentScreen.mainMenu, GM.currentScreen);
	}

	[Fact]
	public void MenusSetTheScreenByNameAndShowTheBoard() {
		Do("wait 1", "call ModesMenu Menu.Show");
		Assert.Equal(GameManager.CurrentScreen.modeSelection, GM.currentScreen);
		Do("call HTPMenu Menu.Show");
		Assert.Equal(GameManager.CurrentScreen.howToPlay, GM.currentScreen);
		Do("call TwoPlayer Menu.Show", "call TwoPlayer Menu.ShowMap");
		Assert.Equal(GameManager.CurrentScreen.game, GM.currentScreen);
		Assert.True(GM.Map_GO.activeSelf);
		Do("call TwoPlayer Menu.HideMap", "call TwoPlayer Menu.Hide");
		Assert.False(GM.Map_GO.activeSelf);
		Assert.Equal("Hide", Trigger("TwoPlayer"));
	}

	[Fact]
	public void EscapeGoesBackToTheMainMenuButNotFromItOrFromAGame() {
		// The key release is read by GetKeyUp in the very frame that Execute runs after it.
		Do("wait 1", "call HTPMenu Menu.Show", "key Escape");
		Assert.Equal(GameManager.CurrentScreen.mainMenu, GM.currentScreen);
		Assert.Equal("Hide", Trigger("HTPMenu"));
		Do("call ModesMenu Menu.Show", "call MainMenu Menu.Hide", "key Escape");
		Assert.Equal("Hide", Trigger("ModesMenu"));
		Assert.Equal("Show", Trigger("MainMenu"));

		// Escape is released once on the main menu and once in a game, and neither changes the
		// screen or reshows MainMenu.
		Do("call MainMenu Menu.Hide", "key Escape", "call TwoPlayer Menu.Show", "key Escape");
		Assert.Equal("Hide", Trigger("MainMenu"));
		Assert.Equal(GameManager.CurrentScreen.game, GM.currentScreen);
	}

	[Fact]
	public void HowToPlayPanelsShowAndHide() {
		HTPMenu htp = GameObject.Find("HTPMenu").GetComponent<HTPMenu>();
		Do("call HTPMenu HTPMenu.ShowGameplayUI");
		Assert.True(htp.gameplayGO.activeSelf);
		Assert.False(htp.winloseGO.activeSelf);
		Do("call HTPMenu HTPMenu.HideGameplayUI", "call HTPMenu HTPMenu.ShowWinLoseUI");
		Assert.False(htp.gameplayGO.activeSelf);
		Assert.True(htp.winloseGO.activeSelf);
		Do("call HTPMenu HTPMenu.HideWinLoseUI");
		Assert.False(htp.winloseGO.activeSelf);
	}

	[Fact]
	public void NewRoundPutsTheTigerOnTopAndTheGoatsBelow() {
		Assert.Equal(NewRound, Points());
		// The taken points are exactly the four spawn points, in ascending order.
		Assert.Equal(new[] { 0, 7, 8, 9 }, Enumerable.Range(0, 10).Where(i => !GM.mapPositions[i].GetComponent<Map>().positionAvailable));
		Assert.Equal("Bakri", GM.turnTxt.text);
	}

	[Fact]
	public void OnlyAPieceOfTheSideToMoveIsSelected() {
		Play("MultiPlayer");
		Do("click 0");
		Assert.Null(GameManager.selectedObject);
		Do("click 7", "click 8");
		// The trailing newline ends the ring list, so 8 must be the only point with a ring on.
		Assert.Contains("selected: Bakri on 8   rings on: 8\n", Program.State());
		Assert.Equal(new[] { "selectionSound", "selectionSound" }, GM.GetComponent<AudioSource>().played.Select(s => s.clip.name));
	}

	[Fact]
	public void AGoatMovesOnlyToAnAdjacentPoint() {
		Play("MultiPlayer");
		// Point 4 is not linked to 8, whose lines are 7-8, 8-9 and 8>5, so nothing moves. Point 5
		// is reached through 8>5.
		Do("click 8", "click 4");
		Assert.Equal(NewRound, Points());
		Do("click 5", "wait 0.3");
		Assert.Equal("0 Baagh, 1 free, 2 free, 3 free, 4 free, 5 Bakri, 6 free, 7 Bakri, 8 free, 9 Bakri", Points());
		GameObject goat = GM.playersOnBoard.First(p => p.GetComponent<OnTouch>().currentPosition == 5);
		Assert.Equal(GM.mapPositions[5].transform.position, goat.transform.position);
		Assert.Equal("swooshSound", GM.GetComponent<AudioSource>().played.Last().clip.name);
	}

	[Fact]
	public void TwoPlayerTurnsPassAfterEachMove() {
		Play("MultiPlayer");
		// After 0.3 s the turn text still reads Bakri; by 0.4 s it reads Baagh.
		Do("click 7", "click 4", "wait 0.3");
		Assert.Equal("Bakri", GM.turnTxt.text);
		Do("wait 0.1");
		Assert.Equal("Baagh", GM.turnTxt.text);
		Assert.StartsWith("0 Baagh", Points());
		Do("click 0", "click 1");
		Assert.Equal("Bakri", GM.turnTxt.text);
		Assert.StartsWith("0 free, 1 Baagh", Points());
	}

	[Fact]
	public void TwoPlayerTigerJumpsGoatsAndWinsOnTheSecondCaptureThenReplays() {
		Play("MultiPlayer");
		// The tiger's 0 to 4 jumps the goat on 1 along 0-1-4. Its later 4 to 6 jumps the goat on 5
		// along 4-5-6, the second capture.
		Moves("7 4", "0 2", "4 1", "2 0", "8 5", "0 4");
		Assert.Equal("0 free, 1 free, 2 free, 3 free, 4 Baagh, 5 Bakri, 6 free, 7 free, 8 free, 9 Bakri", Points());
		Assert.Equal("Bakri", GM.turnTxt.text);
		Assert.Null(GameOverText());

		Moves("9 8", "4 6");
		Assert.Equal("Player 2 (Baagh)\nWins", GameOverText());
		Assert.Equal(GameManager.CurrentScreen.gameOver, GM.currentScreen);

		Do("call GameManager GameManager.ReplayGame");
		Assert.Equal(NewRound, Points());
		Assert.Equal("MultiPlayer", GM.gameMode);
		Assert.Equal(GameManager.CurrentScreen.game, GM.currentScreen);
		Assert.True(GM.Map_GO.activeSelf);
	}

	[Fact]
	public void TwoPlayerTigerJumpsOnlyOntoTheTappedLandingPoint() {
		Play("MultiPlayer");
		Moves("7 4", "0 2", "4 1", "2 0", "9 6", "0 2", "6 3", "2 0", "8 7");
		// From 0 the tiger could jump 1 to land on 4, or jump 3 to land on 6; taps on 5 and 9 are
		// not landing points.
		const string bothJumpsOpen = "0 Baagh, 1 Bakri, 2 free, 3 Bakri, 4 free, 5 free, 6 free, 7 Bakri, 8 free, 9 free";
		Assert.Equal(bothJumpsOpen, Points());
		Do("click 0", "click 5", "click 9");
		Assert.Equal(bothJumpsOpen, Points());
		Do("click 6");
		Assert.Equal("0 free, 1 Bakri, 2 free, 3 free, 4 free, 5 free, 6 Baagh, 7 Bakri, 8 free, 9 free", Points());
	}

	[Fact]
	public void SinglePlayerTigerJumpsWhenItCanElseSteps() {
		// Seeding fixes the random sequence, so the single-player tiger makes the same choices on
		// every run.
		Random.InitState(5);
		Play("SinglePlayer");
		// A tap on the goat's occupied neighbour, behind the piece, moves nothing.
		Do("click 7", "call 8 Map.OnMouseUp");
		Assert.Equal(NewRound, Points());
		Do("click 4", "wait 1.2");
		Assert.Equal("0 free, 1 free, 2 Baagh, 3 free, 4 Bakri, 5 free, 6 free, 7 free, 8 Bakri, 9 Bakri", Points());
		Assert.Equal("Bakri", GM.turnTxt.text);
		Do("click 4", "click 1", "wait 1.2", "click 8", "click 5", "wait 1.2");
		Assert.Equal("0 free, 1 free, 2 free, 3 free, 4 Baagh, 5 Bakri, 6 free, 7 free, 8 free, 9 Bakri", Points());
		Assert.Equal("Bakri", GM.turnTxt.text);
	}

	[Fact]
	public void TrappedTigerLosesThenGameOverAndEscapeToAFreshBoard() {
		Play("MultiPlayer");
		Moves("9 6", "0 1", "8 9", "1 4", "9 8", "4 5");
		// After 0.25 s the winner text is set while the screen is still the game; 0.3 s more shows
		// the game-over menu.
		Do("click 7", "click 4", "wait 0.25");
		Assert.Equal("Player 1 (Bakri)\nWins", GameOverText());
		Assert.Equal(GameManager.CurrentScreen.game, GM.currentScreen);

		Do("wait 0.3");
		// The stub's == counts destroyed pieces as null.
		Assert.All(GM.playersOnBoard, p => Assert.True(p == null));
		Assert.False(GM.Map_GO.activeSelf);
		Assert.Equal("Hide", Trigger("TwoPlayer"));
		Assert.Equal("Show", Trigger("GameOverMenu"));
		Assert.Equal(GameManager.CurrentScreen.gameOver, GM.currentScreen);

		Do("key Escape");
		Assert.Equal(GameManager.CurrentScreen.mainMenu, GM.currentScreen);
		Assert.Equal(NewRound, Points());
	}

	[Fact]
	public void HomeRemovesThePiecesAndSetsAFreshBoard() {
		Play("MultiPlayer");
		Moves("7 4");
		Do("call GameManager GameManager.GoToHome");
		Assert.Equal(NewRound, Points());
		// The search sees only live objects in the scene, so the prefab and destroyed goats are
		// left out.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bakri").Length);
		Assert.Equal("Bakri", GM.turnTxt.text);
	}

	[Fact]
	public void SoundsPlayAtTheEffectsVolume() {
		GM.GetComponent<UIManager>().SFXVolume = 0.5f;
		Play("MultiPlayer");
		Do("call GameManager UIManager.PlayButtonPressSound", "click 7", "click 4");
		// All three sounds play at the 0.5 effects volume, in the order the actions happened.
		Assert.Equal(new[] { ("buttonPress", 0.5f), ("selectionSound", 0.5f), ("swooshSound", 0.5f) },
			GM.GetComponent<AudioSource>().played.Select(s => (s.clip.name, s.volume)));
	}
}
