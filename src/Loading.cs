/*
 * Loads a race scene in the background while showing progress. Start shows the text for
 * ModeSelection.modeselected, picks Location_1 or Location_2 at random, and for modes 1 and 3 also
 * sets ModeSelection.level. Scene activation is held back so the bar can fill. Update releases it
 * once progress reaches 0.9, which is where Unity stops while activation is blocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RGSK;
using UnityEngine.UI;

[System.Serializable]

public class Loading : MonoBehaviour {
    public AsyncOperation async;
    public Text loadingtext;
    public Text t1, t2, t3;


    public Image loadingbar;

    void Check()
    {
        if (ModeSelection.modeselected == 1)
        {
            t1.gameObject.SetActive(true);
        }
        if (ModeSelection.modeselected == 2)
        {
            t2.gameObject.SetActive(true);
        }
        if (ModeSelection.modeselected == 3)
        {
            t3.gameObject.SetActive(true);

        }
    }
    void Start()
    {
        Check();
        if (ModeSelection.modeselected == 1)
        {
            // Integer Random.Range excludes its upper bound, so this picks scene 1 or 2.
            int sc=Random.Range(1, 3);
            ModeSelection.level = 1;
            // Until "Mode1" is stored, mode 1 uses level 1. After that, the level is drawn from 1
            // to 15.
            if (!PlayerPrefs.HasKey("Mode1"))
            {
                ModeSelection.level = 1;
            }
            else
            {
                ModeSelection.level=Random.Range(1,16);
            }
            print(ModeSelection.level);
            async = SceneManager.LoadSceneAsync("Location_"+sc);
        }

        if (ModeSelection.modeselected == 3)
        {
            int sc = Random.Range(1, 3);
            ModeSelection.level = 1;
            if (!PlayerPrefs.HasKey("Mode3"))
            {
                ModeSelection.level = 1;
            }
            else
            {
                ModeSelection.level = Random.Range(1, 16);
            }
            async = SceneManager.LoadSceneAsync("Location_" + sc);
        }
        if(ModeSelection.modeselected==2)
        {
            int sc = Random.Range(1, 3);
            async = SceneManager.LoadSceneAsync("Location_" + sc);
        }

        // modeselected must be 1, 2 or 3 so that async is assigned before this line.
        async.allowSceneActivation = false;
    }
    void Update()
    {
        if(async!=null)
        {
        // Progress stays at 0.9 while activation is blocked, so the bar shows at most 90 % before
        // the scene switches.
        loadingbar.fillAmount=async.progress;
            loadingtext.text = ((int)(async.progress * 100)).ToString() + " %";
            if (async.progress >= 0.9f)
            {
                async.allowSceneActivation = true;
            }
        }
        
    }
}
