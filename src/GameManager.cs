/*
 * Singleton that starts a level through UIManager and, in challenge mode, sets the timer maximum
 * to 32 and starts it. Each frame it watches UIManager's isFailTimer and ends the game only once,
 * marking it failed.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static bool isFail;
    public static bool isFailAd;
    public bool IsStart;
    public bool gameEnded;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void OnClickStartGame()
    {
        UIManager.Instance.StartGame();
        if (ChangeScene.isDiff)
        {
            UIManager.Instance.SetMaxValue(32);
            UIManager.Instance.StartIE();
        }
    }

    void Update()
    {
        if (UIManager.Instance.isFailTimer && !gameEnded)
        {
            gameEnded = true;
            isFail = true;
            UIManager.Instance.Lose();
        }
    }
}
