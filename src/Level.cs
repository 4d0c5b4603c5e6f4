/*
 * Editor-creatable asset holding one level's settings: window and dress counts, an on-air time
 * range, mode flags, extras and winners counts with stored defaults, a background color and a list
 * of parameter assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Level", menuName = "Level Template")]
public class Level : ScriptableObject
{
    public int totalWindows;
    public int totalDress;
    public float timeOnAirMin;
    public float timeOnAirMax;
    public bool timeLimitMode;
    public bool randomFriendsMode;
    public bool badFlash;
    public bool badMokey;
    public bool holes;
    public int dress_number;
    public int total_extras;
    public int total_winners;
    public int current_extras;
    public int current_winners;
    public int default_timeOnAir;
    public int defualt_total_extras;
    public int default_total_winners;
    public Color background_color;
    public List<LevelParameters> level_parameters = new List<LevelParameters>();

    [Tooltip("Loop 1 = original, Loop 2 = bossa")]
    public int musicLoop = 1;

    /// <summary>
    /// Copies the stored defaults back into only the extras and winners totals; the current counts,
    /// the default on-air time and all other fields keep their values.
    /// </summary>
    public void SetToDefultDifficulty()
    {
        total_extras = defualt_total_extras;
        total_winners = default_total_winners;
    }
}
