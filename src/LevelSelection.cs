/*
 * Builds the level-select grid and scrolls it by dragging. On enable it locks every level button,
 * then unlocks the first ThemeSelected levels (capped at 15) and labels each with its saved
 * finishing place, while pulsing the unlock buttons. Tapping an open or completed level stores its
 * number in clevel and loads the Loading scene half a second later. Tapping a locked level asks
 * PluginManager for the level-unlock purchase. Update turns horizontal mouse drags into holder
 * movement, clamped between local x -750 and 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.EventSystems;
using RGSK;


[System.Serializable]

public class LevelSelection : MonoBehaviour
{
    public GameObject[] _levels;
    public Sprite lockimg, openimg, compimg;
    /// <summary>
    /// Static, so the level picked here is still set after the Loading scene replaces this one.
    /// </summary>
    public static int clevel=1;
    public GameObject _previouspage;
   	public Text coinstext;
 public AudioClip buttonsound;
 public static LevelSelection ins;
    public GameObject _unlocklevels,_unlockpanel,_dummyunlock;

    public GameObject holder;
    Vector3 startpos, endpos;
    float diff;
    void Awake()
    {
		ins=this;
		}
		void OnEnable()
		{
			UpdateCoins();
			AllLocks();
			ShowLevels ();
        // Both unlock buttons pulse on a repeating spring punch after a one-second delay,
        // restarted on every enable.
        iTween.PunchScale(_unlocklevels.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 1, "easetype",iTween.EaseType.spring, "loopType", iTween.LoopType.loop));
        iTween.PunchScale(_dummyunlock.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay",  1, "easetype",iTween.EaseType.spring, "loopType", iTween.LoopType.loop));

    }

		public void UpdateCoins()
		{
			coinstext.text = PlayerPrefs.GetInt ("Coins").ToString();
		}

		public void ShowLevels()
		{
			if (!PlayerPrefs.HasKey ("ThemeSelected")) {
				PlayerPrefs.SetInt ("ThemeSelected",1);

			}
        // This many buttons from the start of _levels are unlocked. Because of the cap of 15,
        // _levels needs at least min(ThemeSelected, 15) entries.
        int themeselected= PlayerPrefs.GetInt("ThemeSelected",1);

        if(themeselected>=15)
        {
            themeselected=15;
        }

        int counter = PlayerPrefs.GetInt("Position" +1+ clevel);

        for(int i=0;i<themeselected;i++)
        {
            // Child 1 holds the level-number text and child 0 the status text. Each button is
            // resized to its sprite's pixel size.
            _levels[i].gameObject.GetComponent<Image>().sprite=openimg;
            _levels[i].transform.GetChild(1).gameObject.GetComponent<Text>().enabled=true;
            _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(openimg.rect.width, openimg.rect.height);
            int pos = PlayerPrefs.GetInt("Position"+1+i);
            // Button i shows level i+1, and "Position" + 1 + (i+1) concatenates to "Position1"
            // followed by the level number, so i = 0 reads "Position11". A stored 1, 2 or 3 swaps
            // in the completed sprite and names the place. Any other value leaves the button open
            // and labelled Select.
            if (PlayerPrefs.GetInt("Position"+1+(i+1)) == 1)
            {
                _levels[i].gameObject.GetComponent<Image>().sprite = compimg;
                _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(compimg.rect.width, compimg.rect.height);
                _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "1st Position";
            }
            else if (PlayerPrefs.GetInt("Position" +1+(i+1)) == 2)
            {
                _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(compimg.rect.width, compimg.rect.height);
                _levels[i].gameObject.GetComponent<Image>().sprite = compimg;
                _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "2nd Position";
            }
            else if (PlayerPrefs.GetInt("Position" +1+(i+1)) == 3)
            {
                _levels[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(compimg.rect.width, compimg.rect.height);
                _levels[i].gameObject.GetComponent<Image>().sprite = compimg;
                _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "3rd Position";
            }
            else
            {
                _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = "Select";
            }

        }
        
    }

    public void LevelActions(int num)
	{
		GameObject _selected = EventSystem.current.currentSelectedGameObject;
		// Button state comes from comparing sprite references, so it reflects what AllLocks and
		// ShowLevels last assigned.
		if (_selected.GetComponent<Image> ().sprite == openimg || _selected.GetComponent<Image> ().sprite == compimg) {
			PlayButtonSound ();
			clevel = num;
			Invoke ("NextPage", 0.5f);

		}
        if (_selected.GetComponent<Image>().sprite == lockimg && PluginManager.Instance)
        {
            PluginManager.Instance.PurchaseProduct((int)PurchaseType_CaltaVo.UnlockLevels);

        }
		
	}

	public void LActions(string buttonname)
    {
        if (buttonname == "Back")
        {
			PlayButtonSound();
            Invoke("PreviousPage", 0.5f);
        }

       if (buttonname == "UnlockLevels" && PluginManager.Instance)
        {
            PluginManager.Instance.PurchaseProduct((int)PurchaseType_CaltaVo.UnlockLevels);
        }

        // UnlockClose loads the Loading scene with whatever clevel was last set.
        if (buttonname == "UnlockClose")
        {
            Invoke("NextPage", 0.5f);
        }

    }

    void PreviousPage()
    {
        _previouspage.SetActive(true);
        this.gameObject.SetActive(false);
    }

    void NextPage()
    {
        Application.LoadLevel("Loading");
    }
		 /// <summary>
		 /// Resets every button to the locked sprite with both texts hidden, numbering child 1 as
		 /// i+1 so ShowLevels only has to enable it.
		 /// </summary>
		 void AllLocks()
		 {
			 for (int i=0; i<_levels.Length; i++) 
			 {
				 _levels [i].gameObject.GetComponent<Image> ().sprite = lockimg;
				 _levels [i].transform.GetChild (0).gameObject.GetComponent<Text> ().enabled = false;

				 _levels[i].transform.GetChild(1).gameObject.GetComponent<Text>().enabled=false;
				 _levels[i].transform.GetChild(1).gameObject.GetComponent<Text>().text=(i+1).ToString();

				 _levels[i].transform.GetChild(0).gameObject.GetComponent<Text>().text="Lock";
                
			}
		 }

    void PlayButtonSound()
    {
        GetComponent<AudioSource>().clip = buttonsound;
        GetComponent<AudioSource>().Play();
    }
    
    void Update()
        {
        // startpos is the press point. While the button is held, diff is the horizontal pixel
        // distance from that point, and release zeroes all three values so the movement stops.
        if (Input.GetMouseButtonDown(0))
        {
           
             startpos = Input.mousePosition;
           
            
        }
        if (Input.GetMouseButton(0))
        {
          
                endpos = Input.mousePosition;
                 diff = endpos.x - startpos.x;
                print(diff);

           
        }
        if (Input.GetMouseButtonUp(0))
        {
           
            startpos = Vector3.zero;
            endpos = Vector3.zero;
            diff = 0;

        }

        // Speed follows the drag distance, not how fast the pointer moves: 50 px of drag moves the
        // holder 500 units per second for as long as it is held. At either bound, the clamp also
        // resets y and z to 0.
        holder.transform.Translate(diff * 10 * Time.deltaTime, 0, 0);

        if (holder.transform.localPosition.x <=-750)
        {
            holder.transform.localPosition = new Vector3(-750,0,0);
        }
        if (holder.transform.localPosition.x >=0)
        {
            holder.transform.localPosition = new Vector3(0, 0, 0);

        }

    }

  
}
