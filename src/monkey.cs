/*
 * Holds a game controller reference set in the Inspector; Awake is empty.
 */
using UnityEngine;

public class monkey : MonoBehaviour
{
    /*-- PARTS --*/

    public GameObject gamecontroller;

    /*-- CLOSES PARTS --*/

    private void Awake()
    {
    }
}
