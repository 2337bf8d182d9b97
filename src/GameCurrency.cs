/*
 * Writes the coin total from GameData into every Text in CoinText, once in Awake and again on each
 * call to UpdateCurrency.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCurrency : MonoBehaviour
{
    public static GameCurrency mInstance;

    public Text[] CoinText;

    void Awake()
    {
        mInstance = this;
        UpdateCurrency();
    }

    public void UpdateCurrency()
    {
        for (int i = 0; i < CoinText.Length; i++)
        {
            CoinText[i].text = GameData.GetTotalCoins().ToString();
        }
    }

}
