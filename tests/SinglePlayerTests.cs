/*
 * Drives the single-player game through the Play base. Each test writes saved progress with Saved,
 * starts the scene, opens a trunk, then taps windows and checks the score, stars, level, saved
 * keys, captured log lines and what the player sees. Saved has to come before Start, because Start
 * hands the prefs file to the scene. Tests run one at a time, since the assembly turns off
 * parallel runs. Each test gets a fresh log, so Lines counts only what that test printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SinglePlayerTests : Play
{
    [Fact]
    public void RightTapRaisesWrongTapLowersTenRightTapsLightAStarAndBringTheNextDress()
    {
        // Nothing completed but tutorials marked done, so trunk 1 opens level 1 rather than the
        // tutorial.
        Saved(0);
        Start();
        OpenTrunk(1);
        Assert.Equal(1, Game.currentLevel);
        // Kept so the last step can check that a different target follows.
        string target = Seen("target");
        TapRightUntil(() => Scenes.score.value == 1);
        // Showing(false) only returns a moving, non-bad window whose pieces differ from the
        // target.
        Until(() => Showing(false) != null);
        Tap(Showing(false));
        // The wrong tap takes the score from 1 back to 0.
        Assert.Equal(0, Scenes.score.value);
        // Per the test name, ten right taps light a star; currentDress then moving to 1 shows the
        // next dress began.
        TapRightUntil(() => Stars == 1);
        Assert.Equal(1, Game.currentDress);
        // Between dresses the target reads "none", so both values are ruled out.
        Until(() => Seen("target") != "none" && Seen("target") != target, 10);
    }

    [Fact]
    public void AWrongTapAtZeroLeavesTheScoreAtZero()
    {
        Saved(0);
        Start();
        OpenTrunk(1);
        Until(() => Showing(false) != null);
        Tap(Showing(false));
        Assert.Equal(0, Scenes.score.value);
    }

    [Fact]
    public void FinishingALevelSavesItAndPreparesTheNextInTheTemplateOfItsWindows()
    {
        Saved(0);
        Start();
        OpenTrunk(1);
        // Reads the left curtain's animator state on layer 0.
        bool CurtainsClosing() => Game.CurtainL.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("curtains-closing");
        FinishLevel();
        Assert.Equal(1, SavedNow()["lastLevelCompleted"]);
        Assert.Equal(1, Lines("CustomEvent lastLevelCompleted {level: 1}"));
        // After 3.1 s, level 2 reuses template 0, so the curtains stay open. After level 2 they
        // close, and level 3 leaves template 0.
        Wait(3.1f);
        Assert.False(CurtainsClosing());
        Until(() => Game.currentLevel == 2 && Windows().Count == 2, 10);
        Assert.True(Scenes.templates[0].gameObject.activeSelf);
        FinishLevel();
        Wait(3.1f);
        Assert.True(CurtainsClosing());
        Until(() => Game.currentLevel == 3 && Windows().Count == 3, 15);
        Assert.False(Scenes.templates[0].gameObject.activeSelf);
    }

    [Fact]
    public void TheEndsOfTrunkRangesAndTheLastLevelGoHomeAskForAReviewAndShowPromotionFromLevelThirteen()
    {
        // Each tuple is (level, trunk, expected promotion lines). Saving level - 1 makes the trunk
        // open that level, the last of its trunk's range or the game. One promotion line is
        // expected for levels 6 and 12, two for 15 and 16.
        foreach (var (level, trunk, promotions) in new[] { (6, 1, 1), (12, 2, 1), (15, 3, 2), (16, 3, 2) })
        {
            Saved(level - 1);
            Start();
            OpenTrunk(trunk);
            Assert.Equal(level, Game.currentLevel);
            // The log keeps growing across iterations, so counts are taken just before finishing
            // and compared as differences.
            int reviews = Lines("RequestReview"), shown = Lines("[CrossPromotion] show");
            FinishLevel();
            Until(() => Seen("view") == "splash", 10);
            Assert.Equal(level, SavedNow()["lastLevelCompleted"]);
            Assert.Equal(reviews + 1, Lines("RequestReview"));
            Assert.Equal(shown + promotions, Lines("[CrossPromotion] show"));
        }
    }

    [Fact]
    public void AReplayedLevelKeepsTheSavedProgress()
    {
        // Progress at 8 while trunk 1 replays level 1; finishing it must not lower the saved
        // value.
        Saved(8);
        Start();
        OpenTrunk(1);
        Assert.Equal(1, Game.currentLevel);
        FinishLevel();
        Assert.Equal(8, SavedNow()["lastLevelCompleted"]);
    }

    [Fact]
    public void TutorialsAtLevelsZeroFiveAndNineFinishAndAreSaved()
    {
        // Selects the Chinese strings checked below; Dispose clears LANG. With no Saved call,
        // there are no saved keys, so trunk 1 opens the first tutorial.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        Start();
        OpenTrunk(1);
        Assert.True(Game.is_tutorial);
        Tap(Showing(true));
        Until(() => Game.currentLevel == 1 && !Game.is_tutorial, 10);
        Assert.Equal(1, SavedNow()["tut1_completed"]);

        // With last = 4 or 8 and tutorials unsaved, the trunk opens tutorial level 5 or 9. Tapping
        // its bad friend in window5_2 leads on to level last + 2, showing the warning.
        foreach (var (last, trunk, bad, warning) in new[] { (4, 1, "badMonkey", "注意猴子！"), (8, 2, "badFlash", "小心别碰到闪电!") })
        {
            Saved(last, tutorials: 0);
            Start();
            OpenTrunk(trunk);
            Assert.Contains(Windows(), w => w.window == "window5_2" && w.friend == bad);
            Tap("window5_2");
            Until(() => Game.currentLevel == last + 2, 15);
            Assert.Equal(warning, Seen("message"));
            Assert.Equal(1, SavedNow()[last == 4 ? "tut2_completed" : "tut3_completed"]);
        }
    }

    [Fact]
    public void TappingTheMonkeyEmptiesTheBarVibratesAndEveryWindowComesBackAfterFiveSeconds()
    {
        // Level 6 on template 2, which has five windows. Raising the score to 1 first makes the
        // emptied bar visible as 0.
        Saved(5);
        Start();
        OpenTrunk(1);
        TapRightUntil(() => Scenes.score.value == 1);
        Until(() => Windows().Any(w => w.friend == "badMonkey" && w.state.StartsWith("move")), 120);
        Tap(Windows().First(w => w.friend == "badMonkey").window);
        Wait(0.1f);
        Assert.Equal(0, Scenes.score.value);
        Assert.Equal(1, Lines("[Handheld] Vibrate()"));
        var windows = Scenes.templates[2].windows;
        Assert.All(windows, w => Assert.False(w.GetComponent<BoxCollider>().enabled));
        Wait(5);
        Assert.All(windows, w => Assert.True(w.GetComponent<BoxCollider>().enabled));
        Assert.Equal(5, Windows().Count);
    }

    [Fact]
    public void TappingTheFlashRunsTheWindowsFiveTimesFasterToTheFlashSongForEightSeconds()
    {
        // Level 10 on trunk 2, where the flash friend appears.
        Saved(9);
        Start();
        OpenTrunk(2);
        Until(() => Windows().Any(w => w.friend == "badFlash" && w.state.StartsWith("move")), 30);
        Tap(Windows().First(w => w.friend == "badFlash").window);
        Wait(0.1f);
        var windows = Scenes.templates[2].windows.Select(w => w.GetComponent<windowAuto>());
        Assert.All(windows, w => Assert.Equal(5f, w.timeMultiplier));
        Assert.Equal("flashSong", Seen("music"));
        Wait(8);
        Assert.All(windows, w => Assert.Equal(1f, w.timeMultiplier));
        Until(() => Seen("music") != "flashSong" && Seen("music") != "none", 5);
    }

    [Fact]
    public void HoleWindowsPlayOnlyOnHoleLevelsAndTargetsHaveTwoItemsFromLevelTwelve()
    {
        // Level 8 plays hole windows with single-item targets, level 7 shows none within 10 s, and
        // level 12 targets read "a + b".
        Saved(7);
        Start();
        OpenTrunk(2);
        Until(() => Windows().Any(w => w.window.StartsWith("hole")), 15);
        Assert.DoesNotContain(" + ", Seen("target"));

        Saved(6);
        Start();
        OpenTrunk(2);
        Wait(10);
        Assert.DoesNotContain(Windows(), w => w.window.StartsWith("hole"));

        Saved(11);
        Start();
        OpenTrunk(2);
        Assert.Matches(@"^\S+ \+ \S+$", Seen("target"));
    }

    [Fact]
    public void TwentyFiveWrongTapsAddAWinnerOnALevelOfFiveWindows()
    {
        Saved(5);
        Start();
        OpenTrunk(1);
        int winners = Game.totalWinners;
        // Checking totalWinners before every tap proves the winner is added only by the 25th wrong
        // tap. The count rises only when a tap happened.
        for (int wrong = 0; wrong < 25; Wait(0.1f))
        {
            Assert.Equal(winners, Game.totalWinners);
            string window = Showing(false);
            if (window != null) { Tap(window); wrong++; }
        }
        Assert.Equal(winners + 1, Game.totalWinners);
    }

    [Fact]
    public void HomeStopsTheWindowsAndPlaysTheSplashSong()
    {
        Saved(0);
        Start();
        OpenTrunk(1);
        Send("viewcontroller", "showSplash");
        Wait(0.1f);
        Assert.Equal("splash", Seen("view"));
        Assert.Equal("splashSong", Seen("music"));
        Assert.All(Scenes.templates[0].windows, w => Assert.False(w.GetComponent<windowAuto>().enabled));
        // No friend object is left under any window.
        Assert.All(Scenes.templates[0].windows, w => Assert.Equal(0, w.GetComponent<windowAuto>().friendParent.transform.childCount));
    }

    [Fact]
    public void NoSongPlaysTwiceInARowAndTheLevelsLoopPicksTheSongs()
    {
        Saved(0);
        Start();
        OpenTrunk(1);
        string last = Seen("music");
        Assert.Matches("^song[123]$", last);
        for (int i = 0; i < 10; i++)
        {
            Send("musiccontroller", "playMusic");
            // The first argument is read before the assignment, so each new song is compared with
            // the previous one, and last then holds the new song.
            Assert.NotEqual(last, last = Seen("music"));
        }
        Saved(6);
        Start();
        OpenTrunk(2);
        Assert.Matches("^songB[123]$", Seen("music"));
    }

    [Fact]
    public void OwedWinnersComeBackAndDecoysNeverWearTheTarget()
    {
        Saved(11);
        Start();
        OpenTrunk(2);
        // Level 12 uses template 3.
        var windows = Scenes.templates[3].windows.Select(w => w.GetComponent<windowAuto>()).ToArray();
        var owed = new HashSet<windowAuto>();
        bool paid = false;
        for (float t = 0; t < 90; t += 0.1f)
        {
            // A window marked forcedWinner is owed a win. It counts as paid once it is a winner
            // with the mark gone.
            foreach (var w in windows)
                if (w.forcedWinner) owed.Add(w);
                else if (w.winner && owed.Remove(w)) paid = true;
            string target = Seen("target");
            // Each tenth of a second, no moving window except a badMonkey may wear the target
            // unless its component is the winner.
            Assert.DoesNotContain(Windows(), w => w.pieces == target && w.friend != "badMonkey" && w.state.StartsWith("move")
                && !windows.First(a => a.name == w.window).winner);
            Wait(0.1f);
        }
        Assert.True(paid);
    }
}
