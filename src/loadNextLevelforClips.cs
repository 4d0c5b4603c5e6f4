using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GAF.Core;

public class loadNextLevelforClips : MonoBehaviour
{
    public GameObject logo;
    public int loading;
    private AudioSource[] sound;

    private void Start()
    {
        sound = gameObject.GetComponents<AudioSource>();
    }

    private void Update()
    {

        // Polled every frame. The scene switch starts once the logo clip has reached frame 154,
        // which a clip running at another rate than the game can skip or report on several
        // frames; polling then stops, and the load coroutine runs on.
        uint cFrameToLoad = logo.GetComponent<GAFBakedMovieClip>().currentFrameNumber;

        if (cFrameToLoad >= 154)
        {
            StartCoroutine("load");
            enabled = false;
        }
    }

    private IEnumerator load()
    {
        // A 0.1 s pause comes before the switch. Loading is a build index, and Single mode
        // replaces every open scene.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(loading, LoadSceneMode.Single);
    }

    private void fadeOut()
    {
        foreach (AudioSource instrument in sound)
        {
            if (instrument.volume > 0)
            {
                instrument.volume -= 1f * Time.deltaTime;
            }
        }

    }
}
