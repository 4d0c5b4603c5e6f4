/*
 * Exercises the game's launch path through the helpers inherited from Play, with each test
 * starting the game (optionally from a saved level and days away) and then checking scene objects,
 * saved keys, Game fields and log lines. The tests cover the intro handing over to the game scene,
 * first-run save keys and resuming, the seven-day tutorial reset, trunk unlocking and start
 * levels, the review request, localized messages, and camera shake with character sounds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void TheIntroClipReachingFrame154LoadsTheGameScene()
    {
        Start(scene: 0);
        // The hand-over must land between 5.1 and 5.3 seconds of waiting, so the two checks
        // bracket it from both sides.
        Wait(5.1f);
        Assert.Null(GameObject.Find("gamecontroller"));
        Wait(0.2f);
        Assert.NotNull(GameObject.Find("gamecontroller"));
        Assert.Null(GameObject.Find("logo"));
    }

    [Fact]
    public void LaunchWritesFirstTimeKeysResumesAfterTheSavedLevelAndResetsTutorialsAfterAWeek()
    {
        Start();
        var saved = SavedNow();
        Assert.Equal(0, saved["lastLevelCompleted"]);
        Assert.Equal(3, saved["current_difficulty"]);
        Assert.Equal(0, saved["tut1_completed"] + saved["tut2_completed"] + saved["tut3_completed"]);
        Assert.Equal(DateTime.Now.Year, saved["last_time_year"]);
        Assert.Equal(0, Game.currentLevel);

        // With level 8 saved, play resumes at level 9; six days away keeps tutorial progress,
        // while seven days away clears all three tutorial flags.
        Saved(8, daysAway: 6);
        Start();
        Assert.Equal(9, Game.currentLevel);
        Assert.Equal(1, Game.tutorial3_completed);

        Saved(8, daysAway: 7);
        Start();
        Assert.Equal(0, Game.tutorial1_completed + Game.tutorial2_completed + Game.tutorial3_completed);
        Assert.Equal(DateTime.Now.Day, SavedNow()["last_time_day"]);
    }

    [Fact]
    public void TrunksTwoAndThreeOpenFromLevelsSevenAndThirteenAndEachStartsItsRange()
    {
        // Reads the state of trunks 0 to 3 in order, for comparison with the expected arrays.
        string[] Trunks() => Enumerable.Range(0, 4).Select(i => Seen("trunk" + i)).ToArray();
        Saved(5);
        Start();
        Assert.Equal(new[] { "open", "open", "locked", "locked" }, Trunks());
        // A locked trunk does not start a level, and the view is the splash after three seconds.
        Tap("trunk2");
        Wait(3);
        Assert.Equal("splash", Seen("view"));

        // Saving level 6 is the point where trunk 2 opens, and saving 12 opens trunk 3.
        Saved(6);
        Start();
        Assert.Equal(new[] { "open", "open", "open", "locked" }, Trunks());
        Tap("trunk1");
        Assert.Equal(0, Game.currentLevel);

        Saved(12);
        Start();
        Assert.Equal(new[] { "open", "open", "open", "open" }, Trunks());
        Tap("trunk2");
        // Each trunk starts at the first level of its range: trunk 1 at 0, trunk 2 at 7, trunk 3
        // at 13, even when the saved level is further on.
        Assert.Equal(7, Game.currentLevel);

        Saved(16);
        Start();
        OpenTrunk(3);
        Assert.Equal(13, Game.currentLevel);
    }

    [Fact]
    public void TheReviewIsAskedForAtStartOnlyOnceLevelSixIsDone()
    {
        Saved(5);
        Start();
        // A save at level 5 gives no review request line at start, and a save at level 6 gives
        // exactly one.
        Assert.Equal(0, Lines("RequestReview"));
        Saved(6);
        Start();
        Assert.Equal(1, Lines("RequestReview"));
    }

    [Fact]
    public void SuccessLinesComeInTheSystemLanguage()
    {
        // The language is set before Start, so the success line that appears within five seconds
        // must be one of the Spanish texts.
        Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
        Start();
        OpenTrunk(1);
        Tap(Showing(true));
        Until(() => Seen("message") != null, 5);
        Assert.Contains(Seen("message"), Scenes.message.messageES);
    }

    [Fact]
    public void CameraShakeVibratesAndShakesAndACharacterPlaysOneOfItsSoundsClips()
    {
        Saved(0);
        Start();
        OpenTrunk(1);
        Send("MainCamera", "Shake");
        // One shake gives exactly one vibrate line and puts the camera animator in its Shake
        // state.
        Assert.Equal(1, Lines("[Handheld] Vibrate()"));
        Assert.True(Scenes.cameraShake.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Shake"));
        string friend = Windows()[0].friend + "(Clone)";
        Send(friend, "PlaySound", "sound1");
        var source = GameObject.Find(friend).GetComponent<AudioSource>();
        var sound = (GameSound)Scenes.assets["sound1"];
        // The playing source takes its volume from the sound1 asset and one clip from that asset's
        // list.
        Assert.Equal(sound.volume, source.volume);
        Assert.Contains(source.clip, sound.clips);
        Assert.True(source.isPlaying);
    }
}
