/*
 * Editor-creatable asset of seven boolean flags, each named for an item such as hats, wig or
 * sunglasses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Level Parameters", menuName = "Level Parameters Template")]
public class LevelParameters : ScriptableObject
{
    public bool hats;
    public bool sunglasses;
    public bool moustache;
    public bool bowtie;
    public bool diadem;
    public bool nose;
    public bool wig;
}
