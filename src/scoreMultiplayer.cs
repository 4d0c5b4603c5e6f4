/*
 * Runs one player's scoring panel in a two-player match. A score from 0 to 10 drives a
 * progress-bar animation, and reaching 10 starts winnerSequence, which awards a star and, through
 * the multiplayer component, either moves to the next dress or, at the third star, ends the match.
 * ShowItemDelayed starts the showItem coroutine, which switches on every costume category,
 * randomly draws one mid item or a top and low pair, instantiates them, and records the matching
 * library entries as that player's winners on the multiplayer component. For player 0 the same
 * prefabs also appear on the panel in p2Score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

public class scoreMultiplayer : MonoBehaviour
{
    /// <summary>
    /// Current score; increase acts only when it equals exactly 10, and ChangeProgressBar turns it
    /// into an Animator state name.
    /// </summary>
    public int value;
    /// <summary>
    /// Clones shown by this panel, destroyed and nulled by DestroyItems.
    /// </summary>
    public GameObject thingHigh;
    public GameObject thingMedium;
    public GameObject thingLow;
    public GameObject itemHigh;
    public GameObject itemMedium;
    public GameObject itemLow;

    [Header("External references")]
    public GameObject multiplayer;
    public windowMultiplayer windowMultiplayer;
    public ParticleSystem particles;
    public GameObject scoreParent;
    public GameObject monkey;
    public GameObject message;
    public AudioSource showItemSound;
    public AudioSource starSound;
    public AudioSource roundSound;
    public AudioSource finalSound;
    public GameObject[] stars;
    /// <summary>
    /// Stars earned in this match. It indexes stars in winnerSequence and reaches 3 on the last
    /// dress; Reset and OnEnable set it back to 0.
    /// </summary>
    int counter = 0;

    public int player;
    /// <summary>
    /// Another scoreMultiplayer that mirrors this panel's items when showItem gets player 0.
    /// </summary>
    public scoreMultiplayer p2Score;

    public GameObject mid_item_parent;
    public GameObject top_item_parent;
    public GameObject low_item_parent;
    public Animator progress_bar_animator;
    public Animator objects_show_amimator;
    public library items_library;
    bool reset = true;
    /// <summary>
    /// Set by each showItem draw; when true, the top and low slots are used instead of the mid
    /// slot.
    /// </summary>
    public bool is_two_items;

	[Header("Costumes library")]
    public bool hats;
    public bool sunglasses;
    public bool moustache;
    public bool bowtie;
    public bool diadem;
    public bool nose;
    public bool wig;

    /// <summary>
    /// Filled by FillLists; only their Count is used, as the exclusive bound for a random index
    /// into the obj_ arrays.
    /// </summary>
    List<GameObject> hats_list = new List<GameObject>();
    List<GameObject> nose_list = new List<GameObject>();
    List<GameObject> wig_list = new List<GameObject>();
    List<GameObject> diadem_list = new List<GameObject>();
    List<GameObject> sunglasses_list = new List<GameObject>();
    List<GameObject> moustache_list = new List<GameObject>();
    List<GameObject> bowtie_list = new List<GameObject>();

    /// <summary>
    /// A fresh activation clears score, star count and two-item mode, hides the message and every
    /// star, refills the lists and removes old clones; the bar animation is not replayed here.
    /// </summary>
    void OnEnable()
    {
        counter = 0;
        value = 0;
        is_two_items = false;

        message.SetActive(false);

        foreach (GameObject star in stars) {
            star.SetActive(false);
        }

        FillLists();
        DestroyItems();
    }

    void OnDisable()
    {
        // Reset already schedules DestroyItems after 1.1 seconds through hideItem; the direct call
        // below removes the clones immediately.
        Reset();
        DestroyItems();
        monkey.SetActive(false);
        is_two_items = false;
    }

    /// <summary>
    /// Clearing first stops repeated activations from duplicating entries; wig_list comes from
    /// obj_wig, the other lists from the plain arrays.
    /// </summary>
    void FillLists(){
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
    /// Adds to the score and replays the bar, e.g. 6 + 2 plays score+8.
    /// </summary>
    public void increase(int increase_amount)
    {
        value += increase_amount;
        ChangeProgressBar("score+");
        // Only an exact 10 counts; 9 + 2 reaches 11 without ending the dress.
        if (value == 10)
        {
            StartCoroutine("winnerSequence", player);
            // The message appears while winnerSequence waits its first second.
            message.SetActive(true);
            message.GetComponent<Animator>().Play("message-start");
        }
    }

    /// <summary>
    /// Awards one star per finished dress. On the first finish counter goes from 0 to 1, stars[0]
    /// lights and the next dress starts; on the third, stars[2] lights, counter becomes 3 and the
    /// match-finish path runs instead.
    /// </summary>
    IEnumerator winnerSequence()
    {
        particles.Play();
        // Particles play for one second before the star appears.
        yield return new WaitForSeconds(1.0f);
        // stars needs at least three entries, since counter is at most 2 here.
        stars[counter].SetActive(true);
        starSound.Play();
        counter++;

        if (counter < 3)
        {
            roundSound.Play();
            multiplayer.GetComponent<multiplayer>().FinishedDress();
            // A zero wait still suspends the coroutine, so nextDress runs on a later frame than
            // FinishedDress.
            yield return new WaitForSeconds(0.0f);
            multiplayer.GetComponent<multiplayer>().nextDress();
            
                
        }
        // After the increment, exactly one of the two branches runs, since counter is then either
        // below 3 or not.
        if(counter >= 3)
        {
            finalSound.Play();
            multiplayer.GetComponent<multiplayer>().FinishedDress();
            multiplayer.GetComponent<multiplayer>().running = false;
            // running is cleared before MatchFinish starts; that coroutine is started by name on
            // the multiplayer component, so it runs there rather than on this panel.
            multiplayer.GetComponent<multiplayer>().StartCoroutine("MatchFinish", false);
            
            
            
        }
    }

    /// <summary>
    /// Returns the panel to a zero score and star count and starts hiding items; the star objects
    /// stay lit until ResetStars runs.
    /// </summary>
    public void Reset()
    {
        value = 0;
        ChangeProgressBar("score");
        counter = 0;

        hideItem();
        
    }
    public void ResetStars()
    {
        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }

    }
    /// <summary>
    /// Leaves a zero score untouched; otherwise 4 minus 1 becomes 3 and plays score-3.
    /// </summary>
    public void decrease(int decrease_amount)
    {
        if (value == 0){
            return;
        }
        value -= decrease_amount;
        Debug.Log("Points: " + (value));
        ChangeProgressBar("score-");
    }

    /// <summary>
    /// State names are prefix plus score, e.g. score+ and 10 give score+10.
    /// </summary>
    public void ChangeProgressBar(string anim_prefix_name)
    {
        progress_bar_animator.Play(anim_prefix_name + value.ToString());
    }
    /// <summary>
    /// Coroutine that draws and shows this round's items after delay seconds. playerItem 1 or 2
    /// writes that player's two-item flag and winners on the multiplayer component. Player 0 marks
    /// a tie: it writes both players' fields and mirrors the items onto p2Score. Any other value
    /// still shows items but records nothing.
    /// </summary>
    IEnumerator showItem(int playerItem,float delay = 0.0f)
    {
        // enabled is checked only once, before the wait, not after it.
        if (this.enabled)
		{
			
			yield return new WaitForSeconds(delay);
			

			// With every category on, the mid draw picks from seven categories, the top draw from
			// three and the low draw from four.
			hats = true;
			sunglasses = true;
			moustache = true;
			bowtie = true;
			diadem = true;
			nose = true;
			wig = true;

			// Random.Range with int bounds returns 0 to 8, so values 0 to 4 choose two items: 5 of
			// 9 draws, about 56 percent.
			float probability = UnityEngine.Random.Range(0, 9);

			if (probability <= 4)
			{
				is_two_items = true;

				if(playerItem==1){
					multiplayer.GetComponent<multiplayer>().isTwoItemsp1 = true;
				}
				else if(playerItem==2){
					multiplayer.GetComponent<multiplayer>().isTwoItemsp2 = true;
				}
				else if(playerItem==0){//win ex aequo
					multiplayer.GetComponent<multiplayer>().isTwoItemsp1 = true;
					multiplayer.GetComponent<multiplayer>().isTwoItemsp2 = true;
				}
			}
			else
			{
				is_two_items = false;

				if(playerItem==1){
					multiplayer.GetComponent<multiplayer>().isTwoItemsp1 = false;
				}
				else if(playerItem==2){
					multiplayer.GetComponent<multiplayer>().isTwoItemsp2 = false;
				}
				else if(playerItem==0){//win ex aequo
					multiplayer.GetComponent<multiplayer>().isTwoItemsp1 = false;
					multiplayer.GetComponent<multiplayer>().isTwoItemsp2 = false;
				}
			}

			if (is_two_items)
			{
				// The prefabs are kept in locals so a tie can instantiate the same ones on
				// p2Score.
				GameObject high = ChooseTopItem();
				GameObject low = ChooseLowItem();
				thingHigh = Instantiate(high, top_item_parent.transform);
				thingLow = Instantiate(low, low_item_parent.transform);
				// Winners hold the plain-library entry GetCostume finds, not the clone, and may be
				// null if no name matches.
				if(playerItem==1){
					multiplayer.GetComponent<multiplayer>().p1_thingWinnerTop = GetCostume(thingHigh);
					multiplayer.GetComponent<multiplayer>().p1_thingWinnerLow = GetCostume(thingLow);
				}
				else if(playerItem==2){
					multiplayer.GetComponent<multiplayer>().p2_thingWinnerTop = GetCostume(thingHigh);
					multiplayer.GetComponent<multiplayer>().p2_thingWinnerLow = GetCostume(thingLow);
				}
				else if(playerItem==0){//win ex aequo
					multiplayer.GetComponent<multiplayer>().p1_thingWinnerTop = GetCostume(thingHigh);
					multiplayer.GetComponent<multiplayer>().p1_thingWinnerLow = GetCostume(thingLow);
					multiplayer.GetComponent<multiplayer>().p2_thingWinnerTop = GetCostume(thingHigh);
					multiplayer.GetComponent<multiplayer>().p2_thingWinnerLow = GetCostume(thingLow);

					// Setting p2Score's fields lets its own DestroyItems remove these clones.
					p2Score.thingHigh = Instantiate(high, p2Score.top_item_parent.transform);
        			p2Score.thingLow = Instantiate(low, p2Score.low_item_parent.transform);

					p2Score.objects_show_amimator.Play("objects-show");
				}
			}
			else
			{
				GameObject medium = ChooseMidItem();
				thingMedium = Instantiate(medium, mid_item_parent.transform);
				if(playerItem==1){
					multiplayer.GetComponent<multiplayer>().p1_thingWinner = GetCostume(thingMedium);
				}
				else if(playerItem==2){
					multiplayer.GetComponent<multiplayer>().p2_thingWinner = GetCostume(thingMedium);
				}
				else if(playerItem==0){//win ex aequo
					multiplayer.GetComponent<multiplayer>().p1_thingWinner = GetCostume(thingMedium);
					multiplayer.GetComponent<multiplayer>().p2_thingWinner = GetCostume(thingMedium);

					p2Score.thingMedium = Instantiate(medium, p2Score.mid_item_parent.transform);

					p2Score.objects_show_amimator.Play("objects-show");
				}
			}
		   
			// This panel's show animation and sound run for every playerItem value.
			objects_show_amimator.Play("objects-show");

			showItemSound.Play();
		}
    }

    /// <summary>
    /// The player parameter shadows the player field; only the argument is passed to showItem.
    /// </summary>
    public void ShowItemDelayed(float delay_time, bool reset_score, int player)
    {
        reset = reset_score;
        StartCoroutine(showItem(player, delay_time));
    }

    /// <summary>
    /// Starts the hide animation and keeps the clones for 1.1 seconds before DestroyItems removes
    /// them.
    /// </summary>
    public void hideItem()
    {
        objects_show_amimator.Play("objects-hide");
        Invoke("DestroyItems", 1.1f);
    }

    /// <summary>
    /// Destroys and clears the tracked clones, then removes the first child under each parent, if
    /// there is one.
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

        // Destroy completes at the end of the frame, so childCount still includes clones destroyed
        // above; at most one child per parent is removed in this pass.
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
    /// Draws one random piece per enabled category, then picks one of those candidates, so each
    /// category is equally likely whatever its size: with all seven on and four hats, each hat has
    /// a 1 in 28 chance. Nothing stops the same piece from being drawn twice in a row, and an empty
    /// candidate list makes the final index throw.
    /// </summary>
    private GameObject ChooseMidItem()
    {
        List<GameObject> itemList = new List<GameObject>();

       
        if (hats)
        {
            // The bound comes from hats_list while the index goes into obj_hats, so obj_hats needs
            // at least that many entries; each category below follows the same pairing.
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

        return itemList[UnityEngine.Random.Range(0, itemList.Count)];
    }

    /// <summary>
    /// Same two-stage draw over hats, diadem and wig, with each category one third likely when all
    /// three are on.
    /// </summary>
    private GameObject ChooseTopItem()
    {
        List<GameObject> itemList = new List<GameObject>();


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


        return itemList[UnityEngine.Random.Range(0, itemList.Count)];
    }
    /// <summary>
    /// Same draw over sunglasses, moustache, bowtie and nose, with each category one quarter likely
    /// when all four are on.
    /// </summary>
    private GameObject ChooseLowItem()
    {
        

        List<GameObject> itemList = new List<GameObject>();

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


        return itemList[UnityEngine.Random.Range(0, itemList.Count)];
    }

    /// <summary>
    /// Finds the plain-library entry, in the category named by the clone's tag, whose name contains
    /// the name from GetCostumeName, taking the first match. It leaves the entry's tag as it is and
    /// returns null for an unrecognised tag or no match.
    /// </summary>
    GameObject GetCostume(GameObject costume)
    {
        GameObject newThing = null;
        string costumeName = GetCostumeName(costume);

        if (costume.CompareTag("hat"))
        {
            foreach (GameObject hat in items_library.hats)
            {
                if (hat.name.Contains(costumeName))
                {
                    newThing = hat;
                 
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
                    break;
                }
            }
        }
        else if (costume.CompareTag("wig"))
        {
            foreach (GameObject wig in items_library.wig)
            {
                if (wig.name.Contains(costumeName))
                {
                    newThing = wig;
                    break;
                }
            }
        }


        return newThing;
    }

    /// <summary>
    /// Drops the first seven characters and the (Clone) suffix Unity adds on Instantiate; a name
    /// under seven characters makes Substring throw.
    /// </summary>
    string GetCostumeName(GameObject costume)
    {
        string costumeName;
        costumeName = costume.name.Substring(7);
        costumeName = costumeName.Replace("(Clone)", string.Empty);
        return costumeName;
    }

    /// <summary>
    /// Removes a piece from its tag's list, shrinking the random index range the Choose methods
    /// use; unrecognised tags change nothing.
    /// </summary>
    void RemoveFromList(GameObject costumeObject)
    {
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

}
