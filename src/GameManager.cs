/*
 * Holds the shared state of a board game between one Baagh piece and three Bakri pieces: whose
 * turn it is, which board points are occupied, the selected piece and the current screen. Reset
 * spawns the pieces and marks their points occupied. Map and OnTouch then read and write
 * positionAvailable through mapPositions as pieces move. After a Bakri move, CheckForBaaghLose
 * finds Baagh's point and BaaghAdjacencyCheck ends the game if every neighbour is filled. After a
 * kill, CheckForGameOver counts down the Bakri. Both end paths run GameOverUI_Co, which removes
 * the pieces and swaps the game UI for the game-over menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Compared against "MultiPlayer" by Map and OnTouch. Any other value, including null before
	/// Mode is called, takes the single-player paths, where Baagh moves on its own.
	/// </summary>
	public string gameMode {get;set;}
	
	/// <summary>
	/// Static, so OnTouch reaches it without a reference. It goes up by one on each kill and is
	/// zeroed by Reset.
	/// </summary>
	public static int bakriKillCount;
	/// <summary>
	/// The piece that the next board click will move. Map ignores clicks while this is null, and
	/// every finished move or jump sets it back to null.
	/// </summary>
	public static GameObject selectedObject;
	/// <summary>
	/// Board index of the selected piece, set on selection and on a jump. Map reads it to look up
	/// adjacency. Reset leaves it unchanged.
	/// </summary>
	public static int currentObjectPos;

	// Lists
	public GameObject[] mapPositions;
	public GameObject[] selectableObjects; // Bakri and Baagh  

	// UI
	public Text turnTxt;
	public GameObject gameOverTxt; 

	// Enums
	public enum CurrentScreen {
		mainMenu,
		howToPlay,
		modeSelection,
		game,
		gameOver
	}
	/// <summary>
	/// Set by Menu.Show from the shown menu's name, and read by Update to decide what Escape does.
	/// </summary>
	public CurrentScreen currentScreen;

	public enum Turn {
		Bakri, 
		Baagh
	}
	public Turn turn {get;set;}

	// Misc Variables
	public int remainingBakri;
	/// <summary>
	/// Duration in seconds passed to every LeanTween move of a piece.
	/// </summary>
	public float moveAnimTime;
	/// <summary>
	/// Written by BaaghAdjacencyCheck. While it is true, WaitAndCheckBaaghLose does not pass the
	/// turn to Baagh.
	/// </summary>
	public bool baaghTrapped {get;set;}
	/// <summary>
	/// True while a goat's move waits for the trap check, so no other goat is selected meanwhile.
	/// </summary>
	public bool bakriMoved {get;set;}

	/// <summary>
	/// Holds the pieces spawned by Reset. DestroyBakri removes captured Bakri from it, and
	/// GameOverUI_Co and GoToHome destroy whatever is left.
	/// </summary>
	public List<GameObject> playersOnBoard;

	// Spawn Variables
	public GameObject Map_GO;
	public GameObject Bakri_GO;
	public GameObject Baagh_GO;

	// Menu Reference
	public Menu TwoPlayerUI;
	public Menu GameOverUI;


	/// <summary>
	/// Spawns the first set of pieces when the scene loads.
	/// </summary>
	void Start() {
		Reset();
	}

	/// <summary>
	/// Escape steps back from sub-menus to the main menu. No branch covers the game screen, so
	/// during play Escape does nothing.
	/// </summary>
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {

			// prevents player from quitting game through android
			if (currentScreen == CurrentScreen.mainMenu) {
				return;
			}
			else if (currentScreen == CurrentScreen.howToPlay) {
				GameObject.Find("MainMenu").GetComponent<Menu>().Show();
				GameObject.Find("HTPMenu").GetComponent<Menu>().Hide();
			}
			else if (currentScreen == CurrentScreen.modeSelection) {
				GameObject.Find("MainMenu").GetComponent<Menu>().Show();
				GameObject.Find("ModesMenu").GetComponent<Menu>().Hide();
			}
			else if (currentScreen == CurrentScreen.gameOver) {
				// GameOverUI_Co has already destroyed the pieces by this point, so Reset only has
				// to spawn a new set.
				Reset();
				GameObject.Find("MainMenu").GetComponent<Menu>().Show();
				GameObject.Find("GameOverMenu").GetComponent<Menu>().Hide();
			}
		}	
	}

	/// <summary>
	/// Spawns a fresh Baagh and three Bakri without removing the old ones, so callers clear the
	/// previous pieces first. The spawn positions and the currentPosition values (0, then 7, 8 and
	/// 9) must match the mapPositions entries marked occupied at the end.
	/// </summary>
	public void Reset() {
		currentScreen = CurrentScreen.mainMenu;
		// Also writes the turn label, so turnTxt must be assigned before Start runs.
		ChangeTurn(Turn.Bakri);
		selectedObject = null;
		bakriKillCount = 0;
		remainingBakri = 3;
		baaghTrapped = false;
		bakriMoved = false;

		// spawn on trangles
		GameObject bgh = Instantiate(Baagh_GO, new Vector3(0f, 4.5f, 0f), transform.rotation) as GameObject;
		bgh.transform.parent = Map_GO.transform;
		bgh.GetComponent<OnTouch>().currentPosition = 0;

		// spawn on vertices
		GameObject bkr_1 = Instantiate(Bakri_GO, new Vector3(-5f, -3f, 0f), transform.rotation) as GameObject;
		bkr_1.transform.parent = Map_GO.transform;
		bkr_1.GetComponent<OnTouch>().currentPosition = 7;

		GameObject bkr_2 = Instantiate(Bakri_GO, new Vector3(0f, -3f, 0f), transform.rotation) as GameObject;
		bkr_2.transform.parent = Map_GO.transform;
		bkr_2.GetComponent<OnTouch>().currentPosition = 8;
		
		GameObject bkr_3 = Instantiate(Bakri_GO, new Vector3(5f, -3f, 0f), transform.rotation) as GameObject;
		bkr_3.transform.parent = Map_GO.transform;
		bkr_3.GetComponent<OnTouch>().currentPosition = 9;

		// Drops the references to the previous set only; it does not destroy those objects.
		playersOnBoard.Clear();

		playersOnBoard.Add(bgh);
		playersOnBoard.Add(bkr_1);
		playersOnBoard.Add(bkr_2);
		playersOnBoard.Add(bkr_3);

		// Every point is freed first and the four spawn points are then marked occupied, so no
		// occupancy from the last game carries over.
		for (int i = 0; i < mapPositions.Length; i++) {
			mapPositions[i].GetComponent<Map>().positionAvailable = true;  
		}		

		mapPositions[0].GetComponent<Map>().positionAvailable = false;  // baagh spawn position on triangle
		mapPositions[7].GetComponent<Map>().positionAvailable = false; 
		mapPositions[8].GetComponent<Map>().positionAvailable = false; 
		mapPositions[9].GetComponent<Map>().positionAvailable = false; 
	}

	public void Mode(string mode) {
		gameMode = mode;
	}

	public void AssignCurrentObject(GameObject obj) {
		selectedObject = obj;
	}

	// works for both bakri and baagh
	public void SetPositionAvailability(int index, bool available) {
		mapPositions[index].GetComponent<Map>().positionAvailable = available;
	}

	public void ChangeTurn(Turn trn) {
		turn = trn;

		if (turn == Turn.Bakri) { turnTxt.text = "Bakri"; }
		else { turnTxt.text = "Baagh"; }
	}

	/// <summary>
	/// Called once per kill. remainingBakri starts at 3: the first kill leaves 2, and the second
	/// leaves 1, which ends the game with Baagh as winner.
	/// </summary>
	public void CheckForGameOver() {
		remainingBakri--;

		// remainingBakri <= 1, to let player see win/lose message
		if (remainingBakri <= 1) {
			StartCoroutine(GameOverUI_Co("Baagh"));
		}
	}

	/// <summary>
	/// A winner string other than "Bakri" or "Baagh" keeps the old text. The 0.3 s wait lets the
	/// last move show before the tracked pieces are destroyed and the map and game UI are hidden.
	/// </summary>
	IEnumerator GameOverUI_Co(string winner) {

		if (winner == "Bakri") {
			gameOverTxt.GetComponent<Text>().text = "Player 1 (Bakri)\nWins";
		}
		else if (winner == "Baagh") {
			gameOverTxt.GetComponent<Text>().text = "Player 2 (Baagh)\nWins";
		}
		
		yield return new WaitForSeconds(0.3f);

		foreach (GameObject go in playersOnBoard) {
			Destroy(go);
		}

		TwoPlayerUI.HideMap();
		TwoPlayerUI.Hide();
		GameOverUI.Show();
	}

	#region CheckForBaaghLose
	
	/// <summary>
	/// FindGameObjectWithTag returns a single match, so this relies on one Baagh in the scene.
	/// </summary>
	public void CheckForBaaghLose() {
		// baagh current standing position
		int baaghPos = GameObject.FindGameObjectWithTag("Baagh").GetComponent<OnTouch>().currentPosition;
		BaaghAdjacencyCheck(baaghPos);
	}

	/// <summary>
	/// Neighbours checked: 0 to 1, 2, 3; 1 to 0, 2, 4; 2 to 0, 1, 3; 3 to 0, 2, 6; 4 to 1, 5; 5 to
	/// 4, 6; 6 to 3, 5. For example, Baagh on 4 with Bakri on 1 and 5 is trapped. Jump landings are
	/// not considered. A position outside 0 to 6 matches no case and leaves baaghTrapped as it was.
	/// </summary>
	public void BaaghAdjacencyCheck(int pos) {
		switch (pos) {
			case 0: { 
				if (!mapPositions[1].GetComponent<Map>().positionAvailable && 
					!mapPositions[2].GetComponent<Map>().positionAvailable &&
					!mapPositions[3].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}
					break;
			}
			
			case 1: { 
				if (!mapPositions[0].GetComponent<Map>().positionAvailable && 
					!mapPositions[2].GetComponent<Map>().positionAvailable &&
					!mapPositions[4].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}

			case 2: { 
				if (!mapPositions[0].GetComponent<Map>().positionAvailable && 
					!mapPositions[1].GetComponent<Map>().positionAvailable &&
					!mapPositions[3].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}
			
			case 3: { 
				if (!mapPositions[0].GetComponent<Map>().positionAvailable && 
					!mapPositions[2].GetComponent<Map>().positionAvailable &&
					!mapPositions[6].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}
			
			case 4: { 
				if (!mapPositions[1].GetComponent<Map>().positionAvailable && 
					!mapPositions[5].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}	
			
			case 5: { 
				if (!mapPositions[4].GetComponent<Map>().positionAvailable && 
					!mapPositions[6].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}

			case 6: { 
				if (!mapPositions[3].GetComponent<Map>().positionAvailable && 
					!mapPositions[5].GetComponent<Map>().positionAvailable) {
					baaghTrapped = true;
					StartCoroutine(GameOverUI_Co("Bakri"));
				}
				else {
					baaghTrapped = false;
				}	
					break;
			}		
		}
	}
	
	#endregion

	#region GameOver
	/// <summary>
	/// There is no destroy loop here because this is reached from the game-over menu, after
	/// GameOverUI_Co has already removed the pieces.
	/// </summary>
	public void ReplayGame() {
		Reset();
		GameOverUI.Hide();
		
		TwoPlayerUI.Show();
		TwoPlayerUI.ShowMap();
	}

	/// <summary>
	/// Destroys the pieces before Reset, because Reset spawns new ones without removing the old.
	/// </summary>
	public void GoToHome() {
		foreach (GameObject go in playersOnBoard) {
			Destroy(go);
		}
		Reset();
	}
	#endregion
}
