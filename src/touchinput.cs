/*
 * Turns screen touches into messages on the 3D objects under each finger. Each frame with touches,
 * it casts a ray from the main camera through every touch and sends OnTouchDown, OnTouchStay,
 * OnTouchUp or OnTouchExit to each object hit, depending on the touch's phase. The object a finger
 * pressed is remembered per finger id, so it still gets OnTouchExit when that finger is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class touchinput : MonoBehaviour {
	public LayerMask myLayerMask;
	List<int> touchList= new List<int>(5);
	int[] touchesOld;
	RaycastHit hit;
	GameObject recipient;
	GameObject[] recipientM = new GameObject[5];
	bool started;

	void Start(){
		Input.multiTouchEnabled = true;
		recipientM = new GameObject[5];
		touchesOld = new int[5];
		touchList = new List<int>(5);
	}

	void Update(){
		if (Input.touchCount>0){
			started = true;
			// Keeps last frame's finger ids so that fingers which have since lifted can be found
			// after touchList is rebuilt below.
			touchesOld = new int[touchList.Count];
			touchList.CopyTo(touchesOld);
			touchList.Clear();
			foreach (Touch touch in Input.touches) {
				touchList.Add(touch.fingerId);
				RaycastHit[] hits;
				Ray ray = Camera.main.ScreenPointToRay(touch.position);

				// RaycastAll returns every matching collider within 200 units, so overlapping
				// objects all get the message; on Began the last hit in the array ends up stored
				// for that finger.
				hits = Physics.RaycastAll(ray, 200, myLayerMask);
				for (int i = 0; i < hits.Length; i++) {

					recipient=hits[i].transform.gameObject;

					if (touch.phase==TouchPhase.Began){
						recipient.SendMessage("OnTouchDown",touch.fingerId,SendMessageOptions.DontRequireReceiver);
						if (touch.fingerId==0){recipientM[0]=recipient;};
						if (touch.fingerId==1){recipientM[1]=recipient;};
						if (touch.fingerId==2){recipientM[2]=recipient;};
						if (touch.fingerId==3){recipientM[3]=recipient;};
						if (touch.fingerId==4){recipientM[4]=recipient;};
					}

					if (touch.phase==TouchPhase.Ended){
						recipient.SendMessage("OnTouchUp",touch.fingerId,SendMessageOptions.DontRequireReceiver);
					}
					if (touch.phase==TouchPhase.Stationary||touch.phase==TouchPhase.Moved){
						recipient.SendMessage("OnTouchStay",touch.fingerId,SendMessageOptions.DontRequireReceiver);
					}
					if (touch.phase==TouchPhase.Canceled){
						recipient.SendMessage("OnTouchExit",touch.fingerId,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			foreach (int touch in touchesOld){
				// Only finger ids 0 to 4 have a slot in recipientM, and Unity's object test skips
				// empty slots and destroyed objects. The message carries 55 rather than a finger
				// id.
				if (!touchList.Contains(touch)&&touch<5&&recipientM[touch]){
					recipientM[touch].SendMessage("OnTouchExit",55,SendMessageOptions.DontRequireReceiver);
				}
			}

		}

		// touchList still holds the previous frame's fingers here, so their pressed objects get a
		// final OnTouchExit.
		if (Input.touchCount==0&&started){
			started = false;
			foreach (int touch in touchList){
				if (touch<5&&recipientM[touch]){
					recipientM[touch].SendMessage("OnTouchExit",55,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
