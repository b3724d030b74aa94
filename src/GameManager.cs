/*
 * Holds game-wide flags and counters in one lazily created shared instance, so every script reads
 * and writes the same values; because it is a plain class in a static field rather than a scene
 * object, its values carry across scene loads.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;
    public bool isGameOver = false;
    public bool isLevelComplete = false;
    public bool isBackLevelSelection;
    public bool isChecked = true;
    public bool nextMsg;
    public bool isToturialComplete;
    public string GeneralText = string.Empty;
    public bool isGeneral;
    public bool isWalkingStart;
    public int startCount;
    public int objectiveCount;
    public bool isStart;

    /// <summary>
    /// The first read creates the instance and every later read returns that same object.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
