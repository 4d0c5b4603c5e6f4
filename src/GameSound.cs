/*
 * Editor-creatable asset pairing one volume value with a list of audio clips, which starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Game Sound", menuName = "Game Sound Template")]
public class GameSound : ScriptableObject
{
    public float volume;
    public List<AudioClip> clips = new List<AudioClip>();
}
