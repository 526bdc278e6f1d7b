/*
 * Shows this help panel only on the first launch, when Help is not yet set; Continue closes it.
 */
using UnityEngine;

public class Help_Naperville : MonoBehaviour
{

    void Start()
    {
        if (PlayerPrefs.GetInt("Help") == 1)
        {
            this.gameObject.SetActive(false);
        }
        if (!PlayerPrefs.HasKey("Help"))
        {

            PlayerPrefs.SetInt("Help", 1);
        }
    }

    void Update()
    {

    }

    public void Continue()
    {
        this.gameObject.SetActive(false);
    }
}
