/*
 * Holds object references assigned in the Inspector and has no behavior: an array of friends,
 * seven costume groups, seven object groups with obj_ names and two single bad-friend objects.
 */
using UnityEngine;

public class library : MonoBehaviour
{
    /*-- FRIENDS EXTERNAL GAF --*/
    public GameObject[] friends;

    /*--CLOSES EXTERNAL GAF--*/

    /*-- COSTUMES --*/
    [Header("Costumes")]
    public GameObject[] hats;
    public GameObject[] sunglasses;
    public GameObject[] moustache;
    public GameObject[] bowtie;
    public GameObject[] diadem;
    public GameObject[] nose;
    public GameObject[] wig;

    /*-- CLOSES COSTUMES --*/



    /*-- OBJECTS --*/
    [Header("Objects")]
    public GameObject[] obj_hats;
    /// <summary>
    /// This class does not make an obj_ array match the costume array of the same name in length or
    /// order.
    /// </summary>
    public GameObject[] obj_sunglasses;
    public GameObject[] obj_moustache;
    public GameObject[] obj_bowtie;
    public GameObject[] obj_diadem;
    public GameObject[] obj_nose;
    public GameObject[] obj_wig;

    /*-- CLOSES OBJECTS --*/

    /*-- BAD FRIENDS --*/
    [Header("Bad friends")]
    public GameObject badFlash;
    public GameObject badMonkey;

    /*-- CLOSES BAD FRIENDS --*/
}
