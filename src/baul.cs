/*
 * Makes a trunk that unlocks according to the game controller's current level and, when touched,
 * may set a starting level and then changes view. Trunk 1 or lower always unlocks, while trunks 2
 * and 3 need level 7 and 13. A touch plays feedback, disables trunks and runs the curtain sequence
 * before a delayed view switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class baul : MonoBehaviour {

	public GameObject gamecontroller;
	public GameObject viewcontroller;

	public AudioSource tapSound;
	public int trunk_number = 1;
	public int level;
	public bool unlocked;
	public GameObject particlesCanon;

	// Use this for initialization
	void Start () {

		CheckIfShouldOpen ();
		
	}

	void OnEnable() {
		CheckIfShouldOpen ();
	}

	/// <summary>
	/// Runs on both Start and OnEnable, so the trunk re-checks its lock each time it is shown;
	/// nothing here locks it again once unlocked.
	/// </summary>
	public void CheckIfShouldOpen() {

		//Trunk 1
		if (trunk_number <=  1) {
			GetComponent<BoxCollider>().enabled = true;
			unlocked = true;
		}

		//Trunk 2
		if (trunk_number == 2 && gamecontroller.GetComponent<gamecontroller>().currentLevel >= 7) {
			// Skips the open animation if layer 0 is already in the trunk-opened state.
			if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("trunk-opened")) {
				GetComponent<Animator>().Play("trunk-open");
			}
			GetComponent<BoxCollider>().enabled = true;
			unlocked = true;
		}

		//Trunk 3
		if (trunk_number == 3 && gamecontroller.GetComponent<gamecontroller>().currentLevel >= 13) {
			if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("trunk-opened")) {
				GetComponent<Animator>().Play("trunk-open");
			}
			GetComponent<BoxCollider>().enabled = true;
			unlocked = true;
		}

	}

	void OnTouchDown(){

		GetComponent<Animator>().Play("trunk-click");
		tapSound.Play();

		gamecontroller.GetComponent<gamecontroller> ().DisableTrunks ();

		StartCoroutine (gamecontroller.GetComponent<gamecontroller> ().changeWindowsTemplateSequence (global::gamecontroller.curtainActions.BAUL_CLICKED, 1.0f));

		// Each trunk sets its first level (0, 7 or 13) only after its range is finished. For
		// example, trunk 2 with lastLevelCompleted 12 calls SetLevel(7), but with 11 no level is
		// set. Trunk 3 needs exactly 16.
		if (trunk_number == 1) {
			if (gamecontroller.GetComponent<gamecontroller>().lastLevelCompleted >= 6) {
				gamecontroller.GetComponent<gamecontroller>().SetLevel(0);
			}
			Analytics.CustomEvent("baul1Clicked");
		}
		else if (trunk_number == 2) {
			if(gamecontroller.GetComponent<gamecontroller>().lastLevelCompleted >= 12) {
				gamecontroller.GetComponent<gamecontroller>().SetLevel(7);
			}
			Analytics.CustomEvent("baul2Clicked");
		}
		else if (trunk_number == 3) {
			if(gamecontroller.GetComponent<gamecontroller>().lastLevelCompleted == 16) {
				gamecontroller.GetComponent<gamecontroller>().SetLevel(13);
			}
			Analytics.CustomEvent("baul3Clicked");
		}
		
		// Trunk 0 matches none of the numbered branches above, so it opens multiplayer instead of
		// a game.
		if(trunk_number == 0) {
			StartCoroutine("delayShowMultiplayerView");
			Analytics.CustomEvent("multiplayerClicked");
		}
		else {
			StartCoroutine("delayShowGameView");
		}
		
	}

	/// <summary>
	/// Sets the music controller's splashFadeOut flag, waits two seconds, then shows the game view;
	/// delayShowMultiplayerView does the same for multiplayer.
	/// </summary>
	IEnumerator delayShowGameView() {

		//SplashFadeOut in musiccontroller
		gamecontroller.GetComponent<gamecontroller>().musiccontroller.GetComponent<musicController>().splashFadeOut = true;

		yield return new WaitForSeconds(2.0f);

		viewcontroller.GetComponent<viewcontroller>().showGameView ();
	}

	IEnumerator delayShowMultiplayerView() {
		//SplashFadeOut in musiccontroller
		gamecontroller.GetComponent<gamecontroller>().musiccontroller.GetComponent<musicController>().splashFadeOut = true;

		yield return new WaitForSeconds(2.0f);

		viewcontroller.GetComponent<viewcontroller>().showMultiplayerView ();
	}

	public void shootCanonParticles() {
		particlesCanon.GetComponent<ParticleSystem> ().Play ();
	}
}
