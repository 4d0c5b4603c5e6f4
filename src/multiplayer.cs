/*
 * Runs a two-player match in which each side has its own windows, score object, friend pool, role
 * quotas and special-character flags, and each public method takes a player number of 1 or 2 to
 * pick a side. OnEnable resets all per-match state and calls StartGame. PlayerReady waits for both
 * players, then prepareLevel switches the windows on. nextDress clears the scores and schedules
 * prepareLevel again. MatchFinish tears the match down and either restarts it through OnEnable or
 * deactivates the view. The monkey and flash characters drive timed coroutine chains, window speed
 * and the flash song in musicController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class multiplayer : MonoBehaviour
{

    //Multiplayer related public
    [Header("Multiplayer external elements")]

    public GameObject p1Score;
    public GameObject p2Score;

    /// <summary>
    /// Parallel arrays whose index i is handled together in every loop here. Each loop runs to
    /// p1Windows.Length and uses only the first totalWindows entries, so p2Windows must be at least
    /// as long as that range.
    /// </summary>
    public GameObject[] p1Windows;
    public GameObject[] p2Windows;

    public GameObject library;
    public GameObject musiccontroller;
    public GameObject CurtainL;
    public GameObject CurtainR;

    public GameObject retryPop;

    public GameObject multiplayerView;

    public WindowReadyMP p1WindowReady;
    public WindowReadyMP p2WindowReady;

    public GameObject p1Screen;
    public GameObject p2Screen;
    public GameObject p1CostumesScreen;
    public GameObject p2CostumesScreen;

    public Button p1ReadyButton;
    public Button p2ReadyButton;

    //Game behavior parameters
    [Header("Multiplayer parameters")]

    public int totalWindows;

    public float timeOnAirMin;
    public float timeOnAirMax;

    public bool randomFriendsMode;
    public bool randomThingsLibraryMode;
    public bool hideMode;
    public bool randomThingsMode;

    /// <summary>
    /// Each enabled flag adds one accessory category to randomExtraThing and its Top and Low
    /// variants.
    /// </summary>
    public bool hats;
    public bool sunglasses;
    public bool moustache;
    public bool bowtie;
    public bool diadem;
    public bool nose;
    public bool wig;
    public bool badFlash;
    public bool badMonkey;


    //Game parameters
    [Header("Game parameters")]

    public bool running;
    public bool roundInProgress;
    public bool timeFinished;
    /// <summary>
    /// Incremented by Update each time a new round starts; OnEnable does not reset it.
    /// </summary>
    public int round;
    public float count;
    public float fill;
    public float timeMultiplier = 1f;

    public int currentDress;
    public int totalDress;
    public int level;
    public int currentLevel;

    /// <summary>
    /// Per-player quotas: randomWindows hands out at most totalWinners winner roles and totalExtras
    /// extra roles at a time, counting them in the current fields below, and winnerHide and
    /// extraHide give them back.
    /// </summary>
    public int totalWinners;
    public int totalExtras;
    public int currentWinners_p1;
    public int currentExtras_p1;
    public int currentWinners_p2;
    public int currentExtras_p2;

    //Random elements
    [Header("Random elements")]

    public GameObject friend;
    public GameObject p1_thingWinner;
    public GameObject p1_thingWinnerTop;
    public GameObject p1_thingWinnerLow;

    public GameObject p2_thingWinner;
    public GameObject p2_thingWinnerTop;
    public GameObject p2_thingWinnerLow;

    public GameObject thingsGroup;

    public int winnerPosition;
    public int extraPosition1;
    public int extraPosition2;

    public int randomNumberForFlash;
    public int randomNumberForMonkey;

    private List<int> numberList = new List<int>();
    /// <summary>
    /// Pools that RandomWindowFriend draws from without replacement; they are refilled from the
    /// library when empty.
    /// </summary>
    private List<GameObject> p1_friendsList = new List<GameObject>();
    private List<GameObject> p2_friendsList = new List<GameObject>();

    public List<GameObject> extraThings = new List<GameObject>();

    public GameObject[] librarySelected;
    public GameObject randomThingHigh;
    public GameObject extraThing1High;
    public GameObject extraThing2High;

    public GameObject randomThingMedium;
    public GameObject extraThing1Medium;
    public GameObject extraThing2Medium;

    public GameObject randomThingLow;
    public GameObject extraThing1Low;
    public GameObject extraThing2Low;

    public baul trunk_1;
    public baul trunk_2;
    public baul trunk_3;

    public bool isTwoItemsp1 = false;
    public bool isTwoItemsp2 = false;

    /// <summary>
    /// Set once the monkey or flash has been handed to that player. OnEnable clears them and
    /// nothing else here does, so each appears at most once per match per player.
    /// </summary>
    public bool p1_monkey_visible = false;
    public bool p1_flash_visible = false;

    public bool p2_monkey_visible = false;
    public bool p2_flash_visible = false;


    public bool p1Ready;
    public bool p2Ready;

    /// <summary>
    /// These track which players are in flash mode, so the flash song fades only when neither is.
    /// </summary>
    private bool p1flashMusicIsOn = false;
    private bool p2flashMusicIsOn = false;

    /// <summary>
    /// matchFinished blocks prepareLevel, nextDress and a second MatchFinish until OnEnable clears
    /// it. dressFinished keeps nextDress from running twice before prepareLevel clears it.
    /// </summary>
    public bool matchFinished;
    public bool dressFinished;

    public viewcontroller viewController;

    /// <summary>
    /// Hides the retry popup and leaves running off until StartGame sets it.
    /// </summary>
    void Awake()
    {

        running = false;
        retryPop.SetActive(false);

    }


    /// <summary>
    /// Runs on every activation and again through Invoke at the end of a finished match, so it must
    /// clear everything left from the previous match. The friend pools are cleared before StartGame
    /// appends the library friends; otherwise each restart would duplicate them.
    /// </summary>
    void OnEnable()
    {
        p1_friendsList.Clear();
        p2_friendsList.Clear();

        p1Ready = false;
        p2Ready = false;

        currentExtras_p1 = 0;
        currentExtras_p2 = 0;
        currentWinners_p1 = 0;
        currentWinners_p2 = 0;

        p1_monkey_visible = false;
        p1_flash_visible = false;

        p2_monkey_visible = false;
        p2_flash_visible = false;

        p1flashMusicIsOn = false;
        p2flashMusicIsOn = false;

        isTwoItemsp1 = false;
        isTwoItemsp2 = false;

        currentDress = 0;

        matchFinished = false;
        dressFinished = false;

        p1_thingWinner = null;
        p1_thingWinnerTop = null;
        p1_thingWinnerLow = null;
        p2_thingWinner = null;
        p2_thingWinnerTop = null;
        p2_thingWinnerLow = null;

        p1ReadyButton.enabled = true;
        p2ReadyButton.enabled = true;

        StartGame();

    }

    /// <summary>
    /// Starts a new round whenever running is on and no round is active. endRound clears
    /// roundInProgress, so the next frame increments round again.
    /// </summary>
    void Update()
    {

        if (running && roundInProgress == false)
        {

            roundInProgress = true;
            round++;
        }

    }

    /// <summary>
    /// Fills both pools with the full friend list and, one second later, lets the ready screens
    /// pick their characters.
    /// </summary>
    public void StartGame()
    {

        running = true;
        Invoke("PrepareWindowReadyFriends", 1f);
        p1_friendsList.AddRange(library.GetComponent<library>().friends);
        p2_friendsList.AddRange(library.GetComponent<library>().friends);

    }

    /// <summary>
    /// Skipped once the match is finished. newRandomThing(0) goes to player 1's score with 0 passed
    /// through as the player. The quotas restart at zero and the windows are switched on one second
    /// later.
    /// </summary>
    public void prepareLevel()
    {

        if (!matchFinished)
        {
            newRandomThing(0);

            currentExtras_p1 = 0;
            currentExtras_p2 = 0;
            currentWinners_p1 = 0;
            currentWinners_p2 = 0;

            Invoke("ActivateAllWIndows", 1f);

            dressFinished = false;
            running = true;
        }
    }
    /// <summary>
    /// Enables only the first totalWindows window scripts of each side; windows past that index are
    /// left as they are.
    /// </summary>
    void ActivateAllWIndows()
    {

        for (int i = 0; i < p1Windows.Length; i++)
        {
            if (i < totalWindows)
            {
                p1Windows[i].GetComponent<windowMultiplayer>().enabled = true;
                p2Windows[i].GetComponent<windowMultiplayer>().enabled = true;
            }
        }

    }


    /// <summary>
    /// Player 1's ready window picks first with no argument, and its pick is passed into player 2's
    /// call.
    /// </summary>
    public void PrepareWindowReadyFriends()
    {

        GameObject randomFriend1 = p1WindowReady.RandomFriend(null);
        p2WindowReady.RandomFriend(randomFriend1);

    }



    /// <summary>
    /// Players 0 and 1 both go to player 1's score, with the number forwarded unchanged. Any number
    /// other than 0, 1 or 2 does nothing.
    /// </summary>
    public void newRandomThing(int player)
    {

        if (player == 1 || player == 0)
        {

            p1Score.GetComponent<scoreMultiplayer>().ShowItemDelayed(0f, false, player);
        }
        else if (player == 2)
        {

            p2Score.GetComponent<scoreMultiplayer>().ShowItemDelayed(0f, false, player);
        }
    }

    /// <summary>
    /// Any player number other than 1 refills player 2's pool. AddRange appends, so this is only
    /// called on an empty pool.
    /// </summary>
    private void RefillFriendsList(int player)
    {

        if (player == 1)
        {
            p1_friendsList.AddRange(library.GetComponent<library>().friends);

        }
        else
        {
            p2_friendsList.AddRange(library.GetComponent<library>().friends);

        }
    }

    /// <summary>
    /// Puts a friend back into a player's pool so it can be drawn again; any number but 1 means
    /// player 2. Nothing checks for duplicates.
    /// </summary>
    public void ReturnFriendToList(GameObject friend, int player)
    {

        if (player == 1)
        {
            p1_friendsList.Add(friend);

        }
        else
        {
            p2_friendsList.Add(friend);

        }

    }

    /// <summary>
    /// Draws a friend for one of a player's windows. The monkey comes first and the flash second,
    /// each only if its trunk is unlocked and it has not yet appeared for this player; otherwise
    /// the pick is uniform from the pool. Example: with both trunks unlocked, the first call
    /// returns the monkey, the second the flash, and later calls draw from the pool.
    /// </summary>
    public GameObject RandomWindowFriend(int player)
    {

        GameObject friend = null;

        if (player == 1)
        {

            // On refill, friends already shown in this player's windows are removed so no friend
            // sits in two windows at once. If those removals empty the pool, the index below is
            // out of range and throws.
            if (p1_friendsList.Count == 0)
            {
                RefillFriendsList(player);

                foreach (GameObject window in p1Windows)
                {
                    if (window != null)
                    {
                        p1_friendsList.Remove(window.GetComponent<windowMultiplayer>().friend);
                    }

                }
            }

            if (trunk_2.unlocked && p1_monkey_visible == false)
            {

                friend = library.GetComponent<library>().badMonkey;
                p1_monkey_visible = true;
            }

            if (trunk_3.unlocked && friend == null && p1_flash_visible == false)
            {

                friend = library.GetComponent<library>().badFlash;
                p1_flash_visible = true;
            }

            if (friend == null)
            {

                // Integer Random.Range excludes the upper bound, so the index is 0 to Count - 1.
                friend = p1_friendsList[Random.Range(0, p1_friendsList.Count)];


            }

            // Removes the pick so it is not drawn again until the pool is refilled or the friend
            // is returned. If the pick is not in the pool, nothing is removed.
            p1_friendsList.Remove(friend);

        }
        else
        {

            // Same steps as above for player 2, used for any number other than 1.
            if (p2_friendsList.Count == 0)
            {
                RefillFriendsList(player);

                foreach (GameObject window in p2Windows)
                {
                    if (window != null)
                    {
                        p2_friendsList.Remove(window.GetComponent<windowMultiplayer>().friend);
                    }
                }
            }

            if (trunk_2.unlocked && p2_monkey_visible == false)
            {

                friend = library.GetComponent<library>().badMonkey;
                p2_monkey_visible = true;
            }

            if (trunk_3.unlocked && friend == null && p2_flash_visible == false)
            {

                friend = library.GetComponent<library>().badFlash;
                p2_flash_visible = true;
            }

            if (friend == null)
            {

                friend = p2_friendsList[Random.Range(0, p2_friendsList.Count)];


            }

            p2_friendsList.Remove(friend);
        }

        return friend;
    }

    /// <summary>
    /// Takes one random item from each enabled category and then picks among those, so each enabled
    /// category is equally likely whatever its size. Example: with hats (10 items) and wig (2
    /// items) on, each category has a 1 in 2 chance, so one hat is 1 in 20 and one wig 1 in 4. With
    /// every flag off the list is empty and the final index throws.
    /// </summary>
    public GameObject randomExtraThing()
    {

        List<GameObject> things = new List<GameObject>();

        if (hats)
        {
            things.Add(library.GetComponent<library>().hats[Random.Range(0, library.GetComponent<library>().hats.Length)]);

        }
        if (sunglasses)
        {
            things.Add(library.GetComponent<library>().sunglasses[Random.Range(0, library.GetComponent<library>().sunglasses.Length)]);

        }
        if (moustache)
        {
            things.Add(library.GetComponent<library>().moustache[Random.Range(0, library.GetComponent<library>().moustache.Length)]);
        }
        if (bowtie)
        {
            things.Add(library.GetComponent<library>().bowtie[Random.Range(0, library.GetComponent<library>().bowtie.Length)]);

        }
        if (diadem)
        {
            things.Add(library.GetComponent<library>().diadem[Random.Range(0, library.GetComponent<library>().diadem.Length)]);

        }
        if (nose)
        {
            things.Add(library.GetComponent<library>().nose[Random.Range(0, library.GetComponent<library>().nose.Length)]);

        }
        if (wig)
        {
            things.Add(library.GetComponent<library>().wig[Random.Range(0, library.GetComponent<library>().wig.Length)]);
        }

        return things[Random.Range(0, things.Count)];
    }


    /// <summary>
    /// Same scheme restricted to hats, diadem and wig; at least one of those three must be on.
    /// </summary>
    public GameObject randomExtraThingTop()
    {

        List<GameObject> things = new List<GameObject>();

        if (hats)
        {
            things.Add(library.GetComponent<library>().hats[Random.Range(0, library.GetComponent<library>().hats.Length)]);

        }
        if (diadem)
        {
            things.Add(library.GetComponent<library>().diadem[Random.Range(0, library.GetComponent<library>().diadem.Length)]);

        }
        if (wig)
        {
            things.Add(library.GetComponent<library>().wig[Random.Range(0, library.GetComponent<library>().wig.Length)]);
        }

        return things[Random.Range(0, things.Count)];
    }

    /// <summary>
    /// Same scheme restricted to sunglasses, moustache, bowtie and nose; at least one of them must
    /// be on.
    /// </summary>
    public GameObject randomExtraThingLow()
    {

        List<GameObject> things = new List<GameObject>();

        if (sunglasses)
        {
            things.Add(library.GetComponent<library>().sunglasses[Random.Range(0, library.GetComponent<library>().sunglasses.Length)]);

        }
        if (moustache)
        {
            things.Add(library.GetComponent<library>().moustache[Random.Range(0, library.GetComponent<library>().moustache.Length)]);
        }
        if (bowtie)
        {
            things.Add(library.GetComponent<library>().bowtie[Random.Range(0, library.GetComponent<library>().bowtie.Length)]);

        }
        if (nose)
        {
            things.Add(library.GetComponent<library>().nose[Random.Range(0, library.GetComponent<library>().nose.Length)]);

        }

        return things[Random.Range(0, things.Count)];
    }


    /// <summary>
    /// Vibrates the device, disables the colliders on the player's active windows so none can be
    /// touched, and notifies each window. It then starts the chain HideMonkeyItem, ShowScoreMonkey,
    /// HideScoreMonkey, whose waits of 0, 1 and 3 seconds add up to the 4-second delay passed to
    /// ShowItemDelayed. Only players 1 and 2 have any effect.
    /// </summary>
    public void monkeyTouched(int player)
    {

        Handheld.Vibrate();

        if (player == 1)
        {

            for (int i = 0; i < p1Windows.Length; i++)
            {
                if (i < totalWindows)
                {
                    p1Windows[i].GetComponent<BoxCollider>().enabled = false;
                    p1Windows[i].GetComponent<windowMultiplayer>().MonkeyTouched();
                }
            }

            p1Score.GetComponent<scoreMultiplayer>().ShowItemDelayed(4f, true, 1);

            // Started by name with one argument, which the string overload of StartCoroutine
            // allows; StopCoroutine with the same name can end it.
            StartCoroutine("HideMonkeyItem", 1);


        }

        if (player == 2)
        {
            for (int i = 0; i < p2Windows.Length; i++)
            {
                if (i < totalWindows)
                {
                    p2Windows[i].GetComponent<BoxCollider>().enabled = false;
                    p2Windows[i].GetComponent<windowMultiplayer>().MonkeyTouched();
                }
            }

            p2Score.GetComponent<scoreMultiplayer>().ShowItemDelayed(4f, true, 2);
            StartCoroutine("HideMonkeyItem", 2);


        }

    }

    /// <summary>
    /// Clears the player's shown item, sets the score value to 0 and redraws its bar before the
    /// monkey appears on the score panel.
    /// </summary>
    IEnumerator HideMonkeyItem(int player)
    {

        yield return new WaitForSeconds(0f);

        if (player == 1)
        {

            p1Score.GetComponent<scoreMultiplayer>().hideItem();
            p1Score.GetComponent<scoreMultiplayer>().value = 0;
            p1Score.GetComponent<scoreMultiplayer>().ChangeProgressBar("score");
            StartCoroutine("ShowScoreMonkey", 1);

        }
        else if (player == 2)
        {

            p2Score.GetComponent<scoreMultiplayer>().hideItem();
            p2Score.GetComponent<scoreMultiplayer>().value = 0;
            p2Score.GetComponent<scoreMultiplayer>().ChangeProgressBar("score");
            StartCoroutine("ShowScoreMonkey", 2);
        }
    }

    IEnumerator ShowScoreMonkey(int player)
    {
        yield return new WaitForSeconds(1f);


        if (player == 1)
        {
            p1Score.GetComponent<scoreMultiplayer>().monkey.SetActive(true);
            p1Score.GetComponent<scoreMultiplayer>().monkey.GetComponentInChildren<Animator>().Play("character_Special_monkey");

            StartCoroutine("HideScoreMonkey", 1);
        }
        else if (player == 2)
        {
            p2Score.GetComponent<scoreMultiplayer>().monkey.SetActive(true);
            p2Score.GetComponent<scoreMultiplayer>().monkey.GetComponentInChildren<Animator>().Play("character_Special_monkey");

            StartCoroutine("HideScoreMonkey", 2);
        }
    }

    /// <summary>
    /// Removes the monkey after its three-second animation and sets the player's winner count to 0,
    /// which frees every winner slot in randomWindows.
    /// </summary>
    IEnumerator HideScoreMonkey(int player)
    {

        yield return new WaitForSeconds(3f);

        if (player == 1)
        {
            p1Score.GetComponent<scoreMultiplayer>().monkey.SetActive(false);
            currentWinners_p1 = 0;

        }
        else if (player == 2)
        {
            p2Score.GetComponent<scoreMultiplayer>().monkey.SetActive(false);
            currentWinners_p2 = 0;

        }
    }

    /// <summary>
    /// Closes the current round. Clearing roundInProgress lets Update start the next round and
    /// increment round; count and fill start over at 0 and 1.
    /// </summary>
    public void endRound()
    {

        timeFinished = false;
        roundInProgress = false;
        count = 0;
        fill = 1f;

    }

    /// <summary>
    /// Sets stop_hiding and finished_dress on both sides' active windows; the window scripts stay
    /// enabled.
    /// </summary>
    public void FinishedDress()
    {
        for (int i = 0; i < p1Windows.Length; i++)
        {
            if (i < totalWindows)
            {
                p1Windows[i].GetComponent<windowMultiplayer>().stop_hiding = true;
                p1Windows[i].GetComponent<windowMultiplayer>().finished_dress = true;

                p2Windows[i].GetComponent<windowMultiplayer>().stop_hiding = true;
                p2Windows[i].GetComponent<windowMultiplayer>().finished_dress = true;

            }
        }
    }
    /// <summary>
    /// Ends the current dress once. Running goes off, both scores are zeroed with their bars
    /// redrawn and items hidden, and prepareLevel runs 2.5 seconds later, clearing dressFinished
    /// and setting running again. Further calls in that interval, or after the match is finished,
    /// do nothing.
    /// </summary>
    public void nextDress()
    {
        if (!dressFinished && !matchFinished)
        {
            running = false;
            dressFinished = true;

            p1Score.GetComponent<scoreMultiplayer>().value = 0;
            p1Score.GetComponent<scoreMultiplayer>().ChangeProgressBar("score");
            p1Score.GetComponent<scoreMultiplayer>().hideItem();

            p2Score.GetComponent<scoreMultiplayer>().value = 0;
            p2Score.GetComponent<scoreMultiplayer>().ChangeProgressBar("score");
            p2Score.GetComponent<scoreMultiplayer>().hideItem();

            Invoke("prepareLevel", 2.5f);
        }

    }

    /// <summary>
    /// Assigns a role to a window: winner while the player is under the winner quota, else extra
    /// while under the extra quota, else normal. Example: with totalWinners 1 and totalExtras 2,
    /// successive calls return winner, extra, extra, then normal until winnerHide or extraHide
    /// frees a slot. Player numbers other than 1 and 2 get normal and change no count.
    /// </summary>
    public string randomWindows(int player)
    {
        string type = "normal";

        if (player == 1)
        {

            if (totalWinners > currentWinners_p1)
            {
                type = "winner";
                currentWinners_p1++;
            }


            if (totalExtras > currentExtras_p1 && type == "normal")
            {
                type = "extra";
                currentExtras_p1++;
            }

        }

        if (player == 2)
        {

            if (totalWinners > currentWinners_p2)
            {
                type = "winner";
                currentWinners_p2++;
            }


            if (totalExtras > currentExtras_p2 && type == "normal")
            {
                type = "extra";
                currentExtras_p2++;
            }
        }

        return type;
    }

    /// <summary>
    /// Frees one winner slot for the player; the count never drops below zero.
    /// </summary>
    public void winnerHide(int player)
    {

        if (player == 1)
        {
            if (currentWinners_p1 > 0)
            {
                currentWinners_p1--;
            }
        }

        if (player == 2)
        {
            if (currentWinners_p2 > 0)
            {
                currentWinners_p2--;
            }
        }

    }

    /// <summary>
    /// Frees one extra slot, floored at zero like winnerHide.
    /// </summary>
    public void extraHide(int player)
    {
        if (player == 1)
        {

            if (currentExtras_p1 > 0)
            {
                currentExtras_p1--;
            }
        }

        if (player == 2)
        {
            if (currentExtras_p2 > 0)
            {
                currentExtras_p2--;
            }
        }

    }

    /// <summary>
    /// Adds one point; any player number other than 1 scores for player 2.
    /// </summary>
    public void winnerTouched(int player)
    {
        if (player == 1)
        {
            p1Score.GetComponent<scoreMultiplayer>().increase(1);
        }
        else
        {
            p2Score.GetComponent<scoreMultiplayer>().increase(1);
        }
    }

    /// <summary>
    /// Takes one point away; any number other than 1 counts as player 2.
    /// </summary>
    public void wrongTouched(int player)
    {

        if (player == 1)
        {
            p1Score.GetComponent<scoreMultiplayer>().decrease(1);
        }
        else
        {
            p2Score.GetComponent<scoreMultiplayer>().decrease(1);
        }

    }

    /// <summary>
    /// Sets a multiplier of 5 on one side's active windows (player 2 for any number but 1) and
    /// switches the music to the flash song. The loop bound comes from p1Windows for both sides.
    /// </summary>
    public void AccelerateFlashWindows(int player)
    {
        for (int i = 0; i < p1Windows.Length; i++)
        {

            if (i < totalWindows)
            {
                if (player == 1)
                {
                    p1Windows[i].GetComponent<windowMultiplayer>().timeMultiplier = 5f;
                }
                else
                {
                    p2Windows[i].GetComponent<windowMultiplayer>().timeMultiplier = 5f;
                }
            }
        }

        speedUp(player);

    }

    /// <summary>
    /// Returns that side's windows to a multiplier of 1. The flash song fades only if the other
    /// player is not also in flash mode.
    /// </summary>
    public void NormalizeFlashWindows(int player)
    {

        for (int i = 0; i < p1Windows.Length; i++)
        {

            if (i < totalWindows)
            {
                if (player == 1)
                {
                    p1Windows[i].GetComponent<windowMultiplayer>().timeMultiplier = 1f;
                }
                else
                {
                    p2Windows[i].GetComponent<windowMultiplayer>().timeMultiplier = 1f;
                }
            }
        }

        speedNormal(player);

    }

    /// <summary>
    /// Stopping all music first also cancels musicController's pending playMusic call, so the
    /// random playlist does not cut in over the flash song.
    /// </summary>
    void speedUp(int player)
    {

        musiccontroller.GetComponent<musicController>().stopMusic();

        musiccontroller.GetComponent<musicController>().music = musiccontroller.GetComponent<musicController>().flashSong;
        musiccontroller.GetComponent<musicController>().flashSong.Play();

        if (player == 1)
        {
            p1flashMusicIsOn = true;
        }
        else
        {
            p2flashMusicIsOn = true;
        }

    }

    void speedNormal(int player)
    {

        if (player == 1)
        {
            p1flashMusicIsOn = false;
        }
        else
        {
            p2flashMusicIsOn = false;
        }

        // FlashFadeOut fades the flash song, and once it is silent musicController starts a new
        // random track.
        if (p1flashMusicIsOn == false && p2flashMusicIsOn == false)
        {
            musiccontroller.GetComponent<musicController>().FlashFadeOut();
        }

    }

    /// <summary>
    /// Marks a player ready. Once both are ready, it plays the start animation and calls
    /// prepareLevel after one second. Readiness is cleared only by OnEnable and MatchFinish.
    /// </summary>
    public void PlayerReady(int player)
    {

        if (player == 1)
        {
            p1Ready = true;
        }
        else if (player == 2)
        {
            p2Ready = true;
        }

        if (p1Ready && p2Ready)
        {

            multiplayerView.GetComponent<Animator>().Play("multiplayer-play");
            Invoke("prepareLevel", 1f);
        }

    }

    /// <summary>
    /// A coroutine that runs only when started with StartCoroutine; the matchFinished guard makes
    /// later starts do nothing until OnEnable clears it. After 2 seconds the windows are reset and
    /// disabled. A normal finish then waits 1 more second, plays the finish animation and reruns
    /// OnEnable a second later for a fresh match. A canceled one hides both player and costume
    /// screens and deactivates this object, so the next activation runs OnEnable.
    /// </summary>
    public IEnumerator MatchFinish(bool canceled = false)
    {

        if (!matchFinished)
        {
            matchFinished = true;
            p1Ready = false;
            p2Ready = false;
            p1Score.GetComponent<scoreMultiplayer>().Reset();
            p2Score.GetComponent<scoreMultiplayer>().Reset();

            yield return new WaitForSeconds(2f);

            for (int i = 0; i < p1Windows.Length; i++)
            {

                if (i < totalWindows)
                {

                    p1Windows[i].GetComponent<windowMultiplayer>().ResetWindow();
                    p2Windows[i].GetComponent<windowMultiplayer>().ResetWindow();

                    p1Windows[i].GetComponent<windowMultiplayer>().enabled = false;
                    p2Windows[i].GetComponent<windowMultiplayer>().enabled = false;
                }
            }

            if (!canceled)
            {
                yield return new WaitForSeconds(1f);

                multiplayerView.GetComponent<Animator>().Play("multiplayer-finish");
                p1Score.GetComponent<scoreMultiplayer>().ResetStars();
                p2Score.GetComponent<scoreMultiplayer>().ResetStars();


                Invoke("OnEnable", 1f);

            }
            else
            {

                p1Screen.SetActive(false);
                p2Screen.SetActive(false);
                p1CostumesScreen.SetActive(false);
                p2CostumesScreen.SetActive(false);

                this.gameObject.SetActive(false);
            }

        }

    }

    /// <summary>
    /// Resets and disables both sides' active windows at once, without MatchFinish's delays and
    /// without touching scores or flags.
    /// </summary>
    public void StopWindowCoroutines()
    {

        for (int i = 0; i < p1Windows.Length; i++)
        {
            if (i < totalWindows)
            {
                p1Windows[i].GetComponent<windowMultiplayer>().ResetWindow();
                p1Windows[i].GetComponent<windowMultiplayer>().enabled = false;
                p2Windows[i].GetComponent<windowMultiplayer>().ResetWindow();
                p2Windows[i].GetComponent<windowMultiplayer>().enabled = false;

            }
        }


    }



}
