/*
 * Shows the help panel only on the first run. Start hides it when "Help" is already 1 and
 * otherwise creates the key, so later launches skip it. Continue closes it.
 */
using UnityEngine;
[System.Serializable]
public class Help : MonoBehaviour 
{
	void Start()
    {
        if (PlayerPrefs.GetInt("Help") == 1)
        {
            this.gameObject.SetActive(false);
        }
        
        if (!PlayerPrefs.HasKey("Help"))
        {
            PlayerPrefs.SetInt("Help",1);
        }
	}
	
	void Update ()
    {
	
	}

    public void Continue()
    {
        this.gameObject.SetActive(false);
    }
}
