/*
 * Shows and hides the gameplayGO and winloseGO panels by setting their active state, with one
 * method for each panel and direction.
 */
using UnityEngine;

public class HTPMenu : MonoBehaviour {

	public GameObject gameplayGO;
	public GameObject winloseGO;

	public void ShowWinLoseUI() {
		winloseGO.SetActive(true);
	}

	public void HideWinLoseUI() {
		winloseGO.SetActive(false);
	}

	public void ShowGameplayUI() {
		gameplayGO.SetActive(true);
	}

	public void HideGameplayUI() {
		gameplayGO.SetActive(false);
	}
}
