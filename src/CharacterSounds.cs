/*
 * Plays one random clip of a GameSound at that sound's volume, through the AudioSource cached in
 * Start.
 */
using UnityEngine;

public class CharacterSounds : MonoBehaviour
{
    private AudioSource audioSource;

    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(GameSound sound)
    {
        audioSource.volume = sound.volume;
        audioSource.clip = sound.clips [Random.Range(0, sound.clips.Count)];
        audioSource.Play();
    }
}
