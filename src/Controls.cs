/*
 * Handles the pre-race control chooser. Start pauses the game with timeScale 0, defaults "Steer"
 * to 1, and syncs the auto-race toggle from the "Auto" key. Choosing tilt or touch saves
 * MobileControlType, restores timeScale to 1 and hides the panel, so the race stays frozen until a
 * choice is made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RGSK;

[System.Serializable]

public class Controls : MonoBehaviour 
{
    /// <summary>
    /// Mirrors PlayerPrefs "Auto" after each CheckAutoButton call: 1 shows the toggle and any other
    /// value hides it.
    /// </summary>
    public static int autorace=1;

    public GameObject togglebutton;

	void Start() 
    {
        if (!PlayerPrefs.HasKey("Steer"))
        {
            PlayerPrefs.SetInt("Steer", 1);
        }
        CheckAutoButton();

        Time.timeScale = 0;
    }

    void CheckAutoButton()
    {
        if (PlayerPrefs.GetInt("Auto") == 1)
        {
            togglebutton.SetActive(true);
            print("1");
        }
        else
        {
            togglebutton.SetActive(false);
            print("2");
        }

        autorace = PlayerPrefs.GetInt("Auto");

    }

    void Update()
    {

    }

    public void ControlActions(int num)
    {
        if (num == 1)
        {
            PlayerPrefs.SetString("MobileControlType", "Tilt");
        }
        if (num == 2)
        {
            PlayerPrefs.SetString("MobileControlType", "Touch");
        }
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    public void AutoRace()
    {
        Check();
        CheckAutoButton();
    }

    /// <summary>
    /// Flips "Auto" between 1 and 2. Any other stored value, including 0 for an unset key, is left
    /// as it is.
    /// </summary>
    void Check()
    {
        print(PlayerPrefs.GetInt("Auto"));
        if (PlayerPrefs.GetInt("Auto") == 1)
        {
            PlayerPrefs.SetInt("Auto", 2);
            return;
        }
        if (PlayerPrefs.GetInt("Auto") == 2)
        {
            PlayerPrefs.SetInt("Auto", 1);

            return;
        }

    }

}
