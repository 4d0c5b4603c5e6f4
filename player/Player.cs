// The player program: does the engine's part for the scripts in src/. It loads the scenes Scenes builds, runs
// frames of 1/30 s on a simulated clock and reads commands from standard input: tap, send, wait and look.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Simulated time moves only inside commands: every frame goes through Engine.RunFrame with the
/// fixed Frame step, so nothing happens between input lines, however long the program waits for
/// them.
/// </summary>
public static class Player
{
    /// <summary>
    /// One frame is about 0.0333 s; Wait turns seconds into a count of these, and Tap spends two of
    /// them.
    /// </summary>
    public const float Frame = 1f / 30;

    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int? seed = null;
        // Arguments are read in pairs, so a trailing flag without a value is ignored and an
        // unknown flag is skipped together with the word after it; a seed that is not an integer
        // makes int.Parse throw before anything starts.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        // Start only records scene 0 as pending; this first frame is what builds the intro and
        // runs the Start and Update of its scripts before the first prompt.
        Scenes.Start(prefs, seed);
        Engine.RunFrame(Frame);
        Console.WriteLine("intro loaded; commands: tap NAME, send NAME METHOD [ARG], wait SECONDS, look");
        // Input ends when ReadLine returns null, so a piped command file runs to its end and the
        // program then exits.
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces do not change the word count, and a blank
        // line returns before anything is echoed.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + line);
        // Each command needs its exact word count: tap 2, wait 2, look 1, send at least 3, where a
        // fifth word or more is ignored; wait parses with the invariant culture, so "wait 1.5"
        // works and "wait 1,5" falls to the last branch.
        if (words[0] == "tap" && words.Length == 2) Tap(words[1]);
        else if (words[0] == "send" && words.Length >= 3) Send(words[1], words[2], words.Length > 3 ? words[3] : null);
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Wait(s);
        else if (words[0] == "look" && words.Length == 1) foreach (var l in Look()) Console.WriteLine(l);
        else Console.WriteLine($"no such command: {line}");
    }

    public static void Wait(float seconds)
    {
        // The count is rounded, so "wait 0.5" runs 15 frames, "wait 1" runs 30, and a time under
        // half a frame, such as 0.01 s, runs none.
        for (int i = 0, n = (int)Math.Round(seconds / Frame); i < n; i++) Engine.RunFrame(Frame);
    }

    /// <summary>A finger down on the object's collider for one frame, lifted the next.</summary>
    public static bool Tap(string name)
    {
        // Only active objects count here, and the name must be unique among them; an inactive
        // object with the same name does not stop a tap.
        var found = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
        if (found.Length != 1)
        {
            Console.WriteLine(found.Length == 0 ? $"no active object named {name}" : $"{found.Length} active objects are named {name}");
            return false;
        }
        var box = found[0].GetComponent<BoxCollider>();
        if (box == null) { Console.WriteLine($"{name} has no collider to tap"); return false; }
        // The sum is a Vector3 whose z is dropped by the conversion to Vector2, so the touch lands
        // at the world x and y of the collider's center, which the stub camera takes directly as
        // screen coordinates.
        Vector2 at = found[0].transform.position + box.center;
        Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
        Engine.RunFrame(Frame);
        // Each phase stays in Input for exactly one frame, because SetTouches holds its touches
        // until it is called again.
        Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
        Engine.RunFrame(Frame);
        // Clearing the touches keeps the Ended touch from being seen again on every frame of a
        // later wait.
        Input.SetTouches();
        return true;
    }

    /// <summary>What a UI button or an animation event does: calls the method on the object's scripts.</summary>
    public static bool Send(string name, string method, string arg)
    {
        var all = Engine.Objects.Where(o => o.name == name).ToArray();
        // Unlike tap, an inactive object is accepted here; among several with the name, the first
        // active one wins, and otherwise the first one found.
        var target = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
        if (target == null) { Console.WriteLine($"no object named {name}"); return false; }
        // The GameObject itself is a receiver too, so its own methods can be sent, as in "send
        // splash SetActive 0"; FindMethod takes the first instance method of that name with at
        // most one parameter, searching the class before its bases.
        var receivers = target.GetComponents<MonoBehaviour>().Cast<object>().Append(target)
            .Select(r => (r, m: Engine.FindMethod(r.GetType(), method))).Where(x => x.m != null).ToArray();
        if (receivers.Length == 0) { Console.WriteLine($"{name} has no method {method}"); return false; }
        foreach (var (receiver, m) in receivers)
        {
            var ps = m.GetParameters();
            object value = null;
            // A one-parameter method needs an argument that converts, unless the argument is
            // missing and the parameter has a default; a failure returns false at once, after any
            // earlier receivers in the list have already been called.
            if (ps.Length == 1 && (arg == null || !Convert(arg, ps[0].ParameterType, out value)))
            {
                if (arg == null && ps[0].HasDefaultValue) value = ps[0].DefaultValue;
                else { Console.WriteLine($"no such value for {method}: {arg}"); return false; }
            }
            try
            {
                // A method with no parameters is called with no arguments, so a word given for it
                // is ignored.
                object result = m.Invoke(receiver, ps.Length == 0 ? null : new[] { value });
                // A C# iterator method runs none of its body until MoveNext, so without
                // StartCoroutine a sent coroutine would do nothing.
                if (result is System.Collections.IEnumerator routine && receiver is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        }
        // The result is true once every receiver was tried, even if one of them threw and was only
        // reported.
        return true;
    }

    static bool Convert(string arg, Type type, out object value)
    {
        value = null;
        var number = CultureInfo.InvariantCulture;
        // Kinds are tried in order: int, float, bool, then a named asset, then a scene object; a
        // bool is given as an integer, 0 for false and any other for true, so the word "true" is
        // not a bool here.
        if (type == typeof(int) && int.TryParse(arg, NumberStyles.Integer, number, out int i)) value = i;
        else if (type == typeof(float) && float.TryParse(arg, NumberStyles.Float, number, out float f)) value = f;
        else if (type == typeof(bool) && int.TryParse(arg, out int b)) value = b != 0;
        else if (Scenes.assets.TryGetValue(arg, out var asset) && type.IsInstanceOfType(asset)) value = asset;
        else
        {
            // The first live object with that name is used, active or not; a GameObject parameter
            // gets the object, any other type the first of its components that is an instance of
            // it.
            var go = Engine.Objects.FirstOrDefault(o => o.name == arg);
            if (go != null) value = type == typeof(GameObject) ? go : go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        // A null value counts as failure, so no argument converts to null.
        return value != null;
    }

    /// <summary>What the screen shows, one line a thing, with the names tap takes.</summary>
    public static List<string> Look()
    {
        var lines = new List<string>();
        // Only BuildGame sets game, so until the game scene is first built, look reports the intro
        // and nothing else.
        if (Scenes.game == null)
        {
            lines.Add("view: intro");
            return lines;
        }
        var view = Scenes.view;
        // The views are tried in this order, and the first whose own active flag is set decides
        // what is listed.
        if (view.splash.activeSelf)
        {
            lines.Add("view: splash");
            foreach (var t in Scenes.trunks) lines.Add($"{t.name}: {(t.unlocked ? "open" : "locked")}");
        }
        else if (view.game.activeSelf) LookGame(lines);
        else if (view.multiplayer.activeSelf) LookMultiplayer(lines);
        else lines.Add("view: none");
        if (Scenes.message.gameObject.activeSelf) lines.Add($"message: {Scenes.message.message.text}");
        // Each child of the music object carries one AudioSource; the song shown is the child that
        // is playing and is also the music controller's current music source, named by its object.
        var song = Scenes.music.transform.Cast<Transform>().Select(t => t.GetComponent<AudioSource>())
            .FirstOrDefault(s => s.isPlaying && s == Scenes.music.music);
        lines.Add($"music: {(song != null ? song.name : "none")}");
        return lines;
    }

    static void LookGame(List<string> lines)
    {
        var g = Scenes.game;
        var s = Scenes.score;
        lines.Add("view: game");
        lines.Add($"level: {g.currentLevel}{(g.is_tutorial ? " (tutorial)" : "")}");
        // currentDress counts from zero, and Min keeps the line in range once it reaches
        // totalDress: with 5 dresses, a currentDress of 5 shows "5 of 5", not "6 of 5".
        lines.Add($"dress: {Math.Min(g.currentDress + 1, g.totalDress)} of {g.totalDress}");
        lines.Add($"score: {s.value}");
        // Stars are counted as active stars over active star backgrounds; Scenes builds both
        // inactive, so a fresh level shows "0 of 0".
        lines.Add($"stars: {s.stars.Count(x => x.activeSelf)} of {s.starsBackground.Count(x => x.activeSelf)}");
        lines.Add($"target: {Target(s.top_item_parent, s.mid_item_parent, s.low_item_parent)}");
        // Only active templates are listed; hole1 and hole2 are null in templates smaller than
        // five, so the filter drops them.
        foreach (var t in Scenes.templates.Where(t => t.gameObject.activeSelf))
            foreach (var w in t.windows.Append(t.hole1).Append(t.hole2).Where(w => w != null))
            {
                var a = w.GetComponent<windowAuto>();
                // Tutorial windows are read through their windowAuto parents too, which
                // Scenes.BuildWindow shares with the WindowTutorial component.
                LookWindow(lines, w, a.friendParent.transform, a.thingParent.transform);
            }
    }

    static void LookMultiplayer(List<string> lines)
    {
        lines.Add("view: multiplayer");
        foreach (var r in Scenes.readyWindows)
            lines.Add($"{r.name}: {string.Join(", ", r.friendParent.transform.Cast<Transform>().Select(t => Clean(t.name)))}");
        // The two players match the two-slot arrays Scenes.BuildMultiplayer fills.
        for (int p = 0; p < 2; p++)
        {
            var s = Scenes.playerScores[p];
            lines.Add($"player {p + 1}: score {s.value}, stars {s.stars.Count(x => x.activeSelf)}, target {Target(s.top_item_parent, s.mid_item_parent, s.low_item_parent)}");
            foreach (var w in Scenes.playerWindows[p])
            {
                var wm = w.GetComponent<windowMultiplayer>();
                LookWindow(lines, w, wm.friendParent.transform, wm.thingParent.transform);
            }
        }
    }

    static void LookWindow(List<string> lines, GameObject window, Transform friends, Transform things)
    {
        // The last child is the friend shown; the Object null test skips one already marked
        // destroyed, and a window with no friend gives no line.
        var friend = friends.Cast<Transform>().Select(t => t.gameObject).LastOrDefault(f => f != null);
        if (friend == null) return;
        var pieces = things.Cast<Transform>().Select(t => Clean(t.name)).ToArray();
        // state is the last name given to Animator.Play and is empty until then; it is internal to
        // the stub assembly, whose InternalsVisibleTo lets this program read it.
        lines.Add($"{window.name}: {Clean(friend.name)} wearing {(pieces.Length > 0 ? string.Join(" + ", pieces) : "nothing")}, {friend.GetComponent<Animator>().state}");
    }

    static string Target(params GameObject[] parents)
    {
        // Pieces are listed top, then mid, then low, as the parents are passed.
        var pieces = parents.SelectMany(p => p.transform.Cast<Transform>()).Select(t => Clean(t.name)).ToArray();
        return pieces.Length > 0 ? string.Join(" + ", pieces) : "none";
    }

    /// <summary>
    /// Strips the "(Clone)" suffix that Instantiate adds and the "obj_of_" prefix of the library's
    /// object prefabs, so "obj_of_hat_a(Clone)" shows as "hat_a".
    /// </summary>
    static string Clean(string name) => name.Replace("(Clone)", "").Replace("obj_of_", "");
}
