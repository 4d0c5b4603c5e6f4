/*
 * Switches between the splash, single-player game and multiplayer views by toggling their
 * GameObjects. Each switch also sets up the home button, message box and music through components
 * found on the gamecontroller object.
 */
using UnityEngine;

public class viewcontroller : MonoBehaviour {
	public GameObject splash;
	public GameObject game;
	public GameObject stars;
	public GameObject map;
	public GameObject multiplayer;
	public GameObject gamecontroller;
	public GameObject multiplayerController;

	public CrossPromotion crossPromotion;

	void hideSplash(){
	}

	public void showGameView(){
		game.SetActive(true);
		splash.SetActive(false);
		gamecontroller.GetComponent<gamecontroller>().homeButton.SetActive(true);

		gamecontroller.GetComponent<gamecontroller>().musiccontroller.GetComponent<musicController>().StartNewMusic(false);

	}
	public void showMultiplayerView(){

		game.SetActive(false);
		splash.SetActive(false);
		multiplayer.SetActive(true);
		
		multiplayerController.SetActive(true);

		// Same call as in showGameView, with true instead of false.
		gamecontroller.GetComponent<gamecontroller>().musiccontroller.GetComponent<musicController>().StartNewMusic(true);

	}

	public void showSplash(){
		gamecontroller.GetComponent<gamecontroller>().homeButton.SetActive(false);
		gamecontroller.GetComponent<gamecontroller>().message_box.SetActive(false);
		gamecontroller.GetComponent<gamecontroller>().StopWindowCoroutines();

		game.SetActive(false);
		splash.SetActive(true);
		multiplayer.SetActive(false);


		gamecontroller.GetComponent<gamecontroller>().musiccontroller.GetComponent<musicController>().playSplash();

		// The coroutine is started by its name as a string, so a coroutine method called
		// showCrossPromotion must exist on crossPromotion's component.
		crossPromotion.StartCoroutine("showCrossPromotion");
	}
}
