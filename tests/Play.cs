using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game scene the way the player does, with a PlayerPrefs file and a seed of the test's own,
/// and plays it through the player's taps, sends and looks. A test fails if a script threw.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    int exceptions;

    protected record Shown(string window, string friend, string pieces, string state);

    protected Play() { Console.SetOut(log); }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("LANG", null);
        Assert.True(Engine.exceptionCount == exceptions, "a script threw:\n" + log);
    }

    protected static gamecontroller Game => Scenes.game;

    /// <summary>A returning player: these keys are saved, with today as the last day played unless given.</summary>
    protected void Saved(int lastLevelCompleted, int tutorials = 1, int daysAway = 0)
    {
        var last = DateTime.Now.AddDays(-daysAway);
        File.WriteAllLines(prefs, new[] { $"lastLevelCompleted={lastLevelCompleted}", $"tut1_completed={tutorials}",
            $"tut2_completed={tutorials}", $"tut3_completed={tutorials}", $"last_time_day={last.Day}",
            $"last_time_month={last.Month}", $"last_time_year={last.Year}" });
    }

    protected Dictionary<string, int> SavedNow() =>
        File.ReadAllLines(prefs).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

    protected void Start(int scene = 1, int seed = 5)
    {
        Scenes.Start(prefs, seed, scene);
        exceptions = Engine.exceptionCount;
        Engine.RunFrame(Player.Frame);
    }

    protected static void Wait(float seconds) => Player.Wait(seconds);
    protected static void Tap(string name) => Assert.True(Player.Tap(name));
    protected static void Send(string name, string method, string arg = null) => Assert.True(Player.Send(name, method, arg));

    /// <summary>Lets game time pass a tenth of a second at a time until the condition holds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 60)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Wait(0.1f);
        Assert.True(condition(), "waited " + seconds + " s in vain");
    }

    protected static string Seen(string what) =>
        Player.Look().Where(l => l.StartsWith(what + ": ")).Select(l => l.Substring(what.Length + 2)).FirstOrDefault();

    protected static List<Shown> Windows() => Player.Look()
        .Select(l => Regex.Match(l, @"^(\S+): (\S+) wearing (.+), (\S*)$")).Where(m => m.Success)
        .Select(m => new Shown(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value)).ToList();

    /// <summary>A window on show whose character wears the target, or does not; player 1 or 2 in a match.</summary>
    protected static string Showing(bool target, int player = 0)
    {
        string wanted = player == 0 ? Seen("target") : Seen("player " + player).Split("target ")[1];
        return Windows().Where(w => w.state.StartsWith("move") && !w.friend.StartsWith("bad"))
            .Where(w => player == 0 || w.window.StartsWith($"p{player}window"))
            .FirstOrDefault(w => (w.pieces == wanted) == target)?.window;
    }

    /// <summary>Opens a trunk and waits until the level's windows play.</summary>
    protected static void OpenTrunk(int trunk)
    {
        Tap("trunk" + trunk);
        Until(() => Windows().Count > 0 && Seen("target") != "none", 20);
    }

    /// <summary>Taps windows wearing the target until the condition holds.</summary>
    protected static void TapRightUntil(Func<bool> done, int player = 0, float seconds = 240)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            string window = Showing(true, player);
            if (window != null) Tap(window); else Wait(0.1f);
        }
        Assert.True(done(), "the right taps did not get there");
    }

    protected static int Stars => Scenes.score.stars.Count(s => s.activeSelf);

    /// <summary>Plays the current level's last dress: the dresses before it count as played.</summary>
    protected static void FinishLevel()
    {
        int level = Game.currentLevel;
        Game.currentDress = Game.totalDress - 1;
        TapRightUntil(() => Game.currentLevel != level);
    }

    protected int Lines(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
}
