using UnityEngine;

// singleton class, ranks the user by his saved scores
public class RankingBoxManager : MonoBehaviour
{
    public static RankingBoxManager instance;

    public void Awake()
    {
        instance = this;
    }

    // sum of the best scores of the unlocked levels
    public int CalculateUserScore()
    {
        int score = 0;
        // Levels 1 to LastUnlockedLevel, missing scores as 0: two unlocked with 300 and 250 give
        // 550.
        for (int level = 1; level <= PlayerPrefs.GetInt("LastUnlockedLevel", 0); level++)
            score += PlayerPrefs.GetInt("Level" + level + "Score", 0);
        return score;
    }
}
