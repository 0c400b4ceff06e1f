/*
 * Keeps the coin count in a static field, saved under "noOfCoinsLeft"; MainScreen and GUIManager
 * each claim their static instance in Awake, so the last one woken wins, and UpdateGUI shows the
 * count in coinsText, which must be assigned first.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static int noOfCoinsLeft;

    public static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("noOfCoinsLeft", noOfCoinsLeft);
    }
}

public class MainScreen : MonoBehaviour
{
    public static MainScreen instance;
    public Text coinsText;

    void Awake()
    {
        instance = this;
    }

    public void UpdateGUI()
    {
        coinsText.text = Game.noOfCoinsLeft.ToString();
    }
}

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;
    public Text coinsText;

    void Awake()
    {
        instance = this;
    }

    public void UpdateGUI()
    {
        coinsText.text = Game.noOfCoinsLeft.ToString();
    }
}
