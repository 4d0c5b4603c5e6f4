/*
 * Runs the single-player scoring panel. A score from 0 to 10 drives a progress-bar animation, and
 * reaching 10 lights the next star, plays particles and asks the gamecontroller component for the
 * next dress. showItem, which ShowItemDelayed schedules by name, copies the enabled costume
 * categories from that component. It then draws a random piece that avoids repeating the previous
 * one, instantiates it under the top, mid or low parent, and hands the matching library entry back
 * to the gamecontroller as the winner. hideItem and DestroyItems clear those clones, while
 * OnEnable and OnDisable reset score and items around each activation; initStars prepares the
 * stars that showNextStar then advances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour
{
	/// <summary>
	/// Current score. ChangeProgressBar appends it to an animation prefix, so each value reached
	/// needs a matching Animator state; increase acts only when it equals 10, and decrease does
	/// nothing at 0.
	/// </summary>
	public int value;
	/// <summary>
	/// Clones currently shown: showItem fills either thingHigh and thingLow or thingMedium, and
	/// DestroyItems destroys and nulls them.
	/// </summary>
	public GameObject thingHigh;
	public GameObject thingMedium;
	public GameObject thingLow;
	public GameObject gamecontroller;
    public ParticleSystem particles;
    public GameObject scoreParent;
    public GameObject monkey;
    public AudioSource showItemSound;
    public GameObject mid_item_parent;
    public GameObject top_item_parent;
    public GameObject low_item_parent;
    public Animator progress_bar_animator;
    public Animator objects_show_amimator;
    /// <summary>
    /// Holds two sets of arrays per category. The plain arrays (hats, nose and so on) fill most
    /// counting lists and are searched by GetCostume, while the obj_ arrays supply the prefabs the
    /// Choose methods instantiate.
    /// </summary>
    public library items_library;
    /// <summary>
    /// resetStars and initStars index these from 0 to 2, and showNextStar indexes stars by
    /// currentDress, so each array needs at least three entries.
    /// </summary>
    public GameObject[] stars;
    public GameObject[] starsBackground;
    /// <summary>
    /// When true, a showItem call outside level 5 sets the score back to 0; ShowItemDelayed
    /// overwrites it with its reset_score argument.
    /// </summary>
    bool reset = true;

    /// <summary>
    /// Last pick per slot. Each Choose method copies new into old before drawing and keeps drawing
    /// while the two are equal, which is how a repeat is avoided.
    /// </summary>
    private GameObject newTopItem;
    private GameObject oldTopItem;
    private GameObject newMidItem;
    private GameObject oldMidItem;
    private GameObject newLowItem;
    private GameObject oldLowItem;

    /// <summary>
    /// Category switches, overwritten from the gamecontroller component at the start of every
    /// showItem, so values set on this component are replaced then.
    /// </summary>
    public bool hats;
    public bool sunglasses;
    public bool moustache;
    public bool bowtie;
    public bool diadem;
    public bool nose;
    public bool wig;
    /// <summary>
    /// Index of the next star for showNextStar; only initStars sets it back to 0.
    /// </summary>
    private int currentDress;
    /// <summary>
    /// Per-category lists rebuilt by FillLists. The Choose methods use only their Count, as the
    /// exclusive upper bound for a random index into the matching obj_ array.
    /// </summary>
    List<GameObject> hats_list = new List<GameObject>();
    List<GameObject> nose_list = new List<GameObject>();
    List<GameObject> wig_list = new List<GameObject>();
    List<GameObject> diadem_list = new List<GameObject>();
    List<GameObject> sunglasses_list = new List<GameObject>();
    List<GameObject> moustache_list = new List<GameObject>();
    List<GameObject> bowtie_list = new List<GameObject>();

    /// <summary>
    /// Selects the two-slot layout (a top and a low item) over a single mid item in showItem;
    /// OnEnable sets it to false.
    /// </summary>
    public bool is_two_items;

    /// <summary>
    /// On activation at level 5, the bar is first shown at 4 (animation score+4). In every case the
    /// lists are then refilled and any leftover clones removed.
    /// </summary>
    void OnEnable()
	{

        if (gamecontroller.GetComponent<gamecontroller>().currentLevel == 5)
        {
            value = 4;
            reset = false;
            ChangeProgressBar("score+");
        }
        FillLists();
        is_two_items = false;
        // This runs after the level-5 block, so reset ends up true after every activation.
        reset = true;
        DestroyItems();

    }

    /// <summary>
    /// On deactivation the score returns to 0 with the score0 animation, items are destroyed at
    /// once rather than after the hide delay, and the monkey object is hidden.
    /// </summary>
    void OnDisable()
    {
        Reset();
        DestroyItems();
        monkey.SetActive(false);
    }

    /// <summary>
    /// Clearing first keeps repeated calls, including the one on every OnEnable, from duplicating
    /// entries.
    /// </summary>
    public void FillLists(){
        hats_list.Clear();
        nose_list.Clear();
        wig_list.Clear();
        diadem_list.Clear();
        sunglasses_list.Clear();
        moustache_list.Clear();
        bowtie_list.Clear();

        hats_list.AddRange(items_library.hats);
        nose_list.AddRange(items_library.nose);
        wig_list.AddRange(items_library.obj_wig);
        diadem_list.AddRange(items_library.diadem);
        sunglasses_list.AddRange(items_library.sunglasses);
        moustache_list.AddRange(items_library.moustache);
        bowtie_list.AddRange(items_library.bowtie);
    }
    /// <summary>
    /// Unlike OnEnable, this ignores the level-5 start value of 4 and always sets 0.
    /// </summary>
    public void Reset()
    {
        value = 0;
        ChangeProgressBar("score");
    }

    /// <summary>
    /// Adds to the score and replays the bar at the new value, e.g. 7 + 1 plays score+8.
    /// </summary>
    public void increase(int increase_amount)
    {
        value += increase_amount;
        ChangeProgressBar("score+");

        // Only an exact hit on 10 counts: 8 + 2 reaches 10 and advances the star and dress, while
        // 9 + 2 reaches 11 and does not.
        if (value == 10)
        {
            showNextStar();
            this.gamecontroller.GetComponent<gamecontroller>().nextDress();
            particles.Play();
        }
    }

    /// <summary>
    /// A score of exactly 0 is left alone and no animation plays; otherwise 3 minus 1 becomes 2 and
    /// plays score-2.
    /// </summary>
    public void decrease(int decrease_amount)
    {
        if (value == 0)
        {
            return;
        }
        value -= decrease_amount;
        Debug.Log("Points: " + (value));
        ChangeProgressBar("score-");
    }


    /// <summary>
    /// Builds the Animator state name by concatenation, e.g. prefix score- with value 6 gives
    /// score-6.
    /// </summary>
    public void ChangeProgressBar(string anim_prefix_name)
    {
        progress_bar_animator.Play(anim_prefix_name + value.ToString());
    }

    /// <summary>
    /// Both guards end the call when the component or its GameObject is inactive, which can be the
    /// case by the time the delayed Invoke from ShowItemDelayed fires.
    /// </summary>
    public void showItem() {
        if (!this.isActiveAndEnabled)
            return;
        if (!this.enabled) {
            return;
        }

        // The flags must be copied before the Choose methods run, since those read these fields
        // directly.
        hats = this.gamecontroller.GetComponent<gamecontroller>().hats;
        sunglasses = this.gamecontroller.GetComponent<gamecontroller>().sunglasses;
        moustache = this.gamecontroller.GetComponent<gamecontroller>().moustache;
        bowtie = this.gamecontroller.GetComponent<gamecontroller>().bowtie;
        diadem = this.gamecontroller.GetComponent<gamecontroller>().diadem;
        nose = this.gamecontroller.GetComponent<gamecontroller>().nose;
        wig = this.gamecontroller.GetComponent<gamecontroller>().wig;

        // The winner fields on gamecontroller receive the plain-library entry found by GetCostume,
        // not the clone just instantiated.
        if (is_two_items)
        {
            thingHigh = Instantiate(ChooseTopItem(), top_item_parent.transform);
            thingLow = Instantiate(ChooseLowItem(), low_item_parent.transform);
            this.gamecontroller.GetComponent<gamecontroller>().thingWinnerTop = GetCostume(thingHigh);
            this.gamecontroller.GetComponent<gamecontroller>().thingWinnerLow = GetCostume(thingLow);
        }
        else{
            thingMedium = Instantiate(ChooseMidItem(), mid_item_parent.transform);
            this.gamecontroller.GetComponent<gamecontroller>().thingWinner = GetCostume(thingMedium);
        }

        objects_show_amimator.Play("objects-show");

        // Score handling comes after the items appear. Level 5 always restarts the bar at 4, other
        // levels restart at 0 only when reset is true, and otherwise the score carries over.
        if (gamecontroller.GetComponent<gamecontroller>().currentLevel == 5)
        {
            value = 4;
            ChangeProgressBar("score+");
        }
        else if (reset)
        {
            value = 0;
            ChangeProgressBar("score");
        }

        showItemSound.Play();
    }

    /// <summary>
    /// Stores reset_score for showItem to read, then schedules it. Invoke calls by method name, so
    /// the string must match the method name.
    /// </summary>
    public void ShowItemDelayed(float delay_time, bool reset_score) {
        reset = reset_score;
        Invoke("showItem", delay_time);
    }

    /// <summary>
    /// Starts the hide animation and leaves the clones in place for 1.1 seconds before DestroyItems
    /// removes them.
    /// </summary>
    public void hideItem()
    {
        objects_show_amimator.Play("objects-hide");
        Invoke("DestroyItems", 1.1f);
    }

    /// <summary>
    /// Destroys the tracked clones and clears their fields, then also removes the first child of
    /// each parent, which reaches objects there that the fields no longer reference.
    /// </summary>
    public void DestroyItems()
    {

        if (thingHigh != null)
        {
            Destroy(thingHigh);
            thingHigh = null;
        }

        if (thingMedium != null)
        {
            Destroy(thingMedium);
            thingMedium = null;

        }

        if (thingLow != null)
        {
            Destroy(thingLow);
            thingLow = null;
        }

        // Destroy takes effect at the end of the frame, so childCount still counts clones
        // destroyed just above, and GetChild(0) may be that same clone; only one child per parent
        // is removed here.
        if (top_item_parent.transform.childCount > 0)
        {
            Destroy(top_item_parent.transform.GetChild(0).gameObject);
        }

        if (mid_item_parent.transform.childCount > 0)
        {
            Destroy(mid_item_parent.transform.GetChild(0).gameObject);
        }

        if (low_item_parent.transform.childCount > 0)
        {
            Destroy(low_item_parent.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// This picks a random enabled category and a random piece within it. It repeats until the
    /// result differs from the previous pick, so the same target is never shown twice in a row,
    /// unless the enabled categories hold a single piece between them: that one is drawn once and
    /// kept. With no category enabled, itemList is empty and the index call throws.
    /// </summary>
    private GameObject ChooseMidItem()
    {
        // When the component is inactive, nothing is drawn and the previous pick is returned,
        // which is null before the first pick.
        if (this.isActiveAndEnabled)
        {

            List<GameObject> itemList = new List<GameObject>();

            // Copying first makes old and new equal, so the loop below runs at least once.
            oldMidItem = newMidItem;

            // Counts the pieces across enabled categories, e.g. hats on with 3 entries and wig on
            // with 2 gives 5.
            int pieces = (hats ? hats_list.Count : 0) + (sunglasses ? sunglasses_list.Count : 0) + (moustache ? moustache_list.Count : 0)
                + (bowtie ? bowtie_list.Count : 0) + (diadem ? diadem_list.Count : 0) + (nose ? nose_list.Count : 0) + (wig ? wig_list.Count : 0);

            // itemList is not cleared between passes, so each retry adds one fresh candidate per
            // enabled category to those already drawn, and the pick is made from all of them.
            while (oldMidItem == newMidItem && (pieces > 1 || itemList.Count == 0))
            {

                if (hats)
                {
                    // The bound comes from hats_list but indexes obj_hats, so obj_hats needs at
                    // least as many entries as hats_list; the same pairing holds for every
                    // category below.
                    itemList.Add(items_library.obj_hats[UnityEngine.Random.Range(0, hats_list.Count)]);
                }

                if (sunglasses)
                {
                    itemList.Add(items_library.obj_sunglasses[UnityEngine.Random.Range(0, sunglasses_list.Count)]);
                }

                if (moustache)
                {
                    itemList.Add(items_library.obj_moustache[UnityEngine.Random.Range(0, moustache_list.Count)]);
                }

                if (bowtie)
                {
                    itemList.Add(items_library.obj_bowtie[UnityEngine.Random.Range(0, bowtie_list.Count)]);
                }

                if (diadem)
                {
                    itemList.Add(items_library.obj_diadem[UnityEngine.Random.Range(0, diadem_list.Count)]);
                }

                if (nose)
                {
                    itemList.Add(items_library.obj_nose[UnityEngine.Random.Range(0, nose_list.Count)]);
                }

                if (wig)
                {
                    itemList.Add(items_library.obj_wig[UnityEngine.Random.Range(0, wig_list.Count)]);
                }


                // With hats and wig enabled, the first pass holds two candidates and the second
                // four, and so on until a pick differs from the previous item.
                newMidItem = itemList[UnityEngine.Random.Range(0, itemList.Count)];

            }
        }

        return newMidItem;
    }

    /// <summary>
    /// Same repeat-avoiding draw as ChooseMidItem, limited to hats, diadem and wig and tracked by
    /// its own old and new top fields.
    /// </summary>
    GameObject ChooseTopItem()
    {
        if (this.isActiveAndEnabled)
        {

            List<GameObject> itemList = new List<GameObject>();
            oldTopItem = newTopItem;
            int pieces = (hats ? hats_list.Count : 0) + (diadem ? diadem_list.Count : 0) + (wig ? wig_list.Count : 0);
            while (oldTopItem == newTopItem && (pieces > 1 || itemList.Count == 0))
            {

                if (hats)
                {
                    itemList.Add(items_library.obj_hats[UnityEngine.Random.Range(0, hats_list.Count)]);
                }

                if (diadem)
                {
                    itemList.Add(items_library.obj_diadem[UnityEngine.Random.Range(0, diadem_list.Count)]);
                }

                if (wig)
                {
                    itemList.Add(items_library.obj_wig[UnityEngine.Random.Range(0, wig_list.Count)]);
                }

                newTopItem = itemList[UnityEngine.Random.Range(0, itemList.Count)];
            }
        }
        return newTopItem;
    }

    /// <summary>
    /// Same draw for the low slot, over sunglasses, moustache, bowtie and nose, tracked by its own
    /// old and new low fields.
    /// </summary>
    GameObject ChooseLowItem()
    {
        if (this.isActiveAndEnabled)
        {
            List<GameObject> itemList = new List<GameObject>();
            oldLowItem = newLowItem;
            int pieces = (sunglasses ? sunglasses_list.Count : 0) + (moustache ? moustache_list.Count : 0) + (bowtie ? bowtie_list.Count : 0) + (nose ? nose_list.Count : 0);
            while (oldLowItem == newLowItem && (pieces > 1 || itemList.Count == 0))
            {
                if (sunglasses)
                {
                    itemList.Add(items_library.obj_sunglasses[UnityEngine.Random.Range(0, sunglasses_list.Count)]);
                }

                if (moustache)
                {
                    itemList.Add(items_library.obj_moustache[UnityEngine.Random.Range(0, moustache_list.Count)]);
                }

                if (bowtie)
                {
                    itemList.Add(items_library.obj_bowtie[UnityEngine.Random.Range(0, bowtie_list.Count)]);
                }

                if (nose)
                {
                    itemList.Add(items_library.obj_nose[UnityEngine.Random.Range(0, nose_list.Count)]);
                }
                newLowItem = itemList[UnityEngine.Random.Range(0, itemList.Count)];
            }
        }
        return newLowItem;
    }

    /// <summary>
    /// Maps a shown clone back to its entry in the plain library array of the category named by the
    /// clone's tag. The first entry whose name contains the derived name wins, so a name contained
    /// in another matches whichever comes first in the array. The entry found gets the clone's tag
    /// written onto it. An unrecognised tag or a failed match returns null, which showItem stores
    /// as the winner unchanged.
    /// </summary>
    GameObject GetCostume(GameObject costume) {
        GameObject newThing = null;
        string costumeName = GetCostumeName(costume);

        if (costume.CompareTag("hat")) {
            foreach (GameObject hat in items_library.hats)
            {
                if (hat.name.Contains(costumeName))
                {
                    newThing = hat;
                    newThing.tag = costume.tag;
                    break;
                }
            }
        }
        else if (costume.CompareTag("sunglasses")) 
        {
            foreach (GameObject sunglasses in items_library.sunglasses)
            {
                if (sunglasses.name.Contains(costumeName))
                {
                    newThing = sunglasses;
                    newThing.tag = costume.tag;

                    break;
                }
            }
        }
        else if (costume.CompareTag("moustache")) 
        {
            foreach (GameObject moustache in items_library.moustache)
            {
                if (moustache.name.Contains(costumeName))
                {
                    newThing = moustache;
                    newThing.tag = costume.tag;

                    break;
                }
            }
        }
        else if (costume.CompareTag("bowtie")) 
        {
            foreach (GameObject bowtie in items_library.bowtie)
            {
                if (bowtie.name.Contains(costumeName))
                {
                    newThing = bowtie;
                    newThing.tag = costume.tag;

                    break;
                }
            }
        }
        else if (costume.CompareTag("diadem")) 
        {
            foreach (GameObject diadem in items_library.diadem)
            {
                if (diadem.name.Contains(costumeName))
                {
                    newThing = diadem;
                    newThing.tag = costume.tag;

                    break;
                }
            }
        }
        else if (costume.CompareTag("nose")) 
        {
            foreach (GameObject nose in items_library.nose)
            {
                if (nose.name.Contains(costumeName))
                {
                    newThing = nose;
                    newThing.tag = costume.tag;

                    break;
                }
            }
        }
        else if (costume.CompareTag("wig")) 
        {
            // Wigs are matched against items_library.wig, while wig_list is filled from obj_wig.
            foreach (GameObject wig in items_library.wig)
            {
                if (wig.name.Contains(costumeName))
                {
                    newThing = wig;
                    newThing.tag = costume.tag;
                    break;
                }
            }
        }

        return newThing;
    }

    /// <summary>
    /// Derives the lookup name by dropping the first seven characters and the (Clone) suffix Unity
    /// adds on Instantiate. A 15-character name ending in (Clone) leaves just its eighth character,
    /// and a name shorter than seven characters makes Substring throw.
    /// </summary>
    string GetCostumeName(GameObject costume)
    {
        string costumeName;
        costumeName = costume.name.Substring(7);
        costumeName = costumeName.Replace("(Clone)", string.Empty);
        return costumeName;
    }

    /// <summary>
    /// Removes a piece from the list for its tag. A shorter list narrows the random index in the
    /// Choose methods to the first Count entries of the obj_ array and lowers their pieces total.
    /// Unrecognised tags change nothing.
    /// </summary>
    void RemoveFromList(GameObject costumeObject) {
        if (costumeObject.CompareTag("hat")) 
        {
            hats_list.Remove(costumeObject);
        }
        else if (costumeObject.CompareTag("sunglasses")) 
        {
            sunglasses_list.Remove(costumeObject);
        }
        else if (costumeObject.CompareTag("moustache")) 
        {
            moustache_list.Remove(costumeObject);
        }
        else if (costumeObject.CompareTag("bowtie"))
        {
            bowtie_list.Remove(costumeObject);
        }            
        else if (costumeObject.CompareTag("diadem"))
        {
            diadem_list.Remove(costumeObject);
        }
        else if (costumeObject.CompareTag("nose"))
        {
            nose_list.Remove(costumeObject);
        }
        else if (costumeObject.CompareTag("wig"))
        {
            wig_list.Remove(costumeObject);
        }
    }

    /// <summary>
    /// Hides the first three stars and backgrounds without touching currentDress.
    /// </summary>
    public void resetStars() {
        for (int i = 0; i < 3; i++) {
            starsBackground[i].SetActive(false);            
            stars[i].SetActive(false);            
        }
    }

    /// <summary>
    /// Prepares stars for a round of totalDress dresses: all three slots are hidden, then one
    /// background per dress is shown, e.g. totalDress 2 shows backgrounds 0 and 1. A totalDress
    /// above the array length throws.
    /// </summary>
    public void initStars() {

        int totalDress = this.gamecontroller.GetComponent<gamecontroller>().totalDress;
        currentDress = 0;

        for (int i = 0; i < 3; i++)
        {
            starsBackground[i].SetActive(false);
            stars[i].SetActive(false);
        }

        for (int i = 0; i < totalDress; i++)
        {
            starsBackground[i].SetActive(true);
        }
    }

    /// <summary>
    /// Lights the star at currentDress and advances the index, so after initStars the first call
    /// shows stars[0]. A call after the last star throws.
    /// </summary>
    public void showNextStar(){
        stars[currentDress].SetActive(true);
        currentDress++;
    }

}
