/*
 * Holds a game controller reference and two timing floats set in the Inspector; Awake only looks
 * up the transform's parent and grandparent.
 */
using UnityEngine;

public class flash : MonoBehaviour {

	public GameObject gamecontroller;

	public float timeMultiplier;
	public float originalTimerOnAir;

	// Use this for initialization
	void Awake () {
		Transform mainTransform = this.transform;
		Transform canvasTransform = mainTransform.transform.parent;
		Transform parentWindowTransform = canvasTransform.transform.parent;

	}
}
