/*
 * Runs one window of the game. The window spawns a friend and up to three things, plays their
 * animations and reports taps to the gamecontroller. Callers reset it with init and assign the
 * prefabs and flags. cicleWithRebuild then spawns and shows the contents. hide plays the exit
 * animations, and one second later destroys the spawned objects and calls endRound. Every spawned
 * object is put on the sorting layer "w" plus maskNumber, so maskNumber 2 gives "w2".
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class window : MonoBehaviour {
	public GameObject gamecontroller;
	public GameObject friend;
	public GameObject feedback;

	public GameObject thingHigh;
	public GameObject thingMedium;
	public GameObject thingLow;

	public GameObject friendParent;
	public GameObject thingParent;

	public AudioSource soundTap;
	public AudioSource soundWinner;


	public bool isActive;
	public bool winner;
	public bool extra;
	public bool pushed;

	public float pause;

	public int maskNumber;

	public bool isFlash;
	public bool isMonkey;
	public float timeMultiplier;


	GameObject windowfriend;
	GameObject windowthingHigh;
	GameObject windowthingMedium;
	GameObject windowthingLow;
	internal GameObject originalFriend;
	
	internal GameObject background;

	int variant;
	void Start () {
		background = GameObject.FindGameObjectWithTag ("Background");
	}

	/// <summary>
	/// Shows the contents spawned by an earlier build without spawning new ones, then keeps the
	/// coroutine alive for pause seconds, so a caller that yields on it waits that long.
	/// </summary>
	public IEnumerator cicle(){
		show();
		yield return new WaitForSeconds(pause);
	}
		
	public IEnumerator cicleWithRebuild(){
		build();
		show();
		yield return new WaitForSeconds(pause);
	}

	/// <summary>
	/// Each tap plays the tap sound and sets pushed. The branches are not exclusive. A plain winner
	/// scores through winnerTouched. A non-winner calls wrongTouched. A flash window passes its
	/// timeMultiplier to the gamecontroller before speedUp and starts the flash sequence. So a
	/// flash window that is not a winner both counts as wrong and speeds the game up, while a flash
	/// or monkey winner never calls winnerTouched.
	/// </summary>
	void OnTouchDown(){
		pushed = true;
		soundTap.Play ();
		if (winner&&!isFlash&&!isMonkey) {
				this.gamecontroller.GetComponent<gamecontroller> ().winnerTouched ();
				soundWinner.Play ();

			feedback.GetComponent<Animator> ().Play ("window-OK");
	
		}
		
		if (!winner) {
						this.gamecontroller.GetComponent<gamecontroller> ().wrongTouched ();
			
			feedback.GetComponent<Animator> ().Play ("window-Tap");
				}
				
		if(isFlash){
						this.gamecontroller.GetComponent<gamecontroller> ().timeMultiplier=timeMultiplier;
			this.gamecontroller.GetComponent<gamecontroller> ().speedUp();
			feedback.GetComponent<Animator> ().Play ("window-KO");
			StartCoroutine("specialFlashSequence");
		}

		if(isMonkey){
			feedback.GetComponent<Animator> ().Play ("window-KO");
			this.gamecontroller.GetComponent<gamecontroller> ().MonkeyTouched();

			this.gamecontroller.GetComponent<gamecontroller> ().score.GetComponent<score> ().monkey.SetActive (true);
			
			this.gamecontroller.GetComponent<gamecontroller> ().score.GetComponent<score> ().monkey.GetComponentInChildren<Animator>().Play ("character_Special_monkey");
		}

	}

	/// <summary>
	/// Clearing the thing prefabs means that a later build spawns only the friend unless new things
	/// are assigned. It also turns the collider back on and returns the game to normal speed.
	/// </summary>
	public void init(){
		isActive = false;
		winner = false;
		pushed = false;
		extra = false;

		thingHigh = null;
		thingMedium = null;
		thingLow = null;

		isFlash = false;
		isMonkey = false;

		GetComponent<BoxCollider>().enabled =true;
		this.gamecontroller.GetComponent<gamecontroller>().speedNormal();
	}

	public void build(){

		windowfriend = Instantiate (friend,friendParent.transform);
		windowfriend.GetComponent<SortingGroup> ().sortingLayerName ="w"+maskNumber;

		// Each field first holds the prefab and is replaced by its spawned copy only when the
		// prefab is set. A null field therefore means "no thing" in every later method.
		windowthingHigh = thingHigh;
		windowthingMedium = thingMedium;
		windowthingLow = thingLow;

		if (windowthingHigh != null) {
			windowthingHigh =Instantiate (thingHigh,thingParent.transform);
			// Things look up SortingGroup in their children, while the friend needs it on its root
			// object.
			windowthingHigh.GetComponentInChildren<SortingGroup> ().sortingLayerName = "w" + maskNumber;
		}

		if (windowthingMedium != null){
			windowthingMedium  =Instantiate (thingMedium,thingParent.transform);
			windowthingMedium.GetComponentInChildren<SortingGroup> ().sortingLayerName = "w" + maskNumber;
		}

		if (windowthingLow != null){
			windowthingLow =Instantiate (thingLow,thingParent.transform);
			windowthingLow.GetComponentInChildren<SortingGroup> ().sortingLayerName = "w" + maskNumber;
		}
		
	}


	/// <summary>
	/// A winner always animates its things. Any other window animates them only when extra is set.
	/// </summary>
	void show(){
		isActive=true;
		if (winner) {

				// This must run before the thing animations, because it picks the variant that
				// they reuse, so all objects play the same move.
				windowsFriendRandomAnim();
			if (windowthingHigh != null){
				windowsThingRandomAnim(windowthingHigh);
			}
			
			if (windowthingMedium != null){
				windowsThingRandomAnim(windowthingMedium);
			}
			
			if (windowthingLow != null){
				windowsThingRandomAnim(windowthingLow);
			}

		} else {

				windowsFriendRandomAnim();
			
			if (extra){
				if (windowthingHigh != null){
					windowsThingRandomAnim(windowthingHigh);
				}
				
				if (windowthingMedium != null){
					windowsThingRandomAnim(windowthingMedium);
				}
				
				if (windowthingLow != null){
					windowsThingRandomAnim(windowthingLow);
				}
			}

			

		}
	}

	/// <summary>
	/// Things are hidden for winners, monkey windows and extra non-winners. The flash and monkey
	/// cases also set friend back to originalFriend. The flash case stops the background flash
	/// unless the background is already in its default state. In every case the friend is hidden
	/// and the spawned objects are destroyed later.
	/// </summary>
	public void hide(){


		if (winner&&!isFlash) {

			if (this.gamecontroller.GetComponent<gamecontroller>().timeFinished){
				feedback.GetComponent<Animator> ().Play ("window-KO");
			}
			StartCoroutine("delayHidething");
		}

		if (winner&&isFlash) {
			StartCoroutine("delayHidething");
			friend= originalFriend;
			if (!background.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("background-default")){
				background.GetComponent<Animator> ().Play ("background-flash-stop");
			}

		}
		
		if (isMonkey) {
			StartCoroutine("delayHidething");
			friend= originalFriend;
		}

		if (!winner&&extra) {
			StartCoroutine("delayHidething");
				}
		
		StartCoroutine ("delayHideFriend");
		StartCoroutine ("delayDestroy");
	}

IEnumerator delayHideFriend(){
	// A zero-second wait still postpones the rest until a later frame.
	yield return new WaitForSeconds (0f);
		windowfriend.GetComponent<Animator> ().Play ("hide");
	// The window counts as inactive once its friend starts hiding, before it is destroyed.
	isActive=false;
}

	IEnumerator delayHidething(){
		yield return new WaitForSeconds (0f);

		if (windowthingHigh != null){
			windowthingHigh.GetComponentInChildren<Animator> ().Play ("hide");
		}
			
		if (windowthingMedium != null){
			windowthingMedium.GetComponentInChildren<Animator> ().Play ("hide");
		}
			
		if (windowthingLow != null){
			windowthingLow.GetComponentInChildren<Animator> ().Play ("hide");
		}
	
	}

IEnumerator specialFlashSequence(){
	yield return new WaitForSeconds (0f);

	background.GetComponent<Animator>().Play("background-flash");

	windowfriend.GetComponent<Animator>().Play("Special-Flash");
	if (windowthingHigh != null){
				windowthingHigh.GetComponentInChildren<Animator> ().Play ("Special-Flash");
	}
			
	if (windowthingMedium != null){
				windowthingMedium.GetComponentInChildren<Animator> ().Play ("Special-Flash");
	}
			
	if (windowthingLow != null){
				windowthingLow.GetComponentInChildren<Animator> ().Play ("Special-Flash");
			}


}

	IEnumerator specialMonkeySequence(){
		yield return new WaitForSeconds (0f);
		
		
		
		windowfriend.GetComponent<Animator>().Play("character_Special_monkey");
		if (windowthingHigh != null){
			windowthingHigh.GetComponentInChildren<Animator> ().Play ("Special-Flash");
		}
		
		if (windowthingMedium != null){
			windowthingMedium.GetComponentInChildren<Animator> ().Play ("Special-Flash");
		}
		
		if (windowthingLow != null){
			windowthingLow.GetComponentInChildren<Animator> ().Play ("Special-Flash");
		}
		
		
		
	}

	IEnumerator delayDestroy(){
		// One second gives the hide animations time to play. After that, all spawned copies are
		// destroyed and the gamecontroller is told that the round has ended, once for each call to
		// hide.
		yield return new WaitForSeconds (1f);
		if (windowthingHigh != null)
			Destroy (windowthingHigh);
		
		if (windowthingMedium != null)
			Destroy (windowthingMedium);
		
		if (windowthingLow != null)
			Destroy (windowthingLow);
		
		Destroy (windowfriend);

		this.gamecontroller.GetComponent<gamecontroller> ().endRound();
	}

		void windowsFriendRandomAnim(){
				// The int overload of Random.Range excludes its upper bound, so variant is 0, 1 or
				// 2, matching move-01 to move-03.
				variant=Random.Range(0,3);
				if (variant==0){
						windowfriend.GetComponent<Animator> ().Play ("move-01");
						}
						if (variant==1){
								windowfriend.GetComponent<Animator> ().Play ("move-02");
								}
								if (variant==2){
										windowfriend.GetComponent<Animator> ().Play ("move-03");
										}

				}

		/// <summary>
		/// Reads variant instead of rolling its own, so it depends on windowsFriendRandomAnim
		/// having run first.
		/// </summary>
		void windowsThingRandomAnim(GameObject thing){
				
				if (variant==0){
						thing.GetComponentInChildren<Animator> ().Play ("move-01");
				}
				if (variant==1){
						thing.GetComponentInChildren<Animator> ().Play ("move-02");
				}
				if (variant==2){
						thing.GetComponentInChildren<Animator> ().Play ("move-03");
				}
				
		}

}
