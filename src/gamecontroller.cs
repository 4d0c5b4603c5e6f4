using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class gamecontroller : MonoBehaviour
{
    public enum curtainActions
    {
        GO_HOME,
        CHANGE_TEMPLATE,
        BAUL_CLICKED
    }
    [Header("Level settings")]
    public int currentLevel;
    public int totalWindows;
    public int totalDress;
    public int currentDress;
    public int totalWinners;
    public int totalExtras;
    public int currentWinners_p1;
    public int currentExtras_p1;
    public string thingsGroup;
    public float timeOnAirMin;
    public float timeOnAirMax;
    public int round;
    public bool hideMode;
    public bool randomFriendsMode;
    public bool randomThingsMode;
    public bool randomThingsLibraryMode;
    public bool holeMode;
    public bool badFlash;
    public bool badMonkey;

    [Header("Loaded Library")]
    public bool hats;
    public bool sunglasses;
    public bool moustache;
    public bool bowtie;
    public bool diadem;
    public bool nose;
    public bool wig;

    private List<int> numberList = new List<int>();
    private List<GameObject> friendsList = new List<GameObject>();
    public List<GameObject> thingList = new List<GameObject>();
    public bool roundInProgress;
    public float count;
    public float fill;
    public GameObject friend;
    public GameObject thingHigh;
    public GameObject thingMedium;
    public GameObject thingLow;

    [Header("External references")]
    public GameObject[] windowsTemplates;
    public GameObject[] windows;
    public GameObject multiplayerTemplate;
    public GameObject score;
    public GameObject viewcontroller;
    public GameObject musiccontroller;
    public GameObject library;
    public GameObject levels;
    public GameObject progressTimer;
    public GameObject CurtainL;
    public GameObject CurtainR;
    public GameObject homeButton;
    public GameObject crossPromotion;
    public DifficultyRegulatorPhase1 difficulty_regulator_phase1;
    public baul trunk_0;
    public baul trunk_1;
    public baul trunk_2;
    public baul trunk_3;
    private GameObject hole1;
    private GameObject hole2;

    private GameObject screenGO;
    public GameObject costumesScreen;

    [Header("Player preferences")]
    public int lastLevelCompleted;
    public bool timeFinished;

    private GameObject[] thingsLibrary;
    public GameObject[] librarySelected;

    public GameObject thingWinner;
    public GameObject thingWinnerTop;
    public GameObject thingWinnerLow;

    public GameObject message_box;
    public float timeMultiplier=1;
    public static bool running;
    private int randomNumberForFlash;
    private int randomNumberForMonkey;
    private float item_waiting_time = 3f;
    private bool reset_tutorials;

	public int tutorial1_completed;
	public int tutorial2_completed;
	public int tutorial3_completed;

	public bool is_tutorial;
	public bool monkey_visible;
	public bool flash_visible;
	public bool monkeyTouched;

	void Awake ()
	{
        currentLevel = 0;
        FirstTimePrefs();
        initGame ();

    }

	void FirstTimePrefs()
	{
		if (!PlayerPrefs.HasKey ("lastLevelCompleted")) {
			PlayerPrefs.SetInt ("lastLevelCompleted", 0);
		}
		if (!PlayerPrefs.HasKey ("current_difficulty")) {
			PlayerPrefs.SetInt ("current_difficulty", 3);
		}

		if (!PlayerPrefs.HasKey ("tut1_completed")) {
			PlayerPrefs.SetInt ("tut1_completed", 0);
		}
		if (!PlayerPrefs.HasKey ("tut2_completed")) {
			PlayerPrefs.SetInt ("tut2_completed", 0);
		}
		if (!PlayerPrefs.HasKey ("tut3_completed")) {
			PlayerPrefs.SetInt ("tut3_completed", 0);
		}

		if (!PlayerPrefs.HasKey ("last_time_day")) {
			PlayerPrefs.SetInt ("last_time_day", DateTime.Now.Day);
		}
		if (!PlayerPrefs.HasKey ("last_time_month")) {
			PlayerPrefs.SetInt ("last_time_month", DateTime.Now.Month);
		}
		if (!PlayerPrefs.HasKey ("last_time_year")) {
			PlayerPrefs.SetInt ("last_time_year", DateTime.Now.Year);
		}

		PlayerPrefs.Save ();
	}

	public void StartGame()
	{
		running = true;
		StartCoroutine ("openCurtains");
	}
		

	void Update ()
	{
		if (running) {
			if (!roundInProgress) {
				roundInProgress = true;
			}
		}
	}
		
	private void initGame()
    {
        loadUserPreferences ();

		CurtainL.SetActive (true);
		CurtainR.SetActive (true);
		homeButton.SetActive (false);

    }
		
	public void SetLevel (int new_level)
	{
		if (new_level > 16) {
			new_level = 16;
		}
		currentLevel = new_level;
	}

    public void prepareLevel ()
    {
		FillSubFriendsList();

		bool is_winner = true;

		if (is_tutorial) {
			is_winner = false;
		}

        is_tutorial = false;

        if (!message_box.GetComponent<Animator>().isInitialized)
        {
			message_box.SetActive(false);
        }

		if (currentLevel == 0 && (tutorial1_completed == 1) || 
		    (currentLevel == 5 && tutorial2_completed == 1) ||
		    (currentLevel == 9 && tutorial3_completed == 1))
        {
            currentLevel++;
        }

		if ((currentLevel == 0 && tutorial1_completed == 0) ||
		    (currentLevel == 5 && tutorial2_completed == 0) ||
		    (currentLevel == 9 && tutorial3_completed == 0))
        {
             
            is_tutorial = true;

        }

        totalWindows = levels.GetComponent<LevelManager>().game_levels[currentLevel].totalWindows;
        totalDress = levels.GetComponent<LevelManager>().game_levels[currentLevel].totalDress;
        hideMode = levels.GetComponent<LevelManager>().game_levels[currentLevel].timeLimitMode;
        randomFriendsMode = levels.GetComponent<LevelManager>().game_levels[currentLevel].randomFriendsMode;
        holeMode = levels.GetComponent<LevelManager>().game_levels[currentLevel].holes;
        timeOnAirMin  = levels.GetComponent<LevelManager>().game_levels[currentLevel].timeOnAirMin;
        timeOnAirMax = levels.GetComponent<LevelManager>().game_levels[currentLevel].timeOnAirMax;
        badFlash = levels.GetComponent<LevelManager>().game_levels[currentLevel].badFlash;
        badMonkey = levels.GetComponent<LevelManager>().game_levels[currentLevel].badMokey;

        hats = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].hats;
        sunglasses = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].sunglasses;
        moustache = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].moustache;
        bowtie = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].bowtie;
        diadem = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].diadem;
        nose = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].nose;
        wig = levels.GetComponent<LevelManager>().game_levels[currentLevel].level_parameters[currentDress].wig;

        this.totalWinners = this.levels.GetComponent<LevelManager> ().game_levels [currentLevel].total_winners;
        this.totalExtras = this.levels.GetComponent<LevelManager> ().game_levels [currentLevel].total_extras;

        currentExtras_p1 = 0;
        currentWinners_p1 = 0;

		this.score.GetComponent<score> ().ShowItemDelayed (item_waiting_time, is_winner);

		if (currentLevel >= 12) {
			score.GetComponent<score> ().is_two_items = true;
		} else {
			score.GetComponent<score> ().is_two_items = false;
		}

		monkeyTouched = false;

        activateWindowsTemplate ();

		Invoke ("tutorialChecker", 3.6f);

        running = true;
    }
		
    public void winnerTouched()
    {
		this.score.GetComponent<score> ().increase (1);
	}

	public void wrongTouched(){
		this.score.GetComponent<score> ().decrease (1);
		if (totalWindows >= 5) {
			difficulty_regulator_phase1.IncreaseErrorCount ();
		}
	}

    public void MonkeyTouched()
    {
#if UNITY_ANDROID || UNITY_IOS
		Handheld.Vibrate();
#endif
		this.viewcontroller.GetComponent<viewcontroller>().game.GetComponent<Animator>().Play("Shake");
		monkeyTouched = true;

		for (int i = 0; i < this.windows.Length; i++) {
			if (i < this.totalWindows) {
				windows [i].GetComponent<BoxCollider> ().enabled = false;
				if (windows [i].GetComponent<windowAuto> ().enabled) {
					windows [i].GetComponent<windowAuto> ().MonkeyTouched ();
				}
				if (windows [i].GetComponent<WindowTutorial> () != null && windows [i].GetComponent<WindowTutorial> ().enabled) {
					windows [i].GetComponent<WindowTutorial> ().MonkeyTouched ();
				}
			}
		}

		if (hole1 != null) {
			hole1.GetComponent<windowAuto>().MonkeyTouched();
		}
		if (hole2 != null) {
			hole2.GetComponent<windowAuto>().MonkeyTouched();
		}

		if (is_tutorial) {
			Invoke ("FinishTutorial", 2f);
		} else {
			score.GetComponent<score> ().ShowItemDelayed (4f, true);
		}
		Invoke ("HideMonkeyItem", 0f);
    }

    private void tutorialChecker()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                if (this.windows[i].GetComponent<WindowTutorial>() != null)
                {
                    this.windows[i].GetComponent<WindowTutorial>().enabled = false;
                }

                if (is_tutorial)
                {

                    if (i == 2)
                    {
						if (this.currentLevel == 5) {
							this.windows [i].GetComponent<WindowTutorial> ().is_winner = false;
							this.windows [i].GetComponent<WindowTutorial> ().is_flash = false;
							this.windows [i].GetComponent<WindowTutorial> ().is_monkey = true;

						}
						if (this.currentLevel == 9) {
							this.windows [i].GetComponent<WindowTutorial> ().is_winner = false;
							this.windows [i].GetComponent<WindowTutorial> ().is_monkey = false;
							this.windows [i].GetComponent<WindowTutorial> ().is_flash = true;

						}
                    }
                    this.windows[i].GetComponent<windowAuto>().enabled = false;
                    this.windows[i].GetComponent<WindowTutorial>().enabled = true;
                }
                else
                {

                    this.windows[i].GetComponent<windowAuto>().enabled = true;

                }
                this.windows[i].SetActive(true);
            }
        }
        if (holeMode)
        {
            if (this.hole1 != null)
            {
                hole1.GetComponent<windowAuto>().enabled = true;
            }
            if (this.hole2 != null)
            {
                hole2.GetComponent<windowAuto>().enabled = true;
            }
        }
        else
        {
            if (this.hole1 != null)
            {
                hole1.GetComponent<windowAuto>().enabled = false;
            }
            if (this.hole2 != null)
            {
                hole2.GetComponent<windowAuto>().enabled = false;
            }
        }
    }

    private void HideMonkeyItem()
    {
        this.score.GetComponent<score>().hideItem();
        this.score.GetComponent<score>().value = 0;
        this.score.GetComponent<score>().ChangeProgressBar("score");
        Invoke("ShowScoreMonkey", 1f);
    }

    private void ShowScoreMonkey()
    {
        score.GetComponent<score>().monkey.SetActive(true);
        score.GetComponent<score>().monkey.GetComponentInChildren<Animator>().Play("character_Special_monkey");
        Invoke("HideScoreMonkey", 3f);
    }

	private void HideScoreMonkey()
    {
        score.GetComponent<score>().monkey.SetActive(false);
        currentWinners_p1 = 0;
		monkeyTouched = false;
    }

    public void AccelerateFlashWindows()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                if (this.is_tutorial)
                {
                    this.windows[i].GetComponent<WindowTutorial>().time_multiplier = 5;
                }
                else
                {
                    this.windows[i].GetComponent<windowAuto>().timeMultiplier = 5;
                }
            }
        }
        if (hole1 != null)
        {
            hole1.GetComponent<windowAuto>().timeMultiplier = 5;
        }
        if (hole2 != null)
        {
            hole2.GetComponent<windowAuto>().timeMultiplier = 5;
        }

        speedUp();
    }

    public void NormalizeFlashWindows()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                if (this.is_tutorial)
                {
                    this.windows[i].GetComponent<WindowTutorial>().time_multiplier = 1;
                }
                else
                {
                    this.windows[i].GetComponent<windowAuto>().timeMultiplier = 1;
                }
            }
        }
        if (hole1 != null)
        {
            hole1.GetComponent<windowAuto>().timeMultiplier = 1;
        }
        if (hole2 != null)
        {
            hole2.GetComponent<windowAuto>().timeMultiplier = 1;
        }

        speedNormal();
    }

    private void loadUserPreferences ()
    {
		lastLevelCompleted = PlayerPrefs.GetInt ("lastLevelCompleted");
        if (lastLevelCompleted == 0 && (tutorial1_completed == 1) || (lastLevelCompleted == 5 && tutorial2_completed == 1) || (lastLevelCompleted == 9 && tutorial3_completed == 1) || (lastLevelCompleted != 0 &&  lastLevelCompleted < 16))
        {
            currentLevel = lastLevelCompleted + 1;
        } else 
        {
            currentLevel = lastLevelCompleted;
        }

		tutorial1_completed = PlayerPrefs.GetInt ("tut1_completed");
		tutorial2_completed = PlayerPrefs.GetInt ("tut2_completed");
		tutorial3_completed = PlayerPrefs.GetInt ("tut3_completed");

		int last_time_day = PlayerPrefs.GetInt("last_time_day");
		int last_time_month = PlayerPrefs.GetInt("last_time_month");
		int last_time_year = PlayerPrefs.GetInt("last_time_year");  

		DateTime lastTimeDate = new DateTime (last_time_year, last_time_month, last_time_day);

		//reset tutorials after 7 days
		if ((DateTime.Now - lastTimeDate).Days >= 7 )
		{
			tutorial1_completed = 0;
			tutorial2_completed = 0;
			tutorial3_completed = 0;
		}

		PlayerPrefs.SetInt ("last_time_day", DateTime.Now.Day);
		PlayerPrefs.SetInt ("last_time_month", DateTime.Now.Month);
		PlayerPrefs.SetInt ("last_time_year", DateTime.Now.Year);

		PlayerPrefs.Save ();
    }
		
    public void endRound()
    {
		timeFinished = false;
        roundInProgress = false;
        count = 0;
        fill = 1;
    }

    private void resetRound()
    {
        timeMultiplier = 1;
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                windows [i].GetComponent<windowAuto> ().hide ();
                windows [i].GetComponent<BoxCollider> ().enabled = false;
            }
        }
    }

    public void nextDress()
    {
        running = false;
        currentDress++;

		difficulty_regulator_phase1 .Reset();

        if (is_tutorial)
        {
            currentDress = totalDress;
        }
        else
        {
            StartCoroutine(message_box.GetComponent<messageBox>().startRandomMessageSequence());
        }

        if (currentDress < totalDress)
        {
            this.score.GetComponent<score>().hideItem();
            item_waiting_time = 2f;
            musiccontroller.GetComponent<musicController>().PlayFinishedRound();
            Invoke("PrepareLevelDelayed", 1f);
        }
        else
        {
            if (lastLevelCompleted < currentLevel)
            {
                lastLevelCompleted++;
                Dictionary<string, object> eventData = new Dictionary<string, object>();
                eventData.Add("level", lastLevelCompleted);
                Analytics.CustomEvent("lastLevelCompleted", eventData);
            }

			PlayerPrefs.SetInt ("lastLevelCompleted", lastLevelCompleted);
			currentLevel++;
            running = false;

            this.score.GetComponent<score>().hideItem();
            this.score.GetComponent<score>().FillLists();


            if (!is_tutorial)
            {
                musiccontroller.GetComponent<musicController>().PlayFinishedLevel();
            }

			PlayerPrefs.Save ();

            if (currentLevel == 7 || currentLevel == 13 || currentLevel >= 16)
            {
                currentDress = 0;
                StartCoroutine(this.changeWindowsTemplateSequence(curtainActions.GO_HOME, 3f));

                NativeReviewRequest.RequestReview();
            }
            else if (currentLevel == 3 || currentLevel == 4 || currentLevel == 12 || currentLevel == 15)
            {
                currentDress = 0;
                StartCoroutine(this.changeWindowsTemplateSequence(curtainActions.CHANGE_TEMPLATE, 3f));
            }
            else if (is_tutorial)
            {
                item_waiting_time = 1.5f;
                Invoke("PrepareLevelDelayed", 0f);
            }
            else
            {
                item_waiting_time = 2f;
                Invoke("PrepareLevelDelayed", 1f);
            }
        }

        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                windows[i].GetComponent<windowAuto>().finished_dress = true;
                windows[i].GetComponent<windowAuto>().hide();
            }
        }
        if (hole1 != null)
        {
            hole1.GetComponent<windowAuto>().finished_dress = true;
            hole1.GetComponent<windowAuto>().hide();
        }
        if (hole2 != null)
        {
            hole2.GetComponent<windowAuto>().finished_dress = true;
            hole2.GetComponent<windowAuto>().hide();
        }
    }

    private void PrepareLevelDelayed()
    {
        if (totalDress == currentDress)
        {
            Invoke("delayedInitStars", 2f);
            currentDress = 0;
        }
        prepareLevel();
        running = true;
    }

    public void FinishTutorial()
    {
        if (currentLevel == 0)
        {
			StartCoroutine(message_box.GetComponent<messageBox>().startRandomMessageSequence());

            for (int i = 0; i < this.windows.Length; i++)
            {
                if (i < this.totalWindows)
                {
                    this.windows[i].GetComponent<BoxCollider>().enabled = false;

                    tutorial1_completed = 1;

					PlayerPrefs.SetInt("tut1_completed", tutorial1_completed);
					PlayerPrefs.Save ();

                    if (!this.windows[i].GetComponent<WindowTutorial>().is_winner)
                    {
                        this.windows[i].GetComponent<WindowTutorial>().HideCharacter(1f);
                    }

                }

            }

        }
        else if (currentLevel == 5)
        {
            message_box.GetComponent<messageBox>().ShowMonkeyMessage();

            for (int i = 0; i < this.windows.Length; i++)
            {
                if (i < this.totalWindows)
                {
                    this.windows[i].GetComponent<BoxCollider>().enabled = false;

                    tutorial2_completed = 1;
                    PlayerPrefs.SetInt("tut2_completed", tutorial2_completed);
                    PlayerPrefs.Save();
                    this.musiccontroller.GetComponent<musicController>().musicFadeOut = true;
                }

            }

        }
        else if (currentLevel == 9)
        {
            message_box.GetComponent<messageBox>().ShowFlashMessage();

            for (int i = 0; i < this.windows.Length; i++)
            {
                if (i < this.totalWindows)
                {
                    this.windows[i].GetComponent<BoxCollider>().enabled = false;

					tutorial3_completed = 1;
					PlayerPrefs.SetInt ("tut3_completed", tutorial3_completed);
					PlayerPrefs.Save ();

                    if (!this.windows[i].GetComponent<WindowTutorial>().is_flash)
                    {
                        this.windows[i].GetComponent<WindowTutorial>().flash_tutorial = false;
                        this.windows[i].GetComponent<WindowTutorial>().HideCharacter(1f);
                    }

                }

            }

        }
        this.score.GetComponent<score>().initStars();
        Invoke("nextDress", 1f);
        Invoke("ActiveWindowsAfterTutorial", 4f);

    }

    private void ActiveWindowsAfterTutorial()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                this.windows[i].GetComponent<WindowTutorial>().enabled = false;
                this.windows[i].GetComponent<windowAuto>().enabled = true;
            }
        }
    }

    public void ResetWindows()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                if (this.windows[i].GetComponent<WindowTutorial>() != null)
                {
                    this.windows[i].GetComponent<WindowTutorial>().DestroyCharacter();
                    this.windows[i].GetComponent<WindowTutorial>().enabled = false;
                    
                }
                if (this.windows[i].GetComponent<windowAuto>().enabled)
                {
                    this.windows[i].GetComponent<windowAuto>().finished_dress = true;
                    this.windows[i].GetComponent<windowAuto>().DestroyWindowElements();
                    this.windows[i].GetComponent<windowAuto>().enabled = false;
                }
            }
        }
        if (hole1 != null)
        {
            if (hole1.GetComponent<windowAuto>().enabled)
            {
                hole1.GetComponent<windowAuto>().finished_dress = true;
                hole1.GetComponent<windowAuto>().DestroyWindowElements();
                hole1.GetComponent<windowAuto>().enabled = false;
            }
        }
        if (hole2 != null)
        {
            if (hole2.GetComponent<windowAuto>().enabled)
            {
                hole2.GetComponent<windowAuto>().finished_dress = true;
                hole2.GetComponent<windowAuto>().DestroyWindowElements();
                hole2.GetComponent<windowAuto>().enabled = false;
            }
        }
        this.score.GetComponent<score>().DestroyItems();
    }

    public void StopWindows()
    {
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                if (this.windows[i].GetComponent<windowAuto>().enabled)
                {
                    this.windows[i].GetComponent<windowAuto>().finished_dress = true;
                }
            }
        }
        if (hole1 != null)
        {
            if (hole1.GetComponent<windowAuto>().enabled)
            {
                hole1.GetComponent<windowAuto>().finished_dress = true;
            }
        }
        if (hole2 != null)
        {
            if (hole2.GetComponent<windowAuto>().enabled)
            {
                hole2.GetComponent<windowAuto>().finished_dress = true;
            }
        }
    }

    private void FillSubFriendsList()
    {
        this.friendsList.Clear();
        foreach (GameObject friend in this.library.GetComponent<library>().friends)
        {
            this.friendsList.Add(friend);
        }
    }

    public GameObject RandomWindowFriend()
    {
        if (this.friendsList.Count == 0)
        {
            this.FillSubFriendsList();
            foreach (GameObject window in this.windows)
            {
                if (window != null)
                {
                    this.friendsList.Remove(window.GetComponent<windowAuto>().friend);
                }
            }
        }

        GameObject friend = null;
        if (this.badMonkey && !monkey_visible && UnityEngine.Random.Range(0, 8) == 1)
        {
            friend = this.library.GetComponent<library>().badMonkey;
            monkey_visible = true;
        }
        if (badFlash && friend == null && !flash_visible)
        {
            friend = this.library.GetComponent<library>().badFlash;
            flash_visible = true;
        }
        if (friend == null)
        {
            friend = this.friendsList[UnityEngine.Random.Range(0, this.friendsList.Count)];
        }
        this.friendsList.Remove(friend);
        return friend;
    }
		
    public GameObject randomExtraThing()
    {
        List<GameObject> extraThings = new List<GameObject>();

        if (hats)
        {
            extraThings.Add(this.library.GetComponent<library>().hats[UnityEngine.Random.Range(0, this.library.GetComponent<library>().hats.Length)]);
        }
        if (sunglasses)
        {
            extraThings.Add(this.library.GetComponent<library>().sunglasses[UnityEngine.Random.Range(0, this.library.GetComponent<library>().sunglasses.Length)]);
        }
        if (moustache)
        {
            extraThings.Add(this.library.GetComponent<library>().moustache[UnityEngine.Random.Range(0, this.library.GetComponent<library>().moustache.Length)]);
        }
        if (bowtie)
        {
            extraThings.Add(this.library.GetComponent<library>().bowtie[UnityEngine.Random.Range(0, this.library.GetComponent<library>().bowtie.Length)]);
        }
        if (diadem)
        {
            extraThings.Add(this.library.GetComponent<library>().diadem[UnityEngine.Random.Range(0, this.library.GetComponent<library>().diadem.Length)]);
        }
        if (nose)
        {
            extraThings.Add(this.library.GetComponent<library>().nose[UnityEngine.Random.Range(0, this.library.GetComponent<library>().nose.Length)]);
        }
        if (wig)
        {
            extraThings.Add(this.library.GetComponent<library>().wig[UnityEngine.Random.Range(0, this.library.GetComponent<library>().wig.Length)]);
        }
        return extraThings[UnityEngine.Random.Range(0, extraThings.Count)];
    }
		
    public GameObject randomExtraThingTop()
    {
        List<GameObject> extraThings = new List<GameObject>();
        if (hats)
        {
            extraThings.Add(this.library.GetComponent<library>().hats[UnityEngine.Random.Range(0, this.library.GetComponent<library>().hats.Length)]);
        }
        if (diadem)
        {
            extraThings.Add(this.library.GetComponent<library>().diadem[UnityEngine.Random.Range(0, this.library.GetComponent<library>().diadem.Length)]);
        }
        if (wig)
        {
            extraThings.Add(this.library.GetComponent<library>().wig[UnityEngine.Random.Range(0, this.library.GetComponent<library>().wig.Length)]);
        }
        return extraThings[UnityEngine.Random.Range(0, extraThings.Count)];
    }

    public GameObject randomExtraThingLow()
    {
        List<GameObject> extraThings = new List<GameObject>();

        if (sunglasses)
        {
            extraThings.Add(this.library.GetComponent<library>().sunglasses[UnityEngine.Random.Range(0, this.library.GetComponent<library>().sunglasses.Length)]);
        }
        if (moustache)
        {
            extraThings.Add(this.library.GetComponent<library>().moustache[UnityEngine.Random.Range(0, this.library.GetComponent<library>().moustache.Length)]);
        }
        if (bowtie)
        {
            extraThings.Add(this.library.GetComponent<library>().bowtie[UnityEngine.Random.Range(0, this.library.GetComponent<library>().bowtie.Length)]);
        }
        if (nose)
        {
            extraThings.Add(this.library.GetComponent<library>().nose[UnityEngine.Random.Range(0, this.library.GetComponent<library>().nose.Length)]);
        }
        return extraThings[UnityEngine.Random.Range(0, extraThings.Count)];
    }

    public void speedUp()
    {
        this.musiccontroller.GetComponent<musicController>().stopMusic();
        this.musiccontroller.GetComponent<musicController>().music = this.musiccontroller.GetComponent<musicController>().flashSong;
        this.musiccontroller.GetComponent<musicController>().flashSong.Play();
    }

    public void speedNormal()
    {
        this.musiccontroller.GetComponent<musicController>().FlashFadeOut();
    }

	public string randomWindows (){

		string type = "normal";

		if (totalWinners > currentWinners_p1) {
			type = "winner";
			currentWinners_p1++;
		} 

		if (totalExtras > currentExtras_p1) {
			if (type == "normal") {
				if (UnityEngine.Random.Range (0, 2) == 1) {
					type = "extra";
					currentExtras_p1++;
				}
			}
		}

		return type;
	}

	public void winnerHide(){

		if (currentWinners_p1 == 0) {
			return;
		}
		currentWinners_p1--;

	}

	public void extraHide(){

		if (currentExtras_p1 == 0) {
			return;
		}
		currentExtras_p1 --;
	}

    private void activateWindowsTemplate()
    {
        if (totalWindows == 2)
        {
            this.windowsTemplates[0].SetActive(true);
            this.windowsTemplates[1].SetActive(false);
            this.windowsTemplates[2].SetActive(false);
            this.windowsTemplates[3].SetActive(false);
            this.windowsTemplates[4].SetActive(false);

            for (int i = 0; i < totalWindows; i++)
            {
                this.windows[i] = this.windowsTemplates[0].GetComponent<windowsTemplate>().windows[i];
                this.screenGO = this.windowsTemplates[0];
            }
        }
        if (totalWindows == 3)
        {
            this.windowsTemplates[0].SetActive(false);
            this.windowsTemplates[1].SetActive(true);
            this.windowsTemplates[2].SetActive(false);
            this.windowsTemplates[3].SetActive(false);
            this.windowsTemplates[4].SetActive(false);

            for (int i = 0; i < totalWindows; i++)
            {
                this.windows[i] = this.windowsTemplates[1].GetComponent<windowsTemplate>().windows[i];
                this.screenGO = this.windowsTemplates[1];
            }
        }
        if (totalWindows == 5)
        {
            this.windowsTemplates[0].SetActive(false);
            this.windowsTemplates[1].SetActive(false);
            this.windowsTemplates[2].SetActive(true);
            this.windowsTemplates[3].SetActive(false);
            this.windowsTemplates[4].SetActive(false);

            for (int i = 0; i < totalWindows; i++)
            {
                this.windows[i] = this.windowsTemplates[2].GetComponent<windowsTemplate>().windows[i];
                this.screenGO = this.windowsTemplates[2];
            }

            hole1 = this.windowsTemplates[2].GetComponent<windowsTemplate>().hole1;
            hole2 = this.windowsTemplates[2].GetComponent<windowsTemplate>().hole2;
        }
        if (this.totalWindows == 7)
        {
            this.windowsTemplates[0].SetActive(false);
            this.windowsTemplates[1].SetActive(false);
            this.windowsTemplates[2].SetActive(false);
            this.windowsTemplates[3].SetActive(true);
            this.windowsTemplates[4].SetActive(false);

            for (int i = 0; i < totalWindows; i++)
            {
                this.windows[i] = this.windowsTemplates[3].GetComponent<windowsTemplate>().windows[i];
                this.screenGO = this.windowsTemplates[3];
            }

            hole1 = this.windowsTemplates[3].GetComponent<windowsTemplate>().hole1;
            hole2 = this.windowsTemplates[3].GetComponent<windowsTemplate>().hole2;
        }
        if (this.totalWindows == 9)
        {
            this.windowsTemplates[0].SetActive(false);
            this.windowsTemplates[1].SetActive(false);
            this.windowsTemplates[2].SetActive(false);
            this.windowsTemplates[3].SetActive(false);
            this.windowsTemplates[4].SetActive(true);

            for (int i = 0; i < totalWindows; i++)
            {
                this.windows[i] = this.windowsTemplates[4].GetComponent<windowsTemplate>().windows[i];
                this.screenGO = this.windowsTemplates[4];
            }

            hole1 = this.windowsTemplates[4].GetComponent<windowsTemplate>().hole1;
            hole2 = this.windowsTemplates[4].GetComponent<windowsTemplate>().hole2;
        }
    }

    IEnumerator openCurtains()
    {
        CurtainL.GetComponent<Animator>().Play("curtains-opening");
		CurtainR.GetComponent<Animator>().Play("curtains-opening");

        musiccontroller.GetComponent<musicController>().PlayCurtainsOpen();

        

        yield return new WaitForSeconds(0);
        this.score.GetComponent<score>().initStars();
    }

    public IEnumerator changeWindowsTemplateSequence(curtainActions action, float curtainsDelay)
    {
        running = false;

        yield return new WaitForSeconds(curtainsDelay);

        CurtainL.GetComponent<Animator>().Play("curtains-closing");
		CurtainR.GetComponent<Animator>().Play("curtains-closing");
        musiccontroller.GetComponent<musicController>().PlayCurtainsClose();
        StartCoroutine("CurtanActions", action);
    }

    IEnumerator CurtanActions(curtainActions action)
    {
        yield return new WaitForSeconds(2);

        if (action == curtainActions.GO_HOME)
        {
            ResetWindows();
            this.viewcontroller.GetComponent<viewcontroller>().showSplash();
            showCrossPromotion();
            currentExtras_p1 = 0;
            currentWinners_p1 = 0;
        }
        if (action == curtainActions.BAUL_CLICKED)
        {
            this.closeCrossPromotion();
            item_waiting_time = 1.5f;
            prepareLevel();
            running = true;
        }
        if (action == curtainActions.CHANGE_TEMPLATE)
        {
            item_waiting_time = 2f;
            prepareLevel();
            running = true;
        }
        StartCoroutine("openCurtains");    
    }

    public void DisableTrunks()
    {
		trunk_0.GetComponent<BoxCollider> ().enabled = false;
		trunk_1.GetComponent<BoxCollider> ().enabled = false;
		trunk_2.GetComponent<BoxCollider> ().enabled = false;
		trunk_3.GetComponent<BoxCollider> ().enabled = false;
    }

    public void enableTrunks()
    {
        this.closeCrossPromotion();
		trunk_0.GetComponent<BoxCollider> ().enabled = true;
		trunk_1.GetComponent<BoxCollider> ().enabled = true;
		trunk_2.GetComponent<BoxCollider> ().enabled = true;
		trunk_3.GetComponent<BoxCollider> ().enabled = true;
    }

    public IEnumerator MatchFinish(bool canceled=false)
    {
        this.score.GetComponent<score>().Reset();
        yield return new WaitForSeconds(2);
        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                this.windows[i].GetComponent<windowAuto>().ResetWindow();
                this.windows[i].GetComponent<windowAuto>().enabled = false;
            }
        }
        if (hole1 != null)
        {
            hole1.GetComponent<windowAuto>().enabled = false;
        }
        if (hole2 != null)
        {
            hole2.GetComponent<windowAuto>().enabled = false;

        }
        if (canceled)
        {
            screenGO.SetActive(false);


            monkey_visible = false;
            flash_visible = false;
            monkeyTouched = false;
            currentExtras_p1 = 0;
            currentWinners_p1 = 0;
        }
    }

    public void StopWindowCoroutines()
    {

        for (int i = 0; i < this.windows.Length; i++)
        {
            if (i < this.totalWindows)
            {
                this.windows[i].GetComponent<windowAuto>().ResetWindow();
                this.windows[i].GetComponent<windowAuto>().enabled = false;
            }
        }
        if (hole1 != null)
        {
            hole1.GetComponent<windowAuto>().ResetWindow();
            hole1.GetComponent<windowAuto>().enabled = false;
        }
        if (hole2 != null)
        {
            hole2.GetComponent<windowAuto>().ResetWindow();
            hole2.GetComponent<windowAuto>().enabled = false;
        }
    }

    public void delayedInitStars()
    {
        this.score.GetComponent<score>().initStars();
    }

    public void closeCrossPromotion()
    {
        StartCoroutine(crossPromotion.GetComponent<CrossPromotion>().hideCrossPromotion());
    }

    public void showCrossPromotion()
    {
		if (lastLevelCompleted >= 13) {
			StartCoroutine (crossPromotion.GetComponent<CrossPromotion> ().showCrossPromotion ());
		}
    }
}
