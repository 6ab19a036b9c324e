using UnityEngine;

public class MoneyManager : MonoBehaviour
{
    public static MoneyManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Money is kept in PlayerPrefs, so it lasts between games.
    /// </summary>
    public void AddMoney(int value)
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + value);
    }
}
