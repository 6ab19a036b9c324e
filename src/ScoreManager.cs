using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;

    public Text scoreText;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Adds to the score in PlayerPrefs and shows it; AddScore(0) only refreshes the display.
    /// </summary>
    public void AddScore(int value)
    {
        PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + value);
        scoreText.text = PlayerPrefs.GetInt("scoreValue").ToString();
    }
}
