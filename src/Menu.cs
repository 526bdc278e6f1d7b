/*
 * Writes the saved Coins preference into coinstext when UpdateCoins is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public static int menuopen;
    public Text coinstext;

    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }
}
