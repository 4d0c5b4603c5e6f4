/*
 * Shows a localized message in a UI Text and plays the object's start animation. The message is
 * either a random line from a per-language string array or a fixed warning about the monkey or
 * Flash. Each public entry point activates the object. Activation runs OnEnable, which shows a
 * random line itself, so the fixed warnings activate the object first and then overwrite that
 * line. The system language counts only outside the editor; the flags pick a language in the
 * editor and also override the system language in builds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class messageBox : MonoBehaviour
{
    public Text message;
    /// <summary>
    /// Each language has its own array of candidate lines, and randomSuccessMessage picks one entry
    /// from the array of the chosen language. The English array is also the fallback.
    /// </summary>
    public string[] messageEN;
    public string[] messageES;
    public string[] messageDE;
    public string[] messagePT;
    public string[] messageZH;
    public string[] messageJP;
    public string[] messageRU;
    public string[] messageIT;
    public string[] messageSW;
    public string[] messageFR;
    public string[] messageCAT;
    public string[] messageTH;

    /// <summary>
    /// A set flag selects its language on any platform, and in the editor the flags are the only
    /// way to get anything but English. If several flags are set, the first one in the if-chain
    /// order wins, not the first in field order: ES, EN, DE, FR, ZH, PT, CAT, IT, RU, JP, SW, TH.
    /// </summary>
    public bool flagES;
    public bool flagEN;
    public bool flagDE;
    public bool flagIT;
    public bool flagFR;
    public bool flagSW;
    public bool flagJP;
    public bool flagZH;
    public bool flagPT;
    public bool flagCAT;
    public bool flagRU;
    public bool flagTH;

    public void randomSuccessMessage()
    {

        // Each test matches the system language only in a player build, or matches on the flag
        // alone. The chain order sets precedence: in a German build with flagEN set, the English
        // test passes first and the German test is never reached.
        if ((Application.systemLanguage == SystemLanguage.Spanish && !Application.isEditor) || flagES)
        {
            // Random.Range with int arguments excludes the upper bound, so an array of 3 gives
            // index 0, 1 or 2. An empty array gives Range(0, 0) = 0, and indexing it throws.
            message.text = messageES[UnityEngine.Random.Range(0, messageES.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.English && !Application.isEditor) || flagEN)
        {
            message.text = messageEN[UnityEngine.Random.Range(0, messageEN.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.German && !Application.isEditor) || flagDE)
        {
            message.text = messageDE[UnityEngine.Random.Range(0, messageDE.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.French && !Application.isEditor) || flagFR)
        {
            message.text = messageFR[UnityEngine.Random.Range(0, messageFR.Length)];
        }
        else if (((Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) && !Application.isEditor) || flagZH)
        {
            // Both Chinese and ChineseSimplified choose this array. ChineseTraditional matches no
            // test and falls through to English unless a flag is set.
            message.text = messageZH[UnityEngine.Random.Range(0, messageZH.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Portuguese && !Application.isEditor) || flagPT)
        {
            message.text = messagePT[UnityEngine.Random.Range(0, messagePT.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Catalan && !Application.isEditor) || flagCAT)
        {
            message.text = messageCAT[UnityEngine.Random.Range(0, messageCAT.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Italian && !Application.isEditor) || flagIT)
        {
            message.text = messageIT[UnityEngine.Random.Range(0, messageIT.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Russian && !Application.isEditor) || flagRU)
        {
            message.text = messageRU[UnityEngine.Random.Range(0, messageRU.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Japanese && !Application.isEditor) || flagJP)
        {
            message.text = messageJP[UnityEngine.Random.Range(0, messageJP.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Swedish && !Application.isEditor) || flagSW)
        {
            message.text = messageSW[UnityEngine.Random.Range(0, messageSW.Length)];
        }
        else if ((Application.systemLanguage == SystemLanguage.Thai && !Application.isEditor) || flagTH)
        {
            message.text = messageTH[UnityEngine.Random.Range(0, messageTH.Length)];
        }
        else
        {
            // Used for every other system language, and in the editor when no flag is set.
            message.text = messageEN[UnityEngine.Random.Range(0, messageEN.Length)];
        }

        // If the object was inactive, activating it calls OnEnable. OnEnable runs this method
        // again and writes a second random line before control returns here, so the start
        // animation is requested twice.
        gameObject.SetActive(true);
        if (GetComponent<Animator>() != null)
        {
            // Play restarts the message-start state. The null check lets a box without an Animator
            // show only its text.
            GetComponent<Animator>().Play("message-start");
        }

    }

    /// <summary>
    /// Runs only through StartCoroutine. The zero-second wait suspends the coroutine, so the line
    /// is picked after the starting call has returned, not during it.
    /// </summary>
    public IEnumerator startRandomMessageSequence()
    {
        yield return new WaitForSeconds(0f);
        randomSuccessMessage();
    }

    /// <summary>
    /// Every activation shows a new random line, which replaces any text written while the object
    /// was inactive.
    /// </summary>
    void OnEnable()
    {
        randomSuccessMessage();
    }

    public void ShowMonkeyMessage()
    {

        // The object is activated before the text is set. An inactive box runs OnEnable here and
        // shows a random line, and the fixed warning below then replaces it. Setting the text
        // first would let OnEnable overwrite it.
        gameObject.SetActive(true);

        // Uses the same language precedence as randomSuccessMessage, but each branch writes a
        // fixed string instead of picking from an array.
        if ((Application.systemLanguage == SystemLanguage.Spanish && !Application.isEditor) || flagES)
        {
            message.text = "¡Cuidado con el mono!";
        }
        else if ((Application.systemLanguage == SystemLanguage.English && !Application.isEditor) || flagEN)
        {
            message.text = "Watch the monkey!";
        }
        else if ((Application.systemLanguage == SystemLanguage.German && !Application.isEditor) || flagDE)
        {
            message.text = "Pass auf den Affen auf!";
        }
        else if ((Application.systemLanguage == SystemLanguage.French && !Application.isEditor) || flagFR)
        {
            message.text = "Attention au singe!";
        }
        else if (((Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) && !Application.isEditor) || flagZH)
        {
            message.text = "注意猴子！";
        }
        else if ((Application.systemLanguage == SystemLanguage.Portuguese && !Application.isEditor) || flagPT)
        {
            message.text = "Fique de olho no macaco!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Catalan && !Application.isEditor) || flagCAT)
        {
            message.text = "Compte amb el mico!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Italian && !Application.isEditor) || flagIT)
        {
            message.text = "Guarda la scimmia!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Russian && !Application.isEditor) || flagRU)
        {
            message.text = "Следите за обезьяной!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Japanese && !Application.isEditor) || flagJP)
        {
            message.text = "モンキーに注意!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Swedish && !Application.isEditor) || flagSW)
        {
            message.text = "Se upp för apan!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Thai && !Application.isEditor) || flagTH)
        {
            message.text = "ดูลิง!";
        }
        else
        {
            message.text = "Watch the monkey!";
        }

        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().Play("message-start");
        }

    }

    public void ShowFlashMessage()
    {

        // Activates first and then overwrites the text, like ShowMonkeyMessage, so OnEnable's
        // random line does not replace the Flash warning.
        gameObject.SetActive(true);

        if ((Application.systemLanguage == SystemLanguage.Spanish && !Application.isEditor) || flagES)
        {
            message.text = "¡Evita tocar a Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.English && !Application.isEditor) || flagEN)
        {
            message.text = "Avoid touching Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.German && !Application.isEditor) || flagDE)
        {
            message.text = "Pass auf, Flash nicht zu berühren!";
        }
        else if ((Application.systemLanguage == SystemLanguage.French && !Application.isEditor) || flagFR)
        {
            message.text = "Évitez de toucher Flash!";
        }
        else if (((Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) && !Application.isEditor) || flagZH)
        {
            message.text = "小心别碰到闪电!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Portuguese && !Application.isEditor) || flagPT)
        {
            message.text = "Evite tocar em Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Catalan && !Application.isEditor) || flagCAT)
        {
            message.text = "Evita tocar el Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Italian && !Application.isEditor) || flagIT)
        {
            message.text = "Non toccare Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Russian && !Application.isEditor) || flagRU)
        {
            message.text = "Не касайтесь Флэша!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Japanese && !Application.isEditor) || flagJP)
        {
            message.text = "フラッシュに触らないように";
        }
        else if ((Application.systemLanguage == SystemLanguage.Swedish && !Application.isEditor) || flagSW)
        {
            message.text = "Undvik att röra vid Flash!";
        }
        else if ((Application.systemLanguage == SystemLanguage.Thai && !Application.isEditor) || flagTH)
        {
            message.text = "หลีกเลี่ยงการสัมผัส Flash¡";
        }
        else
        {
            message.text = "Avoid touching Flash!";
        }

        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().Play("message-start");
        }

    }
}
