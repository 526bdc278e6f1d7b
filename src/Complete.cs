/*
 * Drives the race-complete panel. When the panel is enabled it shows the saved coin total, asks
 * PluginManager for a level-completed interstitial if an instance exists, labels the double-reward
 * button with half of RaceUI.doublereward, and starts the PlayAnim coroutine. Button clicks arrive
 * as strings in CompleteActions. Each one either calls PluginManager for ads, purchases, more
 * games or sharing, or schedules a scene load half a second later through Invoke. The ad callbacks
 * DoubleRewardSuccess and VideoSuccess add coins to the "Coins" PlayerPrefs key and refresh the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RGSK;

[System.Serializable]

public class Complete : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance, so other code can reach the panel
    /// statically.
    /// </summary>
    public static Complete ins=null;
    public GameObject _shopanel;
    public Text _coinstext;
    public GameObject _doublereward;
    public static int stars;
    public Text doublerewardtext;
    
    void Awake()
    {
        ins = this;
    }

    void OnEnable()
    {
        UpdateCash();

        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowLevelCompletedInterstitialAd();

        }

        if (doublerewardtext != null)
        {
            // Shows the bonus a double reward will add, which is half of RaceUI.doublereward, the
            // same amount DoubleRewardSuccess credits. For example, 300 displays 150, and integer
            // division drops an odd remainder, so 301 also shows 150.
            doublerewardtext.text= (RaceUI.doublereward/2).ToString();
        }

        StartCoroutine("PlayAnim");

      

    }

    public void UpdateCash()
    {
        int _cash = PlayerPrefs.GetInt("Coins");
        _coinstext.text = _cash.ToString();
        Debug.LogError(_cash);
    }

    void Update()
    {

    }
	
    /// <summary>
    /// Each branch is a separate if that matches an exact string, so a name that matches none does
    /// nothing. Scene changes are delayed 0.5 s through string-named Invoke targets.
    /// </summary>
    public void CompleteActions(string buttonname)
	{
        
        
        if (buttonname == "Home")
        {
            // Home and Next both reset ModeSelection.level to -1 and load the same Menu scene.
            // Only Menu.menuopen, set to 1 or 2, tells the menu which page to open.
            ModeSelection.level = -1;
            Menu.menuopen = 1;
            Invoke("ShowMenu", 0.5f);
        }
        if (buttonname == "Next")
        {
            ModeSelection.level = -1;
            Menu.menuopen = 2;
            Invoke("ShowNextPage", 0.5f);
        }
        if (buttonname == "Retry")
        {
            Invoke("Retry", 0.5f);
        }
		if(buttonname=="Double")
		{
			if (PluginManager.Instance)
			{
				PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.DoubleReward);
			}
			print("double");
		}
         if (buttonname == "Video")
        {
            if (PluginManager.Instance)
            {
                PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.Video);
            }
            print("video");
        }
     
		if(buttonname=="Moregames")
		{
			if (PluginManager.Instance)
			{
				PluginManager.Instance.MoreGames();
			}
			print("moregames");
		}
        if(buttonname=="Shop")
        {
            Invoke("ShopPage", 0.5f);
        }
        if (buttonname == "UnlockLevels")
        {
            if (PluginManager.Instance)
            {
                PluginManager.Instance.PurchaseProduct((int)PurchaseType_CaltaVo.UnlockLevels);
            }
            print("UnlockLevels");
        }
        if (buttonname == "UnlockBikes")
        {
            if (PluginManager.Instance)
            {
                PluginManager.Instance.PurchaseProduct((int)PurchaseType_CaltaVo.UnlockBikes);
            }
            print("UnlockBikes");
        }

		if(buttonname=="Share")
		{
			if (PluginManager.Instance)
			{
				PluginManager.Instance.FacebookLogin(FacebookHandler_CaltaVo.SignIn.SHARE);
				
			}
		}
    }

    void ShopPage()
    {
        _shopanel.SetActive(true);
        print("ShopPage");
    }
	

    void Retry()
    {
        SceneManager.LoadScene("Loading");

    }

    void ShowMenu()
    {
       
        SceneManager.LoadScene("Menu");
    }

    void ShowNextPage()
    {
        SceneManager.LoadScene("Menu");

    }

    /// <summary>
    /// Callback after the double-reward video. It adds half of RaceUI.doublereward to the stored
    /// coins: with 300 earned and 1000 saved, the total becomes 1150. It then disables the double
    /// button so it can't be pressed again on this panel.
    /// </summary>
    public void DoubleRewardSuccess()
    {

        Debug.LogError(RaceUI.doublereward);
        int _coins = RaceUI.doublereward/2;
        int _cash = PlayerPrefs.GetInt("Coins");
        Debug.LogError(_cash);
        _cash += _coins;
        Debug.LogError(_cash);
        PlayerPrefs.SetInt("Coins", _cash);
        UpdateCash();
        _doublereward.GetComponent<Button>().interactable=false;
    }

    /// <summary>
    /// Flat 500-coin reward for the plain video ad, added to the stored total and shown at once.
    /// </summary>
    public void VideoSuccess()
    {
        int _cash = PlayerPrefs.GetInt("Coins");
        _cash += 500;
        PlayerPrefs.SetInt("Coins", _cash);
        UpdateCash();

    }
}
