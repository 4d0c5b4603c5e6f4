/*
 * Vibrates the device and plays the Animator's Shake state; BackToScreenSpace sets the canvas to
 * camera-space rendering.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public Canvas canvas;

    public void Shake () {
	    Handheld.Vibrate ();
	    GetComponent<Animator> ().Play ("Shake");
    }

    void BackToScreenSpace() {
        this.canvas.renderMode = RenderMode.ScreenSpaceCamera;
    }
}
