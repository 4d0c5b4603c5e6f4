/*
 * At start, requests a native review when the last completed level read from the game controller
 * is 6 or higher.
 */
using UnityEngine;

public class reviewController : MonoBehaviour {

    public GameObject gameController;

    public int lastLevel;

    // Use this for initialization
    void Start () {

        lastLevel = gameController.GetComponent<gamecontroller>().lastLevelCompleted;

        if (lastLevel >= 6) { 
            NativeReviewRequest.RequestReview();
        }
	
	}
	
}
