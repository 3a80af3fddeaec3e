/*
 * Represents one board point: its index, whether a piece stands on it, and which points it links
 * to. When a piece is selected and the turn allows, a click here checks the selected piece's point
 * for adjacency to this one. If they are adjacent the piece moves here; otherwise a Baagh may try
 * a jump.
 */
using UnityEngine;

public class Map : MonoBehaviour {

	public int mapPosition;
	public bool positionAvailable;
	public bool[] adjacentPositions; // if true, then nearby positions are available

	private Vector3 thisPos;
	private GameManager GM;

	void Awake() {
		GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	void Start() {
		thisPos = gameObject.transform.position;
	}

	public void OnMouseUp() {
		// ignore click if no piece is selected
		if (GameManager.selectedObject == null) {
			return;
		}
		
		// In single-player, clicks act only on Bakri's turn, since Baagh is moved by OnTouch's AI.
		if	(GM.gameMode == "MultiPlayer") {
			if (positionAvailable) {
				CheckForAdjacency();
			}
		}
		else {
			if (GM.turn == GameManager.Turn.Bakri && positionAvailable) {
				CheckForAdjacency();
			} 
		}	
	}

	public void CheckForAdjacency() {
		// cannot move if not adjacent
		bool isAdjacent = GM.mapPositions[GameManager.currentObjectPos].GetComponent<Map>().adjacentPositions[mapPosition];
		if (isAdjacent) {
			GM.mapPositions[mapPosition].GetComponent<Map>().positionAvailable = false;
			
			GameManager.selectedObject.GetComponent<OnTouch>().Move(thisPos, mapPosition);

			//update new position availability
			positionAvailable = false;
		}
		else {
			// A non-adjacent click matters only for Baagh, which may jump. A Bakri clicking a far
			// point gets nothing.
			if (GM.turn != GameManager.Turn.Bakri) {
				GameManager.selectedObject.GetComponent<OnTouch>().CheckForKillMove(thisPos, mapPosition);
			}
		}
	}
}
