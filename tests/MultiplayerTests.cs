/*
 * Checks two-player matches. StartMatch seeds the game, opens trunk 0, waits for the multiplayer
 * view with two different ready prompts, marks both players ready and waits for six windows. The
 * tests then check the shared target, star counts, the finish and reset of a match, retry and
 * return to splash, and, sampled over 300 seconds, that each screen stays free of repeated
 * characters and of decoys in the target's pieces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : Play
{
    /// <summary>
    /// Players are numbered 1 and 2, while the score list is zero-based, so player 1 is entry 0.
    /// </summary>
    static int StarsOf(int player) => Scenes.playerScores[player - 1].stars.Count(s => s.activeSelf);

    void StartMatch(int seed = 5)
    {
        Start(seed: seed);
        Tap("trunk0");
        Until(() => Seen("view") == "multiplayer" && Seen("ready2") != "", 10);
        Assert.NotEqual(Seen("ready1"), Seen("ready2"));
        Send("multiplayer", "PlayerReady", "1");
        Send("multiplayer", "PlayerReady", "2");
        Until(() => Windows().Count == 6, 5);
    }

    [Fact]
    public void ReadyPlayersShareATargetThreeStarsFinishTheMatchAndTheNextMatchesCanBeWon()
    {
        StartMatch();
        // The text after "target " must be the same on both players' labels.
        Assert.Equal(Seen("player 1").Split("target ")[1], Seen("player 2").Split("target ")[1]);
        TapRightUntil(() => StarsOf(1) == 1, 1);
        Assert.Equal(0, StarsOf(2));
        TapRightUntil(() => Scenes.match.matchFinished, 1);
        // A match finishes on the third star, and the next match begins with player 1's stars back
        // at zero.
        Assert.Equal(3, StarsOf(1));
        Until(() => !Scenes.match.matchFinished && StarsOf(1) == 0, 10);
        Until(() => Seen("ready2") != "", 5);

        Send("multiplayer", "PlayerReady", "1");
        Send("multiplayer", "PlayerReady", "2");
        TapRightUntil(() => StarsOf(2) == 1, 2);
        TapRightUntil(() => Scenes.match.matchFinished, 2);
        Until(() => !Scenes.match.matchFinished && Seen("ready2") != "", 10);

        // The popup is reactivated before each call, because retry is checked by the popup
        // becoming inactive.
        Send("retryPop", "SetActive", "1");
        Send("retryPop", "retry");
        Assert.False(Scenes.retryPop.activeSelf);
        TapRightUntil(() => StarsOf(1) == 1, 1);
        Send("retryPop", "SetActive", "1");
        Send("retryPop", "goToSplash");
        Assert.Equal("splash", Seen("view"));
    }

    [Fact]
    public void PlayersNeverShareACharacterOnOneScreenAndDecoysNeverWearTheTarget()
    {
        StartMatch(seed: 3);
        Assert.Contains(" + ", Seen("player 1"));
        for (float t = 0; t < 300; t += 0.1f)
        {
            foreach (int player in new[] { 1, 2 })
            {
                var shown = Windows().Where(w => w.window.StartsWith($"p{player}window")).ToList();
                Assert.Equal(shown.Count, shown.Select(w => w.friend).Distinct().Count());
                string target = Seen("player " + player).Split("target ")[1];
                // A window in a move state that wears the target's pieces is allowed only when it
                // is marked as the winner.
                Assert.DoesNotContain(shown, w => w.pieces == target && w.state.StartsWith("move")
                    && !GameObject.Find(w.window).GetComponent<windowMultiplayer>().winner);
            }
            Wait(0.1f);
        }
    }
}
