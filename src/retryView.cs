/*
 * Handles the retry popup's two actions: returning to the splash view, or restarting the
 * multiplayer level with running on and hiding the popup.
 */
using UnityEngine;

public class retryView : MonoBehaviour
{

    public GameObject multiplayercontroller;
    public GameObject viewcontroller;

    public void goToSplash()
    {

        viewcontroller.GetComponent<viewcontroller>().showSplash();
    }


    public void retry()
    {
        multiplayercontroller.GetComponent<multiplayer>().prepareLevel();
        multiplayercontroller.GetComponent<multiplayer>().running = true;
        gameObject.SetActive(false);
    }
}
