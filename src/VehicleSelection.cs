/*
 * UpdateCash copies the saved Coins preference, 0 if unset, into the linked text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    public Text _coinstext;

    public void UpdateCash()
    {
        int _cash = PlayerPrefs.GetInt("Coins");
        _coinstext.text = _cash.ToString();
    }
}
