using UnityEngine;

/// <summary>
/// Holds a layout's windows and the covers placed behind sprites that have transparent backgrounds.
/// </summary>
public class windowsTemplate : MonoBehaviour {

  public GameObject[] windows;

  //Tampas para fundo transparente dos sprites
  public GameObject hole1;
  public GameObject hole2;

}
