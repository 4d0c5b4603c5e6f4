/*
 * Scene component referencing an array of level assets and a UI text for difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Level[] game_levels;
    public Text difficulty_text;

    public void UpdateDifficulty(int level, int new_difficulty)
    {

    }
}
