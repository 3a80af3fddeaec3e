/*
 * Controls one piece on the board: selection by click, stepping, jumping over Bakri, and in
 * single-player, Baagh's own moves. A click selects a piece of the side to move and stores it in
 * GameManager, and Map then calls Move or CheckForKillMove. After a Bakri move,
 * WaitAndCheckBaaghLose checks whether Baagh is trapped and passes the turn, starting the AI in
 * single-player. The AI tries a jump in CheckForAIKillMove first and otherwise makes a random step
 * in BaaghAI. Occupancy lives in the Map components: each move frees the old point and claims the
 * new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnTouch : MonoBehaviour {

	/// <summary>
	/// Selection highlight, hidden in Start and shown by ShowRing.
	/// </summary>
	public GameObject ring;
	/// <summary>
	/// True only for the piece chosen last, because selecting a piece clears this flag on all
	/// pieces.
	/// </summary>
	public bool selected;
	/// <summary>
	/// Index into GameManager.mapPositions. Reset sets it at spawn, and every step or jump updates
	/// it.
	/// </summary>
	public int currentPosition;

	private GameManager GM;
	private UIManager UM;

	/// <summary>
	/// Both managers are looked up on the same object tagged GameManager.
	/// </summary>
	void Awake() {
		GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		UM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<UIManager>();
	}

	void Start() {
		selected = false;	
		ring.SetActive(false);	
	}

	void OnMouseUp() {
		// Blocks selection during the pause after a Bakri move.
		if (GM.bakriMoved) {
			return;
		}

		// MultiPlayer
		if (GM.gameMode == "MultiPlayer") {
			// Only a piece of the side to move can be selected. Clicking a piece that is already
			// selected does nothing.
			if ((GM.turn == GameManager.Turn.Bakri && tag == "Bakri") || 
				(GM.turn == GameManager.Turn.Baagh && tag == "Baagh")) {
	
				if (!selected) {
					GameManager.selectedObject = gameObject;
					
					//deselect selected objects
					foreach (GameObject go in GM.playersOnBoard) {
						go.GetComponent<OnTouch>().selected = false;
						go.GetComponent<OnTouch>().HideRing();
					}

					// and select current object
					selected = true;
					// Map reads this index to test whether the clicked point is adjacent.
					GameManager.currentObjectPos = currentPosition;
					GM.AssignCurrentObject(gameObject);
					ShowRing();
				}
			}
		}

		// Single Player
		else {
			// In single-player only Bakri can be selected; Baagh is moved by AIMoveCheck.
			if (GM.turn == GameManager.Turn.Bakri && tag == "Bakri") {
				
				// assign currently selected object
				if (!selected) {
					GameManager.selectedObject = gameObject;
					
					//deselect selected objects
					foreach (GameObject go in GM.playersOnBoard) {
						go.GetComponent<OnTouch>().selected = false;
						go.GetComponent<OnTouch>().HideRing();
					}

					// and select current object
					selected = true;
					GameManager.currentObjectPos = currentPosition;
					GM.AssignCurrentObject(gameObject);
					ShowRing();
				}
			}
			else if (GM.turn == GameManager.Turn.Baagh && tag == "Baagh") {
				return;
			}
		}

	}

	#region Bakri
	/// <summary>
	/// Map marks the target point occupied before calling this, and this method frees the old
	/// point. The tween runs over time while the state changes at once, so currentPosition already
	/// holds the target while the piece is still sliding.
	/// </summary>
	public void Move(Vector3 pos, int mapPos) {
		UM.PlaySwooshSound();

		LeanTween.move(gameObject, pos, GM.moveAnimTime);
		GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
		currentPosition = mapPos;
		selected = false;			
		GameManager.selectedObject = null;
		HideRing();

		// In multiplayer, a Baagh step hands the turn straight back, while a Bakri step waits for
		// the trap check. In single-player, Map calls Move only on Bakri's turn, so every step
		// goes through the check.
		if (GM.gameMode == "MultiPlayer") {
			if (tag == "Bakri") {
				StartCoroutine(WaitAndCheckBaaghLose());
			}
			else {
				GM.ChangeTurn(GameManager.Turn.Bakri);
			}
		}
		else {
			StartCoroutine(WaitAndCheckBaaghLose());
		}

	}

	/// <summary>
	/// The turn stays with Bakri for these 0.35 s, but no piece can be selected. If the tiger is
	/// trapped, the turn never passes and GameOverUI_Co takes over.
	/// </summary>
	IEnumerator WaitAndCheckBaaghLose() {
		GM.bakriMoved = true;
		// The trap check runs once this delay has passed. The following 0.1 s gives a trap the
		// chance to start the end screen before selection is unblocked.
		yield return new WaitForSeconds(.25f);
		GM.CheckForBaaghLose();

		yield return new WaitForSeconds(.1f);
		GM.bakriMoved = false;
		if (GM.gameMode == "MultiPlayer") {
			if (!GM.baaghTrapped) {
				GM.ChangeTurn(GameManager.Turn.Baagh);
			}
		}
		else {
			if (!GM.baaghTrapped) {
				GM.ChangeTurn(GameManager.Turn.Baagh);
				// The AI coroutine runs on this Bakri's object. With AIMoveCheck's 0.5 s delay,
				// Baagh moves about 0.85 s (0.25 + 0.1 + 0.5) after the Bakri step.
				StartCoroutine(AIMoveCheck());
			}
		}
	}

	/// <summary>
	/// Also plays the selection sound, so each selection is heard.
	/// </summary>
	public void ShowRing() {
		UM.PlaySelectionSound();
		ring.SetActive(true);
	}

	public void HideRing() {
		ring.SetActive(false);
	}

	#region CheckForKillMove
	/// <summary>
	/// Jumps: from 0 over 1 to 4 or over 3 to 6; 1 over 2 to 3; 3 over 2 to 1; 4 over 5 to 6; 6
	/// over 5 to 4; 7 over 8 to 9; 9 over 8 to 7. Points 2, 5 and 8 have no jump.
	/// </summary>
	public void CheckForKillMove(Vector3 pos, int mapPos) {
		// Each branch handles one jump. A click matching none of them changes nothing, and Baagh
		// stays selected.
		int ogPos = currentPosition;
		
		if (ogPos == 0) {
			// if pos[1] bakri is there, and destination pos[4] is empty then can kill
			if (mapPos == 4 && !GM.mapPositions[1].GetComponent<Map>().positionAvailable && GM.mapPositions[4].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true; // set pos[0] as available
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				// The kill is counted before the jumped Bakri is removed. The end screen from
				// CheckForGameOver waits 0.3 s, so the removal and tween below still happen first.
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				// Removes every Bakri on the jumped point; DestroyBakri also frees that point.
				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 1) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				// The landing point is claimed last. A jump hands the turn to Bakri directly, with
				// no trap check.
				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}

			// if pos[3] bakri is there, and destination pos[6] is empty then can kill
			else if (mapPos == 6 && !GM.mapPositions[3].GetComponent<Map>().positionAvailable && GM.mapPositions[6].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true; // set pos[0] as available
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 3) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 1) {
			// Same steps as the jumps from 0, here over point 2 to point 3.
			if (mapPos == 3 && !GM.mapPositions[2].GetComponent<Map>().positionAvailable && GM.mapPositions[3].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 2) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 3) {
			if (mapPos == 1 && !GM.mapPositions[2].GetComponent<Map>().positionAvailable && GM.mapPositions[1].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 2) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 4) {
			// Same steps, over point 5 to point 6.
			if (mapPos == 6 && !GM.mapPositions[5].GetComponent<Map>().positionAvailable && GM.mapPositions[6].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 5) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 6) {
			if (mapPos == 4 && !GM.mapPositions[5].GetComponent<Map>().positionAvailable && GM.mapPositions[4].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 5) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 7) {
			// Same steps along the bottom row, over point 8 to point 9.
			if (mapPos == 9 && !GM.mapPositions[8].GetComponent<Map>().positionAvailable && GM.mapPositions[9].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 8) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

		else if (ogPos == 9) {
			if (mapPos == 7 && !GM.mapPositions[8].GetComponent<Map>().positionAvailable && GM.mapPositions[7].GetComponent<Map>().positionAvailable) {
				HideRing();

				GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
				currentPosition = mapPos;
				GameManager.currentObjectPos = currentPosition;
				GameManager.selectedObject = null;
				GameManager.bakriKillCount++;
				GM.CheckForGameOver();

				LeanTween.move(gameObject, pos, GM.moveAnimTime).setDelay(0f);

				var bkr = GameObject.FindGameObjectsWithTag("Bakri");
				foreach (var bakri in bkr) {
					if (bakri.GetComponent<OnTouch>().currentPosition == 8) {
						bakri.GetComponent<OnTouch>().DestroyBakri();
					}			
				}

				GM.mapPositions[mapPos].GetComponent<Map>().positionAvailable = false;
				GM.ChangeTurn(GameManager.Turn.Bakri);
				selected = false;
			}
		}

	}

	/// <summary>
	/// Frees the point and stops tracking the piece before destroying it, so later loops over
	/// playersOnBoard no longer see it.
	/// </summary>
	public void DestroyBakri() {

		GM.mapPositions[currentPosition].GetComponent<Map>().positionAvailable = true;
		GM.playersOnBoard.Remove(gameObject);
		Destroy(gameObject);
	}

	#endregion
	#endregion
	

	#region Baagh
	/// <summary>
	/// Selects Baagh so that the tweens in AIMove and AIKillMove have an object to move. The swoosh
	/// plays before the move is chosen.
	/// </summary>
	IEnumerator AIMoveCheck() {
		yield return new WaitForSeconds(.5f);

		UM.PlaySwooshSound();
		GameManager.selectedObject = GameObject.FindGameObjectWithTag("Baagh");
		CheckForAIKillMove();
	}

	/// <summary>
	/// Moves Baagh to rnd if that point is free, freeing the old point and claiming the new one. If
	/// rnd is occupied, BaaghAI is called again for a new random draw.
	/// </summary>
	void AIMove(int rnd) {
		// baagh plays here		
		if (GM.mapPositions[rnd].GetComponent<Map>().positionAvailable) {

			var baaghPos = GameObject.FindGameObjectWithTag("Baagh").GetComponent<OnTouch>().currentPosition;
			GM.mapPositions[baaghPos].GetComponent<Map>().positionAvailable = true;

			LeanTween.move(GameManager.selectedObject, GM.mapPositions[rnd].transform.position, GM.moveAnimTime).setDelay(0f);
			GameObject.FindGameObjectWithTag("Baagh").GetComponent<OnTouch>().currentPosition = rnd;

			GM.mapPositions[rnd].GetComponent<Map>().positionAvailable = false;
			GameManager.selectedObject = null;
		}
		else {
			BaaghAI();
		}

	}

	/// <summary>
	/// Picks uniformly among the neighbours of Baagh's point, the same lists BaaghAdjacencyCheck
	/// uses. Random.Range with int arguments excludes the upper bound, so Range(0, 3) yields 0, 1
	/// or 2. From a point that matches no branch, no move is made.
	/// </summary>
	void BaaghAI() {
		var Baagh = GameObject.FindGameObjectWithTag("Baagh");
		int BaaghCurrentPos = Baagh.GetComponent<OnTouch>().currentPosition;
		int rnd;

		// position[0]
		if (BaaghCurrentPos == 0) {
			rnd = Random.Range(0, 3);

			// 0 -> 1  =  1
			// 0 -> 2  =  2
			// 0 -> 3  =  3

			if (rnd == 0) { rnd = 1; }
			else if (rnd == 1) { rnd = 2; }
			else if (rnd == 2) { rnd = 3; }

			AIMove(rnd);
		}
		
		// position[1]
		else if (BaaghCurrentPos == 1) {
			rnd = Random.Range(0, 3);

			// 1 -> 0  =  0
			// 1 -> 2  =  2
			// 1 -> 4  =  4

			if (rnd == 0) { rnd = 0; }
			else if (rnd == 1) { rnd = 2; }
			else if (rnd == 2) { rnd = 4; }

			AIMove(rnd);
		}

		// position[2]
		else if (BaaghCurrentPos == 2) {
			rnd = Random.Range(0, 3);

			// 2 -> 0  =  0
			// 2 -> 1  =  1
			// 2 -> 3  =  3

			if (rnd == 0) { rnd = 0; }
			else if (rnd == 1) { rnd = 1; }
			else if (rnd == 2) { rnd = 3; }

			AIMove(rnd);
		}

		// position[3]
		else if (BaaghCurrentPos == 3) {
			rnd = Random.Range(0, 3);

			// 3 -> 0  =  0
			// 3 -> 2  =  2
			// 3 -> 6  =  6

			if (rnd == 0) { rnd = 0; }
			else if (rnd == 1) { rnd = 2; }
			else if (rnd == 2) { rnd = 6; }

			AIMove(rnd);
	}

		// position[4]
		else if (BaaghCurrentPos == 4) {
			
			// 4 -> 1  =  1
			// 4 -> 5  =  5

			rnd = Random.Range(0, 2);

			if (rnd == 0) { rnd = 1; }
			else if (rnd == 1) { rnd = 5; }

			AIMove(rnd);
		}

		// position[5]
		else if (BaaghCurrentPos == 5) {
			
			// 5 -> 4  =  4
			// 5 -> 6  =  6

			rnd = Random.Range(0, 2);

			if (rnd == 0) { rnd = 4; }
			else if (rnd == 1) { rnd = 6; }

			AIMove(rnd);
		}

		// position[6]
		else if (BaaghCurrentPos == 6) {
			
			// 6 -> 3  =  3
			// 6 -> 5  =  5

			rnd = Random.Range(0, 2);

			if (rnd == 0) { rnd = 3; }
			else if (rnd == 1) { rnd = 5; }

			AIMove(rnd);
		}

		// Runs once AIMove returns, including in every nested BaaghAI call made by a retry, and
		// hands the turn back to Bakri.
		GM.ChangeTurn(GameManager.Turn.Bakri);
	}

	#region CheckForAIKillMove
	/// <summary>
	/// firstPos is the jumped point and secondPos the landing point. The steps follow a player
	/// jump: free the start, tween, update the position, remove the jumped Bakri, claim the landing
	/// point, count the kill and return the turn.
	/// </summary>
	void AIKillMove(int firstPos, int secondPos) {
		var Baagh = GameObject.FindGameObjectWithTag("Baagh");
		OnTouch bghScript = Baagh.GetComponent<OnTouch>();

		// Assign current position as available
		GM.mapPositions[bghScript.currentPosition].GetComponent<Map>().positionAvailable = true;

		// Cosider, pos[0]  --->  pos[4]
		LeanTween.move(GameManager.selectedObject, GM.mapPositions[secondPos].transform.position, GM.moveAnimTime).setDelay(0f);
		
		bghScript.currentPosition = secondPos;

		var bkr = GameObject.FindGameObjectsWithTag("Bakri");
		foreach (var bakri in bkr) {
			if (bakri.GetComponent<OnTouch>().currentPosition == firstPos) {
				bakri.GetComponent<OnTouch>().DestroyBakri();
			}			
		}

		// set new pos[4] as not available
		GM.mapPositions[secondPos].GetComponent<Map>().positionAvailable = false;

		// reset selected game object
		GameManager.selectedObject = null;

		// update Bakri Kill Count
		GameManager.bakriKillCount++;
		GM.CheckForGameOver();

		GM.ChangeTurn(GameManager.Turn.Bakri);
	}

	/// <summary>
	/// Tries the jumps in a fixed order and takes the first one with a Bakri on the middle point
	/// and a free landing point. For example, Baagh on 0 with Bakri on 1 and point 4 free jumps to
	/// 4 even when 3 to 6 is also open. This list adds 4 over 1 to 0 and 6 over 3 to 0, which
	/// CheckForKillMove does not offer. Points 2 and 5 go straight to a random step.
	/// </summary>
	public void CheckForAIKillMove() {
		var Baagh = GameObject.FindGameObjectWithTag("Baagh");
		int BaaghCurrentPos = Baagh.GetComponent<OnTouch>().currentPosition;

		if (BaaghCurrentPos == 0) {
			// pos[1] is not available and pos[4] is available
			if (!GM.mapPositions[1].GetComponent<Map>().positionAvailable && GM.mapPositions[4].GetComponent<Map>().positionAvailable) {
				AIKillMove(1, 4);
			}
			else if (!GM.mapPositions[3].GetComponent<Map>().positionAvailable && GM.mapPositions[6].GetComponent<Map>().positionAvailable) {
				AIKillMove(3, 6);
			}
			else {
				BaaghAI();
			}	
		}

		else if (BaaghCurrentPos == 1) {
			if (!GM.mapPositions[2].GetComponent<Map>().positionAvailable && GM.mapPositions[3].GetComponent<Map>().positionAvailable) {
				// tri = 2	dest = 3
				AIKillMove(2, 3);
			}
			else {
				BaaghAI();
			}
		}

		else if (BaaghCurrentPos == 2) {
			BaaghAI();
		}

		else if (BaaghCurrentPos == 3) {
			if (!GM.mapPositions[2].GetComponent<Map>().positionAvailable && GM.mapPositions[1].GetComponent<Map>().positionAvailable) {
				// tri = 2 dest = 1
				AIKillMove(2, 1);
			}
			else {
				BaaghAI();
			}
		}

		else if (BaaghCurrentPos == 4) {
			if (!GM.mapPositions[1].GetComponent<Map>().positionAvailable && GM.mapPositions[0].GetComponent<Map>().positionAvailable) {
				// center = 1 dest = 0
				AIKillMove(1, 0);
			}
			else if (!GM.mapPositions[5].GetComponent<Map>().positionAvailable && GM.mapPositions[6].GetComponent<Map>().positionAvailable) {
				// center = 5 dest = 6
				AIKillMove(5, 6);
			}
			else {
				BaaghAI();
			}
		}

		else if (BaaghCurrentPos == 5) {
			BaaghAI();
		}

		else if (BaaghCurrentPos == 6) {
			if (!GM.mapPositions[3].GetComponent<Map>().positionAvailable && GM.mapPositions[0].GetComponent<Map>().positionAvailable) {
				// tri = 3 dest = 0
				AIKillMove(3, 0);
			}
			else if (!GM.mapPositions[5].GetComponent<Map>().positionAvailable && GM.mapPositions[4].GetComponent<Map>().positionAvailable) {
				// center = 5 dest = 4
				AIKillMove(5, 4);
			}
			else {
				BaaghAI();
			}
		}
	}
	#endregion

	#endregion
}
