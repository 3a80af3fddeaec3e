/*
 * Plays the Show and Hide animator triggers for one UI screen and records the current screen in
 * GameManager, chosen by this GameObject's name. A name not listed leaves currentScreen unchanged.
 * ShowMap and HideMap toggle the board object.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject Map_GO;
	
	Animator animator;
	GameManager GM;

	void Awake() {
		GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		animator = GetComponent<Animator>();
	}

	public void Show() {
		animator.SetTrigger("Show");

		if (gameObject.name == "SplashScreen" || gameObject.name == "MainMenu") {
			GM.currentScreen = GameManager.CurrentScreen.mainMenu;
		}
		else if (gameObject.name == "HTPMenu") {
			GM.currentScreen = GameManager.CurrentScreen.howToPlay;
		}
		else if (gameObject.name == "ModesMenu") {
			GM.currentScreen = GameManager.CurrentScreen.modeSelection;
		}
		else if (gameObject.name == "GameOverMenu") {
			GM.currentScreen = GameManager.CurrentScreen.gameOver;
		}
		else if (gameObject.name == "SinglePlayer" || gameObject.name == "TwoPlayer") {
			GM.currentScreen = GameManager.CurrentScreen.game;
		}
	}

	public void Hide() {
		animator.SetTrigger("Hide");
	}

	public void ShowMap() {
		Map_GO.SetActive(true);
	}
	
	public void HideMap() {
		Map_GO.SetActive(false);
	}
}
