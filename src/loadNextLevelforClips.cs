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

        // Polled every frame. The scene switch starts only when the logo clip reports exactly
        // frame 154.
        uint cFrameToLoad = logo.GetComponent<GAFBakedMovieClip>().currentFrameNumber;

        if (cFrameToLoad == 154)
        {
            StartCoroutine("load");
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
