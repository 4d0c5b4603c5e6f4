/*
 * Counts errors and adds one to the game controller's totalWinners when the count reaches 25, and
 * again at 50; Reset zeroes the count.
 */
using UnityEngine;

public class DifficultyRegulatorPhase1 : MonoBehaviour
{
    public gamecontroller gameController;
    private int error_count;
    
	public void IncreaseErrorCount() {
        error_count++;
    
        if (error_count == 25 || error_count == 50) {
            gameController.totalWinners++;
        }
    }
    
    public void Reset() {
        error_count = 0;
    }
}
