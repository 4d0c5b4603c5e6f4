/*
 * Runs one window's round loop: it spawns a character and optional costume pieces, shows them for
 * a random time, hides them and spawns again, and reports taps and hides to the gamecontroller
 * object. Enabling the component resets state and calls build, either at once or after 3–6 s for
 * hole windows; build picks the character, window type and costume, then show starts matching move
 * clips. Update counts the timer down and calls hide, whose coroutines lead to delayDestroy, which
 * clears the window, ends the round and builds again. stop_hiding holds that path back during tap
 * feedback, and finished_dress ends the loop by disabling the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coroutines and Invokes here are started by method name, so renaming a hide-path method silently
/// breaks the matching Invoke, StopCoroutine or CancelInvoke call.
/// </summary>
public class windowAuto : MonoBehaviour {

	public GameObject gamecontroller;
		
	public GameObject multiplayercontroller;
	
	public GameObject friend;
	
	public GameObject feedback;
	
	public GameObject thingWinner;
	
	public GameObject friendParent;
	
	public GameObject thingParent;
	
	public AudioSource soundTap;
	
	public AudioSource soundWinner;
	
	public AudioSource soundWrong;

	public int player;
	
	/// <summary>
	/// Seconds this build stays up, drawn in build between the controller's timeOnAirMin and
	/// timeOnAirMax; timer starts from it.
	/// </summary>
	public float timeOnAir;
	
	/// <summary>
	/// Counts down in Update while isActive; reaching zero triggers the automatic hide once, and
	/// timeFinished blocks repeats until init clears it.
	/// </summary>
	public float timer;
	
	public float count;
	
	public float pause;
	
	/// <summary>
	/// Suffix of the sorting layer given to spawned objects: with maskNumber 3, a plain window uses
	/// layer "w3" and a hole window uses "h3".
	/// </summary>
	public int maskNumber;
	
	public bool timeFinished;
	
	public bool isActive;
	
	public bool winner;
	
	public bool extra;
	
	public bool isFlash;
	
    /// <summary>
    /// Set by build from the character prefab's "Monkey" or "Flash" tag; these windows skip the
    /// winner and extra roll and get their own tap handling.
    /// </summary>
    public bool isMonkey;
	
	public bool gonnaHide;
	
	public bool gonnaDestroy;
	
	/// <summary>
	/// True from build until the first tap or init, so each build accepts one scored tap; later
	/// taps only play the tap feedback.
	/// </summary>
	public bool waiting;

	/// <summary>
	/// First-tap guards for monkey and flash windows; delayDestroy reads them to pick a 4 s instead
	/// of a 2 s reset delay, then clears them.
	/// </summary>
	bool monkey_touched;
	
	bool flash_touched;

	/// <summary>
	/// Scales the countdown rate: 2.0 halves the remaining shown time. OnEnable resets it to 1.
	/// </summary>
	public float timeMultiplier = 1.0f;

	/// <summary>
	/// Live instances spawned by build from the prefabs held in friend, thing, thingTop and
	/// thingLow.
	/// </summary>
	public GameObject windowfriend;

	public GameObject windowThing;
	
	public GameObject windowThingTop;
	
	public GameObject windowThingLow;

	/// <summary>
	/// Costume prefabs chosen for the current build: a single thing below level 12, or a top and
	/// low pair from level 12. DestroyWindowElements nulls them, so a normal window, which assigns
	/// none, spawns no costume.
	/// </summary>
	GameObject thing;
	
	 GameObject thingTop;
	
	 GameObject thingLow;

	public GameObject background;

	/// <summary>
	/// Move clip index 0–5, picked for the character and reused for the costume pieces so they move
	/// together.
	/// </summary>
	int variant;

	/// <summary>
	/// While true, the timer hide, the hide coroutines, init, delayDestroy and
	/// DestroyWindowElements do nothing; taps set it to keep feedback on screen, and ClickedHide,
	/// hide or MonkeyTouchedDestroy clear it.
	/// </summary>
	bool stop_hiding;
	
	/// <summary>
	/// Pending guaranteed winner: set when a "winner" draw fails its roll and consumed by the next
	/// "winner" draw; while it is pending, build rerolls other draws as extra or normal.
	/// </summary>
	public bool forcedWinner;

	/// <summary>
	/// Set once a hide starts so Update does not start another; build clears it.
	/// </summary>
	bool isHidding;
	
	/// <summary>
	/// When true the loop stops: build and delayDestroy disable the component instead of spawning
	/// again.
	/// </summary>
	public bool finished_dress;

	/// <summary>
	/// Marks that delayDestroy already ended a finished window, so a second queued delayDestroy
	/// does nothing; DestroyWindowElements clears it.
	/// </summary>
	bool alreadyDestroyed;

	[Header ("Hole Window Only")]
	public bool isHoleWindow;

	public Animator holeAnimator;
	
    /// <summary>
    /// Runs each time the component is enabled, including after ReappearAfterMonkey; a hole window
    /// returns before any reset while the controller's holeMode is off.
    /// </summary>
    private void OnEnable()
    {
        float timeToFadeIn = 0;
        if (isHoleWindow)
        {
            if (!gamecontroller.GetComponent<gamecontroller>().holeMode)
            {
                return;
            }

            if (!this.enabled)
            {
                this.enabled = true;
            }

            // The int overload of Random.Range excludes its upper bound, so the delay is 3, 4, 5
            // or 6 seconds. The Invoke fires after the resets below, so build sees clean state.
            timeToFadeIn = UnityEngine.Random.Range(3, 7);
            Invoke("build", timeToFadeIn);
        }

        // Clears leftovers from the previous cycle before the flags are reset; it is skipped if
        // stop_hiding is still set from before.
        DestroyWindowElements();
        timeMultiplier = 1.0f;
        GetComponent<BoxCollider>().enabled = true;
        finished_dress = false;
        stop_hiding = false;
        forcedWinner = false;
        winner = false;
        extra = false;
        timeFinished = false;
        alreadyDestroyed = false;
        isMonkey = false;
        isFlash = false;
        // Plain windows spawn straight away.
        if (!isHoleWindow)
        {
            build();
        }
    }
		
	void Update () {
		
		// Example: with timer at 1.5 and timeMultiplier at 2, the window hides after about 0.75 s.
		if (timer > 0 && isActive) {
			
			timer -= Time.deltaTime * timeMultiplier;

        }
			
		// isHidding and timeFinished keep this from firing more than once per build; stop_hiding
		// holds it back while tap feedback plays.
		if (timer <= 0 && isActive && !timeFinished && !stop_hiding && !isHidding) {
				
				hide();

				timeFinished = true;

			}

		// Once the loop is ending, the window waits for the character to reach an idle waiting
		// clip and hides it, then disables itself at hidden or Show-down, which also makes
		// OnTouchDown return.
		if (finished_dress && windowfriend != null) {
			if (
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting01")||
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting02")||
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting03")||
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting04")||
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting05")||
				windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("waiting06")
			) {
				
				// Once: a hide under way (isHidding, not held by stop_hiding) is left to run, since
				// the character stays idle until delayHideFriend plays Show-down on the next frame.
				if (!isHidding || stop_hiding) {
					hide();
				}

			}
			else if(windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("hidden") ||
					windowfriend.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Show-down")) {

				this.enabled = false;
			}
		}
	}
		
	/// <summary>
	/// Handles one tap; the result depends on the window type that build set. A disabled window
	/// ignores taps.
	/// </summary>
	void OnTouchDown () {

        if (!this.enabled)
        {
            return;
        }

		// Only the first tap after build is scored; waiting is cleared at once, so repeat taps
		// fall through to the plain tap feedback below.
		if (waiting) {

			soundTap.Play ();
				
			waiting = false;
			
			if (winner) {

                gamecontroller.GetComponent<gamecontroller>().winnerTouched();

                soundWinner.Play ();	

				randomSuccessAnim();

                if(isHoleWindow)
                    feedback.GetComponent<Animator> ().Play ("hole-OK");
                else
                    feedback.GetComponent<Animator>().Play("window-OK");

                // Holds the timer and hide coroutines so the success clip can play; ClickedHide
                // clears the hold after 2 s and removes the window.
                stop_hiding = true;
				
				Invoke ("ClickedHide", 2f);
			}
			
			// Normal and extra windows both land here, because extra is not checked: tapping
			// anything but the winner counts as wrong.
			if (!winner && !isMonkey && !isFlash) {

                gamecontroller.GetComponent<gamecontroller>().wrongTouched();

                randomFailAnim();

                if(isHoleWindow)
                    feedback.GetComponent<Animator> ().Play ("hole-KO");
                else
                    feedback.GetComponent<Animator>().Play("window-KO");

                soundWrong.Play ();

                stop_hiding = true;

                Invoke ("ClickedHide", 2f);
			}

			// A flash window runs its sequence only on the first tap; flash_touched also makes
			// hide and ClickedHide return until StopFlashEffect clears it.
			if (isFlash && !flash_touched) {

                flash_touched = true;

                stop_hiding = true;

                if(isHoleWindow)
                    feedback.GetComponent<Animator> ().Play ("hole-KO");
                else
                    feedback.GetComponent<Animator>().Play("window-KO");
                StartCoroutine ("specialFlashSequence");
			}

			if (!isActive) {

                if(isHoleWindow)
                    feedback.GetComponent<Animator> ().Play ("hole-tap");
                else
                    feedback.GetComponent<Animator>().Play("window-tap");

            }
			
			// A monkey tap marks the loop finished, tells the controller and calls ClickedHide at
			// once, which clears stop_hiding again and queues delayDestroy.
			if (isMonkey && !monkey_touched) {
				

                monkey_touched = true;

                if(isHoleWindow)
                    feedback.GetComponent<Animator> ().Play ("hole-KO-monkey");
                else
                    feedback.GetComponent<Animator>().Play("window-KO-monkey");

                windowfriend.GetComponent<Animator> ().Play ("character-monkey-tap");

                stop_hiding = true;

                finished_dress = true;
				
				gamecontroller.GetComponent<gamecontroller>().MonkeyTouched();

				PlayCostumeFadeOutAnim ();

                ClickedHide();
            }

		}
        else
        {
            if(isHoleWindow)
                feedback.GetComponent<Animator>().Play("hole-tap");
            else
                feedback.GetComponent<Animator>().Play("window-tap");

        }
	}
	
	/// <summary>
	/// Runs 0.7 s after a hide starts. Unless a tap hold is active, it reports a still-set winner
	/// or extra window to the controller as hidden and resets the per-build flags and the collider.
	/// </summary>
	IEnumerator init(){
		
		yield return new WaitForSeconds(0.7f);

		if (!stop_hiding) {
				if (winner) {
					gamecontroller.GetComponent<gamecontroller> ().winnerHide ();
				}
				if (extra) {
					gamecontroller.GetComponent<gamecontroller> ().extraHide ();
				}
					isActive = false;
					winner = false;
					extra = false;
					timeFinished = false;	
					waiting = false;
					GetComponent<BoxCollider>().enabled = true;
			}
	}

	/// <summary>
	/// Spawns one round's content: it picks the character, decides the window type and costume,
	/// sets the timer and sorting layer, then calls show. It returns early while the controller
	/// reports monkeyTouched, and disables the component instead once finished_dress is set.
	/// </summary>
	public void build()
    {
        if (!enabled || gamecontroller.GetComponent<gamecontroller>().monkeyTouched)
        {
            return;
        }

        if (finished_dress)
        {
            this.enabled = false;
            return;
        }

        if (isHoleWindow)
        {
            holeAnimator.Play("hole-in");
        }

        // In random mode every build picks a new character; otherwise the assigned prefab is kept
        // across builds, and one is drawn only when none is set.
        if (gamecontroller.GetComponent<gamecontroller>().randomFriendsMode)
        {
            friend = gamecontroller.GetComponent<gamecontroller>().RandomWindowFriend();
        }
        else
        {
            if (friend == null)
                friend = gamecontroller.GetComponent<gamecontroller>().RandomWindowFriend();
        }

        if (friend.CompareTag ("Monkey"))
        {
            isMonkey = true;

            // A monkey window wears the winning costume: a single piece below level 12, or the top
            // and low pair from level 12.
            if (gamecontroller.GetComponent<gamecontroller>().currentLevel < 12)
            {
                thing = gamecontroller.GetComponent<gamecontroller>().thingWinner;
            }
            else
            {
                thingTop = gamecontroller.GetComponent<gamecontroller>().thingWinnerTop;
                thingLow = gamecontroller.GetComponent<gamecontroller>().thingWinnerLow;
            }
        }
        else if (friend.CompareTag("Flash"))
        {
            isFlash = true;
            if (gamecontroller.GetComponent<gamecontroller>().currentLevel < 12)
            {
                // Draws again until the extra costume differs from the winner's, so a flash window
                // never shows the winning outfit.
                var extraThing = gamecontroller.GetComponent<gamecontroller>().randomExtraThing();
                while (extraThing == gamecontroller.GetComponent<gamecontroller>().thingWinner)
                {
                    extraThing = gamecontroller.GetComponent<gamecontroller>().randomExtraThing();
                }

                thing = extraThing;
            }
            else
            {
                var extraThingTop = gamecontroller.GetComponent<gamecontroller>().randomExtraThingTop();
                while (extraThingTop == gamecontroller.GetComponent<gamecontroller>().thingWinnerTop)
                {
                    extraThingTop = gamecontroller.GetComponent<gamecontroller>().randomExtraThingTop();
                }
                thingTop = extraThingTop;

                var extraThingLow = gamecontroller.GetComponent<gamecontroller>().randomExtraThingLow();
                while (extraThingLow == gamecontroller.GetComponent<gamecontroller>().thingWinnerLow)
                {
                    extraThingLow = gamecontroller.GetComponent<gamecontroller>().randomExtraThingLow();
                }

                thingLow = extraThingLow;
            }
        }
        else {

			string windowType;

			// Only "winner" and "extra" are handled below; any other value leaves no costume,
			// which gives a normal window.
			windowType = gamecontroller.GetComponent<gamecontroller> ().randomWindows();

			if (windowType == "winner") {

				if (forcedWinner) {

					winner = true;

					if (gamecontroller.GetComponent<gamecontroller>().currentLevel < 12) {
						thing = gamecontroller.GetComponent<gamecontroller>().thingWinner;
					} else {
						thingTop = gamecontroller.GetComponent<gamecontroller>().thingWinnerTop;
						thingLow = gamecontroller.GetComponent<gamecontroller>().thingWinnerLow;
					}

					forcedWinner = false;
				
				} else {
	
					// Range(0, 9) on ints yields 0–8, so values 0–3 make a winner: 4 chances in 9.
					float WinnerRan = UnityEngine.Random.Range (0, 9);

					if (WinnerRan <= 3) {

						winner = true;

						if (gamecontroller.GetComponent<gamecontroller>().currentLevel < 12) {
							thing = gamecontroller.GetComponent<gamecontroller>().thingWinner;
						} else {
							thingTop = gamecontroller.GetComponent<gamecontroller>().thingWinnerTop;
							thingLow = gamecontroller.GetComponent<gamecontroller>().thingWinnerLow;
						}

					} else {
						// A failed roll is reported to the controller as a winner hide, and it
						// makes the next "winner" draw certain.
						gamecontroller.GetComponent<gamecontroller> ().winnerHide ();
						forcedWinner = true;
					}
				}
			}

			// While a winner is pending, each non-winner build is rerolled: with extras left, 0–4
			// out of 0–8 gives extra (5 in 9); otherwise the window is normal.
			if (forcedWinner) {

					if (gamecontroller.GetComponent<gamecontroller> ().totalExtras > 0) {

						float ExtraWinnerRan = UnityEngine.Random.Range (0, 9);

						if (ExtraWinnerRan <= 4) {
							windowType = "extra";
						} else {
							windowType = "normal";
						}

					}else {
							windowType = "normal";
					}

				}

			// Extra windows take a random costume, drawn again until it differs from the winner's.
			if (windowType == "extra") {

				extra = true;

                if(gamecontroller.GetComponent<gamecontroller>().currentLevel < 12)
				{
					var extraThing = gamecontroller.GetComponent<gamecontroller>().randomExtraThing();
					while (extraThing == gamecontroller.GetComponent<gamecontroller>().thingWinner)
					{
						extraThing = gamecontroller.GetComponent<gamecontroller>().randomExtraThing();
					}
					thing = extraThing;
				}
				else {
					var extraThingTop = gamecontroller.GetComponent<gamecontroller>().randomExtraThingTop();
					while (extraThingTop == gamecontroller.GetComponent<gamecontroller>().thingWinnerTop)
					{
						extraThingTop = gamecontroller.GetComponent<gamecontroller>().randomExtraThingTop();
					}
					thingTop = extraThingTop;

					var extraThingLow = gamecontroller.GetComponent<gamecontroller>().randomExtraThingLow();
					while (extraThingLow == gamecontroller.GetComponent<gamecontroller>().thingWinnerLow)
					{
						extraThingLow = gamecontroller.GetComponent<gamecontroller>().randomExtraThingLow();
					}
					thingLow = extraThingLow;
				}

			}

		}

		// Each build draws a fresh display time from the controller's range.
		timeOnAir = UnityEngine.Random.Range (gamecontroller.GetComponent<gamecontroller> ().timeOnAirMin, gamecontroller.GetComponent<gamecontroller> ().timeOnAirMax);

		timer = timeOnAir;

		isActive = true;

		// Arms one scored tap for this build.
		waiting = true;

        isHidding = false;

        alreadyDestroyed = false;
		
		
		// Sorting layer prefix: "w" for plain windows and "h" for hole windows, followed by
		// maskNumber.
		string extraWindowLayerName = "w";

        if (isHoleWindow)
        {
            extraWindowLayerName = "h";
        }

        // The character is spawned on every build; costume pieces only where a prefab was chosen
        // above.
        windowfriend = Instantiate(friend, friendParent.transform);
		
		
		windowfriend.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = extraWindowLayerName + maskNumber;

        if (thing != null) {
			windowThing = Instantiate (thing, thingParent.transform);
			windowThing.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = extraWindowLayerName + maskNumber;
		}

		if (thingTop != null) {
			windowThingTop = Instantiate (thingTop, thingParent.transform);
			windowThingTop.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = extraWindowLayerName + maskNumber;
		}

		if (thingLow != null) {
			windowThingLow = Instantiate (thingLow, thingParent.transform);
			windowThingLow.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = extraWindowLayerName + maskNumber;
		}

		show ();
	}
	
	/// <summary>
	/// Marks the window active and starts the move clips; the character call must run first because
	/// it picks variant, which the costume call reuses.
	/// </summary>
	void show( ){
		
		isActive = true;

		windowsFriendRandomAnim ();
		
		windowsThingRandomAnim ();
			
	}

	/// <summary>
	/// Starts the normal hide path. Its coroutines are started by name so that specialFlashSequence
	/// and ResetWindow can stop them by the same name. A touched flash window returns here until
	/// StopFlashEffect clears flash_touched.
	/// </summary>
	public void hide(){

		if (isFlash && flash_touched) {
			return;
		}

		stop_hiding = false;

        isHidding = true;

        StartCoroutine ("delayHideThing");

		StartCoroutine ("delayHideFriend");

		StartCoroutine ("init");

	}
	
	/// <summary>
	/// Tap-path hide: it plays no Show-down clip and removes the window after 1 s, or 0.5 s for a
	/// hole window, so the tap animation stays visible until then.
	/// </summary>
	void ClickedHide(){
		
		if (isFlash && flash_touched) {
			return;
		}

		stop_hiding = false;
		
		isHidding = true;

		float waitTime = 1.0f;

		if(isHoleWindow){
			waitTime = 0.5f;
		}

		Invoke ("delayDestroy", waitTime);

		StartCoroutine ("init");

	}

	/// <summary>
	/// The zero-second wait defers the rest to a later frame, so a tap in between can set
	/// stop_hiding and cancel the hide.
	/// </summary>
	IEnumerator delayHideFriend(){

		yield return new WaitForSeconds(0.0f);
		
		if (!stop_hiding && windowfriend != null) {
			if (!windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show-down")) {
				windowfriend.GetComponent<Animator>().Play ("Show-down");
			}

			// ClickedHide may also queue delayDestroy; the guards inside delayDestroy decide
			// whether a second call does anything.
			Invoke ("delayDestroy", 1f);
		}
	}

	/// <summary>
	/// Plays Show-down on every spawned costume piece after the same one-frame deferral and
	/// stop_hiding check as the character.
	/// </summary>
	IEnumerator delayHideThing(){
		
		yield return new WaitForSeconds(0.0f);
		
		if (!stop_hiding) {
			if (windowThing != null) {
					windowThing.GetComponentInChildren<Animator> ().Play ("Show-down");
			}
			
			if (windowThingTop != null) {
					windowThingTop.GetComponentInChildren<Animator> ().Play ("Show-down");
			}
			
			if (windowThingLow != null) {
					windowThingLow.GetComponentInChildren<Animator> ().Play ("Show-down");
			}
		}
	}


	/// <summary>
	/// Stops the pending hide path, plays the flash effects, fades the costume out, asks the
	/// controller to speed up the flash windows and ends the effect after 8 s.
	/// </summary>
	void specialFlashSequence () {

		StopCoroutine ("delayHideFriend");

		StopCoroutine ("delayHideThing");

		StopCoroutine ("init");

		background.GetComponent<Animator> ().Play ("background-flash");

        windowfriend.GetComponent<Animator> ().Play ("Special-Flash");

        if(isHoleWindow)
            feedback.GetComponent<Animator> ().Play ("hole-flash-start");
        else
            feedback.GetComponent<Animator>().Play("window-flash-start");

		PlayCostumeFadeOutAnim ();

		gamecontroller.GetComponent<gamecontroller> ().AccelerateFlashWindows ();

		Invoke ("StopFlashEffect", 8);

	
	}

	/// <summary>
	/// Restores the background and feedback, returns the character to an idle clip and normalizes
	/// the controller; flash_touched is cleared before hide so that hide is no longer blocked.
	/// </summary>
	void StopFlashEffect () {
		
		background.GetComponent<Animator> ().Play ("background-default");

        if (isHoleWindow)
            feedback.GetComponent<Animator> ().Play ("hole-visible");
        else
            feedback.GetComponent<Animator>().Play("window-default");

        if (windowfriend != null) {
			windowfriend.GetComponent<Animator> ().Play ("waiting02");
		}
        

		gamecontroller.GetComponent<gamecontroller> ().NormalizeFlashWindows ();

		flash_touched = false;

        hide ();
	
	}


	void PlayCostumeFadeOutAnim () {
		
		if(windowThing != null){
				windowThing.GetComponentInChildren<Animator>().Play ("costumes_fade-out");
		}
		
		if(windowThingTop != null){
				windowThingTop.GetComponentInChildren<Animator>().Play ("costumes_fade-out");
		}
		
		if(windowThingLow != null){
				windowThingLow.GetComponentInChildren<Animator>().Play ("costumes_fade-out");
		}

	}
		
	/// <summary>
	/// Ends one build: it clears the window, reports endRound, schedules the monkey or flash
	/// visibility reset, and starts the next build unless the loop is finished.
	/// </summary>
	void delayDestroy(){

		if (!stop_hiding && !alreadyDestroyed) {
			

			DestroyWindowElements();

            gamecontroller.GetComponent<gamecontroller>().endRound();

            // Monkey and flash windows release the controller's visibility flag after 2 s, or
            // after 4 s when they were tapped.
            float waitTime = 2.0f;

			if (isMonkey) {

                if (monkey_touched)
                {
                    waitTime = 4.0f;
                }

                isMonkey = false;

                monkey_touched = false;

                Invoke("ResetMonkey", waitTime);
			}

			if (isFlash) {

                if (flash_touched)
                {
                    waitTime = 4.0f;
                }

                isFlash = false;

                flash_touched = false;

                Invoke("ResetFlash", waitTime);
			}

            // Destroy is deferred to the end of the frame, so windowfriend can still be read here
            // to check its animator state.
            if(isHoleWindow && windowfriend != null)
            {
                if (!windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hole-hidden"))
                {
                    holeAnimator.Play("hole-out");
                }
                
            }

			// Hole windows reopen after 3–6 s; plain windows rebuild at once.
			if (!finished_dress) {

                float timeToFadeIn = 0;
                if (isHoleWindow)
                {
                    timeToFadeIn = UnityEngine.Random.Range(3, 7);
                    Invoke("build", timeToFadeIn);
                }
				else {
                    build();
                }
			}

			else {
			this.enabled = false;
			alreadyDestroyed = true;
			}
				
		}
    }

    /// <summary>
    /// Invoked from delayDestroy to clear the controller's flag for a visible flash window;
    /// ResetMonkey does the same for the monkey.
    /// </summary>
    void ResetFlash()
    {
		gamecontroller.GetComponent<gamecontroller>().flash_visible = false;
	}

    void ResetMonkey()
    {
        gamecontroller.GetComponent<gamecontroller>().monkey_visible = false;
    }

	/// <summary>
	/// Removes spawned objects unless a tap hold is active. Nulling thing, thingTop and thingLow
	/// matters because build assigns costume prefabs only for some window types; friend is kept, so
	/// non-random mode reuses it.
	/// </summary>
	public void DestroyWindowElements () {

		if (!stop_hiding) {
		
			alreadyDestroyed = false;
                
			if (windowThing != null) {
				Destroy(windowThing);
                thing = null;
			}

			if (windowThingTop != null) {
				Destroy(windowThingTop);
                thingTop = null;
			}

			if (windowThingLow != null) {
				Destroy(windowThingLow);
                thingLow = null;
			}

			if (windowfriend != null) {
				Destroy (windowfriend);
			}

            //Destroy objects we might have missed
            if (friendParent.transform.childCount > 0) {
				foreach (Transform child in friendParent.transform)
                {
					Destroy(child.gameObject);
				}
			}

			if (thingParent.transform.childCount > 0) {
				foreach(Transform child in thingParent.transform){
					Destroy(child.gameObject);
				}
			}	
		}
	}

	/// <summary>
	/// Range(0, 6) gives 0–5, one value per move clip.
	/// </summary>
	void windowsFriendRandomAnim(){
		
		variant = UnityEngine.Random.Range (0, 6);

		if (windowfriend != null) {
			
			if( variant == 0 ) {windowfriend.GetComponent<Animator>().Play ("move-01");}
			if( variant == 1 ) {windowfriend.GetComponent<Animator>().Play ("move-02");}
			if( variant == 2 ) {windowfriend.GetComponent<Animator>().Play ("move-03");}
			if( variant == 3 ) {windowfriend.GetComponent<Animator>().Play ("move-04");}
			if( variant == 4 ) {windowfriend.GetComponent<Animator>().Play ("move-05");}
			if( variant == 5 ) {windowfriend.GetComponent<Animator>().Play ("move-06");}
		}
	}

	/// <summary>
	/// Reads variant as windowsFriendRandomAnim left it; called on its own, it would replay the
	/// previous build's index.
	/// </summary>
	void windowsThingRandomAnim(){

        if (variant == 0)
        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-01"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-01"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-01"); }
        }

        if (variant == 1)

        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-02"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-02"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-02"); }
        }

        if (variant == 2)
        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-03"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-03"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-03"); }
        }

        if (variant == 3)
        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-04"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-04"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-04"); }
        }

        if (variant == 4)
        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-05"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-05"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-05"); }
        }

        if (variant == 5)
        {
            if (windowThing != null) { windowThing.GetComponentInChildren<Animator>().Play("move-06"); }

            if (windowThingTop != null) { windowThingTop.GetComponentInChildren<Animator>().Play("move-06"); }

            if (windowThingLow != null) { windowThingLow.GetComponentInChildren<Animator>().Play("move-06"); }
        }
	}

	
	/// <summary>
	/// Picks one of two success clips with equal odds; the character clips are named with a hyphen,
	/// the costume clips without. Nothing plays once the character is gone.
	/// </summary>
	void randomSuccessAnim(){

		if (windowfriend != null) {
	
				if (UnityEngine.Random.Range(0, 2) == 0) {

					windowfriend.GetComponent<Animator>().Play ("success-01");

					if (windowThing != null) {
							windowThing.GetComponentInChildren<Animator> ().Play ("success01");
					}

					if (windowThingTop != null) {
							windowThingTop.GetComponentInChildren<Animator> ().Play ("success01");
					}

					if (windowThingLow != null) {
							windowThingLow.GetComponentInChildren<Animator> ().Play ("success01");
					}

				} else {

					windowfriend.GetComponent<Animator>().Play ("success-02");

					if (windowThing != null) {
							windowThing.GetComponentInChildren<Animator> ().Play ("success02");
					}

					if (windowThingTop != null) {
							windowThingTop.GetComponentInChildren<Animator> ().Play ("success02");
					}

					if (windowThingLow != null) {
							windowThingLow.GetComponentInChildren<Animator> ().Play ("success02");
					}

				}
				
		
			}
	}
	

	/// <summary>
	/// Three fail clips, index 0–2, played under the same name on the character and each costume
	/// piece.
	/// </summary>
	void randomFailAnim(){

		int failVariant = UnityEngine.Random.Range(0, 3);

		if (windowfriend != null) {
		
			if(failVariant == 0){
				windowfriend.GetComponent<Animator>().Play ("fail-01");

					if(windowThing != null){
							windowThing.GetComponentInChildren<Animator>().Play ("fail-01");
					}
					
					if(windowThingTop != null){
							windowThingTop.GetComponentInChildren<Animator>().Play ("fail-01");
					}
					
					if(windowThingLow != null){
							windowThingLow.GetComponentInChildren<Animator>().Play ("fail-01");
					}
			}

			if(failVariant == 1){
				windowfriend.GetComponent<Animator>().Play ("fail-02");

					if(windowThing != null){
							windowThing.GetComponentInChildren<Animator>().Play ("fail-02");
					}
					
					if(windowThingTop != null){
							windowThingTop.GetComponentInChildren<Animator>().Play ("fail-02");
					}
					
					if(windowThingLow != null){
							windowThingLow.GetComponentInChildren<Animator>().Play ("fail-02");
					}
			}

			if(failVariant == 2){
				windowfriend.GetComponent<Animator>().Play ("fail-03");

					if(windowThing != null){
							windowThing.GetComponentInChildren<Animator>().Play ("fail-03");
					}
					
					if(windowThingTop != null){
							windowThingTop.GetComponentInChildren<Animator>().Play ("fail-03");
					}
					
					if(windowThingLow != null){
							windowThingLow.GetComponentInChildren<Animator>().Play ("fail-03");
					}
			}
		}
	}

	/// <summary>
	/// Public entry for a monkey tap as it affects this window. A non-monkey window reports any
	/// winner or extra it held, plays a fail clip, marks the loop finished and is removed after 2.5
	/// s. Every window, monkey or not, is re-enabled 5 s later.
	/// </summary>
	public void MonkeyTouched () {
		if (!isMonkey) {
			if (winner) {
				gamecontroller.GetComponent<gamecontroller> ().winnerHide ();
			}
			if (extra) {
				gamecontroller.GetComponent<gamecontroller> ().extraHide ();
			}
            isActive = false;
            finished_dress = true;
            randomFailAnim();
            stop_hiding = true;

            // A running flash effect is ended now; StopFlashEffect then calls hide, which clears
            // stop_hiding again.
            if (isFlash) {
                CancelInvoke("StopFlashEffect");
                StopFlashEffect();
            }

			Invoke ("MonkeyTouchedDestroy", 2.5f);
		}

        // If the component was disabled, enabling it runs OnEnable, which resets finished_dress
        // and the other flags and starts a fresh build.
        Invoke("ReappearAfterMonkey", 5.0f);
	}
	/// <summary>
	/// Clears the hold so the guard in delayDestroy passes; with finished_dress set, delayDestroy
	/// then disables the window instead of rebuilding.
	/// </summary>
	void MonkeyTouchedDestroy(){
		stop_hiding = false;
		delayDestroy ();
	}
	void ReappearAfterMonkey(){
		this.enabled = true;
	}
    
    /// <summary>
    /// Stops every pending hide coroutine and Invoke on this component and clears the
    /// special-window flags. stop_hiding is cleared before DestroyWindowElements so that it is not
    /// skipped.
    /// </summary>
    public void ResetWindow() {
        StopCoroutine("delayHideFriend");
        StopCoroutine("delayHideThing");
        StopCoroutine("init");
        CancelInvoke();

        isMonkey = false;
        monkey_touched = false;
        isFlash = false;
        flash_touched = false;
        stop_hiding = false;

        DestroyWindowElements();
    }
}
