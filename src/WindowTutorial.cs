/*
 * Runs one window of a tap tutorial: on enable it picks a character and an optional object from
 * the game controller, spawns them and plays a random entrance. Taps go to OnTouchDown, which
 * plays feedback by window role (winner, flash or monkey) and reports to the controller. Hiding is
 * a chain of Invoke calls: HideCharacter, then HideCharacterDelayed, then DestroyCharacter. While
 * flash_tutorial is set, DestroyCharacter shows the character again instead of destroying it, so
 * the window keeps cycling until StopFlashEffect clears the flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class WindowTutorial : MonoBehaviour {

	public gamecontroller game_controller;
	public AudioSource soundTap,soundWinner,soundWrong,soundMonkey;
	public library game_library;
	public GameObject background,feedback,friend_parent,thing_parent;
	public int mask_number;

	/// <summary>
	/// Set only by ShowCharacter, and only on level 0 when the controller draws "winner".
	/// </summary>
	public bool is_winner;
	/// <summary>
	/// Not assigned in this class; read to pick the flash character and to keep Update from
	/// auto-hiding this window.
	/// </summary>
	public bool is_flash;
	public bool is_monkey;

	/// <summary>
	/// Seconds left before Update hides the character; ShowCharacter resets it to 3.
	/// </summary>
	private float window_timer = 3.0f;

	public GameObject window_friend,window_thing;
	private GameObject friend,thing;

	public bool flash_tutorial;

	/// <summary>
	/// Stops Update from scheduling a new hide every frame once the timer reaches zero.
	/// </summary>
	private bool can_hide=true;
	/// <summary>
	/// Scales the countdown; at 2.0 the 3-second timer runs out after 1.5 seconds.
	/// </summary>
	public float time_multiplier = 1.0f;


	void OnEnable(){
		GetComponent<BoxCollider>().enabled=true;
		ShowCharacter();


		if(game_controller.currentLevel==9){
			flash_tutorial = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(flash_tutorial && !is_flash){
			if(window_timer > 0) {
				// Counts down only in the flash tutorial, and only on windows that are not the
				// flash window.
				window_timer -= Time.deltaTime * time_multiplier;
			} 
			else if(can_hide){
				HideCharacter();
			}

		}
	}
	void OnTouchDown(){
		if (!enabled){
			return;
		}

		soundTap.Play();
		if(is_winner){

			// Winner taps on levels 5 and 9 get no success response.
			if(game_controller.currentLevel!=5 && game_controller.currentLevel != 9 ){
				game_controller.winnerTouched();
				feedback.GetComponent<Animator>().Play("window-OK");
				soundWinner.Play();
				RandomSuccessAnim();
				game_controller.FinishTutorial();
			}
		}
		if(!is_winner){
			feedback.GetComponent<Animator>().Play("window-Tap");
		}
		if(is_flash){
			feedback.GetComponent<Animator>().Play("window-KO");
			StartCoroutine("specialFlashSequence");
		}
		if(is_monkey){
			feedback.GetComponent<Animator>().Play("window-KO-monkey");
			friend.GetComponent<Animator>().Play("character-monkey-tap");
			soundMonkey.Play();
			HideCharacter();
			game_controller.MonkeyTouched();
		}

	}

	void RandomSuccessAnim(){
		// Range with ints excludes the max, so this yields 0 or 1.
		if(Random.Range(0,2)==0){
			friend.GetComponent<Animator>().Play("success-01");
			thing.GetComponentInChildren<Animator>().Play("success01");
		}else{
			friend.GetComponent<Animator>().Play("success-02");
			thing.GetComponentInChildren<Animator>().Play("success02");
		}

		Invoke("DestroyCharacter",3);
		
	}

	void ShowCharacter() {
	
		// Monkey and flash windows overwrite this character further down.
		window_friend = game_controller.RandomWindowFriend();
	
		string window_type = game_controller.randomWindows();

		if(window_type == "winner" && game_controller.currentLevel==0){
			is_winner = true;
			window_thing = game_controller.thingWinner;
		}

		if(window_type == "extra" && !is_monkey && !is_flash){
			 var extra_thing = game_controller.randomExtraThing();
			// Draws again until the extra object is not the winner object.
			while(extra_thing==game_controller.thingWinner)
			{
				extra_thing = game_controller.randomExtraThing();
			}
			window_thing = extra_thing;
		}

		if(is_monkey){
			window_thing = game_controller.thingWinner;
			window_friend = game_library.badMonkey;
			is_winner = false;
		}

		if(is_flash){
			window_friend = game_library.badFlash;
		}

		// A character that still exists is reused, so in the flash cycle only the entrance
		// animation replays.
		if(friend == null) { 
			friend = Instantiate(window_friend, friend_parent.transform);
			// Each window draws on its own sorting layer: mask_number 3 gives "w3".
			friend.GetComponent<SortingGroup>().sortingLayerName = "w"+mask_number;
			if(window_thing != null){
				thing = Instantiate(window_thing,thing_parent.transform);
				thing.GetComponentInChildren<SortingGroup>().sortingLayerName = "w"+mask_number;
			}
		}

		RandomFriendShowAnim();

		// Marks the window the tutorial wants tapped: winner on level 0, flash on level 9, monkey
		// on level 5.
		if((game_controller.currentLevel == 0 && is_winner) || (game_controller.currentLevel == 9 && is_flash) || (game_controller.currentLevel == 5 && is_monkey) ){
			feedback.GetComponent<Animator>().Play("window-demo-dummy");
		}
		window_timer = 3.0f;
		// Lets Update schedule a hide again after a re-show.
		can_hide = true;
	}

	public void HideCharacter(float hide_delay=0.0f){
		can_hide = false;
		Invoke("HideCharacterDelayed",hide_delay);
	}

	void HideCharacterDelayed(){
		if(friend != null) { 
			friend.GetComponent<Animator>().Play("Show-down");
			if(thing!=null){
				thing.GetComponentInChildren<Animator>().Play("Show-down");
			}
			// Gives the Show-down animation two seconds to play before the character is removed or
			// re-shown.
			Invoke("DestroyCharacter",2);
		}
	}

	void RandomFriendShowAnim(){
		// Yields 0 to 5; variant 3 plays "move-04".
		int variant = Random.Range(0,6);
		if(variant == 0){
			friend.GetComponent<Animator>().Play("move-01");
		}
		if(variant == 1){ 
			friend.GetComponent<Animator>().Play("move-02");
		}
		if(variant == 2)
		{ 
			friend.GetComponent<Animator>().Play("move-03");
		}
		if(variant == 3) { 
			friend.GetComponent<Animator>().Play("move-04");
		}
		if(variant == 4){ 
			friend.GetComponent<Animator>().Play("move-05");
		}
		if(variant == 5){ 
			friend.GetComponent<Animator>().Play("move-06");
		}

		if(thing!=null){
			// Passes the same variant so the object moves with the character.
			RandomThingShowAnim(variant);
		}
	}

	void RandomThingShowAnim(int variant){
		if(variant == 0){
			thing.GetComponentInChildren<Animator>().Play("move-01");
		}
		if(variant == 1){ 
			thing.GetComponentInChildren<Animator>().Play("move-02");
		}
		if(variant == 2)
		{ 
			thing.GetComponentInChildren<Animator>().Play("move-03");
		}
		if(variant == 3) { 
			thing.GetComponentInChildren<Animator>().Play("move-04");
		}
		if(variant == 4){ 
			thing.GetComponentInChildren<Animator>().Play("move-05");
		}
		if(variant == 5){ 
			thing.GetComponentInChildren<Animator>().Play("move-06");
		}
	}

	void randomFailAnim() {
	
		int rand = Random.Range(0, 3);

		if (rand == 0) {

			friend.GetComponent<Animator>().Play("fail-01");

			if (thing != null) {
				thing.GetComponentInChildren<Animator>().Play("fail-01");
			}
		}

		if (rand == 1) {
			friend.GetComponent<Animator>().Play("fail-02");
			if (thing != null) {
				thing.GetComponentInChildren<Animator>().Play("fail-02");
			}
		}

		if (rand == 2) {
			friend.GetComponent<Animator>().Play("fail-03");
			if (thing != null) {
				thing.GetComponentInChildren<Animator>().Play("fail-03");
			}
		}
	}

	public void DestroyCharacter(){
		// In the flash tutorial the character stays and is shown again, starting a new timer
		// cycle.
		if(flash_tutorial == true)
		{
			ShowCharacter();
		}else{
			if (thing != null) { 
				// Clearing the prefab references lets ShowCharacter draw fresh ones on the next
				// spawn.
				window_thing = null;
				Destroy(thing);
				thing = null;
			}
			if (friend != null) { 
				window_friend = null;
				Destroy(friend);
				friend = null;
			}

		}
	}

	void specialFlashSequence(){
		background.GetComponent<Animator>().Play("background-flash");
		friend.GetComponent<Animator>().Play("Special-Flash");
		feedback.GetComponent<Animator>().Play("window-flash-start");
		game_controller.AccelerateFlashWindows();
		// The flash effect lasts eight seconds before StopFlashEffect resets it.
		Invoke("StopFlashEffect",8);
	}

	void StopFlashEffect() {
		background.GetComponent<Animator>().Play("background-default");
		feedback.GetComponent<Animator>().Play("window-default");
		friend.GetComponent<Animator>().Play("waiting02");
		// Cleared before HideCharacter so the resulting DestroyCharacter removes the character
		// instead of re-showing it.
		flash_tutorial = false;
		game_controller.NormalizeFlashWindows();
		game_controller.FinishTutorial();
		HideCharacter();
	}
	public void MonkeyTouched(){
		// Non-monkey windows play a random fail animation.
		if(!is_monkey){
			randomFailAnim();
		}
	}
	
}
