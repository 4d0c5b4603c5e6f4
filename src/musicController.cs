/*
 * Plays the game's music and sound effects through fixed AudioSources, keeping the current track
 * in music. playMusic picks one of three tracks at random, never the one already playing, and
 * schedules itself just before that track ends, so tracks keep rotating until stopMusic cancels
 * the pending call. Setting splashFadeOut, flashFadeOut or musicFadeOut makes Update lower the
 * current track each frame. When it reaches zero the splash simply stops, while the other two
 * start a new random track.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;

public class musicController : MonoBehaviour
{

    public float deltaVol = 1f;

    float volume;
    public float minVol;

    public AudioMixer masterMixer;

    public AudioSource splashSong;
    public AudioSource song1;
    public AudioSource song2;
    public AudioSource song3;

    public AudioSource songB1;
    public AudioSource songB2;
    public AudioSource songB3;

    public AudioSource flashSong;

    public AudioSource finishRound;
    public AudioSource finishLevel;

    public AudioSource curtainsOpen;
    public AudioSource curtainsClose;


    public AudioSource music;

    public bool splashFadeOut;
    public bool flashFadeOut;
    public bool musicFadeOut;

    public gamecontroller gameController;

    /// <summary>
    /// 1 selects song1 to song3 and 2 the B tracks; StartNewMusic sets it.
    /// </summary>
    private int currentMusicLoop = 1;


    /// <summary>
    /// Starts the splash song so music holds a track before the first stopMusic or fade.
    /// </summary>
    void Start()
    {
        splashSong.Play();
        music = splashSong;
        masterMixer.SetFloat("Musicgame", 0f);

    }

    void Update()
    {
        if (splashFadeOut == true)
        {
            _fadeOut("Musicsplash");
        }

        if (flashFadeOut == true || musicFadeOut == true) {
            _fadeOut("Musicgame");
        }
    }

    /// <summary>
    /// CancelInvoke drops the scheduled playMusic, so this ends the rotation as well as the sound.
    /// music is stopped through its own reference, so it must not be null.
    /// </summary>
    public void stopMusic()
    {

        CancelInvoke();

        splashSong.Stop();
        music.Stop();
        flashSong.Stop();
        finishRound.Stop();
        finishLevel.Stop();
        curtainsOpen.Stop();
        curtainsClose.Stop();

    }

    public void playMusic()
    {

        if (music != null)
        {
            stopMusic();
        }

        // Yields 0, 1 or 2. If the drawn track is already playing, the method calls itself to draw
        // again, so the same track never plays twice in a row.
        int randomMusicRange = Random.Range(0, 3);

        AudioSource randomSong1 = song1;
        AudioSource randomSong2 = song2;
        AudioSource randomSong3 = song3;

        randomSong1.volume = 1f;
        randomSong2.volume = 1f;
        randomSong3.volume = 1f;

        // The second loop uses the B tracks at 0.4 volume; StartNewMusic sets the loop from the
        // level in single player and to 1 in multiplayer.
        if (currentMusicLoop == 2) {
            randomSong1 = songB1;
            randomSong2 = songB2;
            randomSong3 = songB3;

            randomSong1.volume = 0.4f;
            randomSong2.volume = 0.4f;
            randomSong3.volume = 0.4f;
        }

        if (randomMusicRange == 0)
        {

            if (music != randomSong1)
            {

                music = randomSong1;
                music.volume = randomSong1.volume;

                music.Play();

                //Play next random music with clip duration
                PlayNextMusic(randomSong1.clip.length-0.1f);

            }
            else
            {
                playMusic();
            }
        }
        else if (randomMusicRange == 1)
        {

            if (music != randomSong2)
            {

                music = randomSong2;
                music.volume = randomSong2.volume;

                music.Play();
                PlayNextMusic(randomSong2.clip.length - 0.1f);
            }
            else
            {
                playMusic();
            }
        }
        else if (randomMusicRange == 2)
        {


            if (music != randomSong3)
            {

                music = randomSong3;
                music.volume = randomSong3.volume;

                music.Play();
                PlayNextMusic(randomSong3.clip.length - 0.1f);
            }
            else
            {
                playMusic();
            }
        }

        UnityEngine.Debug.Log(music.volume);
        masterMixer.SetFloat("Musicgame", 0f);
    }


    public void playSplash()
    {
        stopMusic();

        splashSong.volume = 1f;
        splashSong.Play();

        music = splashSong;
        music.volume = 1f;

        masterMixer.SetFloat("Musicsplash", 0f);

    }

    /// <summary>
    /// Lowers the current track by 0.02 per frame, about 50 frames from full volume, so the fade
    /// length depends on frame rate. At zero it clears whichever flags are set and stops the music;
    /// flash and game fades then start a new random track.
    /// </summary>
    void _fadeOut(string mixer)
    {
        if (music.volume > 0)
        {
            music.volume -= 0.02f;
        }
        else
        {

            if (splashFadeOut == true)
            {
                splashFadeOut = false;
                stopMusic();
            }

            if (flashFadeOut == true || musicFadeOut == true) {
                flashFadeOut = false;
                musicFadeOut = false;

                stopMusic();

                playMusic();
            }
        }
    }

    public void PlayFinishedRound()
    {
        PlayEffect(finishRound, true, -0.5f);
    }

    public void PlayFinishedLevel()
    {
        PlayEffect(finishLevel, true, -0.5f);
    }

    public void PlayCurtainsOpen()
    {
        PlayEffect(curtainsOpen, true, 0f);
    }

    public void PlayCurtainsClose()
    {
        PlayEffect(curtainsClose, true, 0f);
    }

    /// <summary>
    /// Plays an effect and, after its clip length plus the offset, restores the track playing at
    /// the call to the volume it had then; with lowerVolume false the restore value is 1. Example:
    /// a 3-second clip with offset -0.5 restores after 2.5 seconds.
    /// </summary>
    void PlayEffect(AudioSource source, bool lowerVolume = false, float offsetFinishTime = 0f)
    {
        float previousVolume = 1f;

        if (music != null && lowerVolume)
        {
            previousVolume = music.volume;
        }

        source.Play();
        StartCoroutine(PreviousMusicVolume(source.clip.length + offsetFinishTime, music, previousVolume));

    }

    /// <summary>
    /// Acts on the AudioSource captured at the call, even if music has since moved to another
    /// track.
    /// </summary>
    IEnumerator PreviousMusicVolume(float soundDuration, AudioSource source, float previousVolume)
    {

        yield return new WaitForSeconds(soundDuration);

        if (source != null)
        {
            source.volume = previousVolume;            
        }

    }

    void PlayNextMusic(float delayTime)
    {
        
        Invoke("playMusic", delayTime);
    }

    /// <summary>
    /// Fades only while the flash song is the current track, so a call after the music has changed
    /// does nothing.
    /// </summary>
    public void FlashFadeOut()
    {
        if (music == flashSong)
        {
            flashFadeOut = true;
        }
    }

    /// <summary>
    /// Multiplayer always uses the first loop; single player reads musicLoop from the current
    /// level's entry in LevelManager.game_levels.
    /// </summary>
    public void StartNewMusic(bool isMultiplayer) {
        currentMusicLoop = isMultiplayer ? 1 : gameController.levels.GetComponent<LevelManager>().game_levels[gameController.currentLevel].musicLoop;
        playMusic();
    }
}
