/*
 * Runs the daily login reward. Start creates the reward keys on the first run, then dayCheck
 * compares the saved "PlayDate" with now to decide whether to show today's panel, continue the
 * streak or reset it. GiveGift reveals the single day marker and coin amount for the current
 * streak day, capped at seven. IncreaseScore and FClaim add that day's totalcoinsadded entry to
 * "Coins". totaldays is shared state that GiveGift sets at the end of dayCheck, and every coin
 * credit indexes totalcoinsadded with it, so dayCheck must run before any claim.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Globalization;

public class DailyReward : MonoBehaviour
{
    public GameObject menuobj, thisobj;
    public Image[] daytex;
    public Text[] coinstexts;
    public DateTime current;
    public int totaldays;
    public bool rewardclaimed;
    public int[] totalcoinsadded;
    bool claiming;
    public Text coinstext;

    public GameObject maincam;
    public GameObject[] mainobjs;
    public GameObject _vehiclese;

    void OnEnable()
    {
    }
    public void HideAll()
    {
        for (int i = 0; i < mainobjs.Length; i++)
        {
        }
        ShowAnim();
    }
    /// <summary>
    /// Activates each mainobjs entry and slides it from local x = 0 back to its placed position
    /// over half a second, since iTween.MoveFrom animates from the given value to the current one.
    /// </summary>
    void ShowAnim()
    {
        for (int i = 0; i < mainobjs.Length; i++)
        {
            mainobjs[i].SetActive(true);
            iTween.MoveFrom(mainobjs[i], iTween.Hash("x", 0, "islocal", true, "time", 0.5));
        }
    }
    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    void Start()
    {
        claiming = false;
        UpdateCoins();
        // "FF" marks the first launch: while it is 0 or unset, the menu is shown at once and the
        // key is set to 1.
        if (PlayerPrefs.GetInt("FF") <= 0)
        {
            menuobj.SetActive(true);
            PlayerPrefs.SetInt("FF", 1);
        }
        // First use of the daily system: stamps now as PlayDate and starts the streak at day 1,
        // unclaimed.
        if (PlayerPrefs.GetInt("Daily") <= 0)
        {
            PlayerPrefs.SetString("PlayDate", DateTime.Now.ToString("s"));
            PlayerPrefs.SetInt("Daily", 1);
            PlayerPrefs.SetInt("TotalDays", 1);
            PlayerPrefs.SetInt("RewardClaimed", 0);
        }
        dayCheck();
    }
    public void dayCheck()
    {
        string currDay = PlayerPrefs.GetString("PlayDate");
        // The date is saved in the sortable form, which reads the same under any culture; a date
        // saved in the culture's own form by an earlier version is parsed with the current culture.
        DateTime oldDay;
        if (!DateTime.TryParseExact(currDay, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out oldDay))
        {
            oldDay = System.Convert.ToDateTime(currDay);
        }

        DateTime current = System.DateTime.Now;

        Debug.Log("LastDay: " + oldDay);
        Debug.Log("CurrDay: " + current);

        // Only whole days since the saved time count, because TimeSpan.Days truncates. For
        // example, 23 hours gives 0 and 47 hours gives 1. The count is measured from the stamp,
        // not from calendar midnight.
        System.TimeSpan difference = current.Subtract(oldDay);

        // Within a day and not yet claimed: show the reward panel, and run the slide-in only when
        // the menu is not already visible.
        if (difference.Days < 1 && PlayerPrefs.GetInt("RewardClaimed") == 0)
        {
            print("today");
            thisobj.SetActive(true);
            if (!menuobj.activeInHierarchy)
            {
                HideAll();
            }
            //Today reward claim
        }
        // The else-if chain below belongs to this test, not the one above. Both tests need Days <
        // 1, so the later branches still run exactly when one or more days have passed.
        if (difference.Days < 1 && PlayerPrefs.GetInt("RewardClaimed") == 1)
        {
            print("today");
            Claim();
            thisobj.SetActive(false);
        }
        else if (difference.Days >= 1 && difference.Days < 2)
        {

            // At least one day but less than two continues the streak: restamp with now, add one
            // to TotalDays (3 becomes 4), and reopen the claim.
            Debug.Log("New Reward!");

            PlayerPrefs.SetString("PlayDate", current.ToString("s"));
            totaldays = PlayerPrefs.GetInt("TotalDays");
            PlayerPrefs.SetInt("TotalDays", totaldays + 1);
            PlayerPrefs.SetInt("RewardClaimed", 0);

        }
        else if (difference.Days >= 2)
        {
            // Two or more days away breaks the streak, which goes back to day 1 with a fresh
            // stamp, unclaimed.
            PlayerPrefs.SetInt("TotalDays", 1);
            PlayerPrefs.SetString("PlayDate", System.DateTime.Now.ToString("s"));
            PlayerPrefs.SetInt("RewardClaimed",0);
            Debug.Log("total days greater than 1");

        }
        print(PlayerPrefs.GetInt("TotalDays"));
        GiveGift();
    }

    /// <summary>
    /// Masks every coin label with question marks and hides every day marker, then reveals only the
    /// entry for the current day. TotalDays above 7 is clamped and saved as 7, so from the seventh
    /// day on, index 6 is shown. Indexing uses totaldays-1, so TotalDays must be at least 1, and
    /// daytex, coinstexts and totalcoinsadded each need seven entries.
    /// </summary>
    void GiveGift()
    {
        for (int i = 0; i < coinstexts.Length; i++)
        {
            coinstexts[i].text = "?????";
        }
        totaldays = PlayerPrefs.GetInt("TotalDays");
        print(totaldays);
        if (totaldays >= 7)
        {
            totaldays = 7;
            PlayerPrefs.SetInt("TotalDays", 7);
        }

        for (int i = 0; i < daytex.Length; i++)
        {
            daytex[i].gameObject.SetActive(false);
        }
        daytex[totaldays-1].gameObject.SetActive(true);
        coinstexts[totaldays-1].text = totalcoinsadded[totaldays-1].ToString();

    }

    /// <summary>
    /// Credits the day's coins after 0.8 s and returns to the menu at 2 s.
    /// </summary>
    void ShowPointsEarned()
    {
        Invoke("IncreaseScore", .8f);
        Invoke("Check", 2f);
    }

    /// <summary>
    /// Adds the coins for the current streak day. For example, on day 3 with totalcoinsadded {100,
    /// 200, 300, …} it adds 300, then refreshes the label.
    /// </summary>
    public void IncreaseScore()
    {
        int _cash = PlayerPrefs.GetInt("Coins");
        _cash += totalcoinsadded[totaldays-1];
        PlayerPrefs.SetInt("Coins", _cash);
        UpdateCoins();
    }

    void Check()
    {
        menuobj.SetActive(true);
        thisobj.SetActive(false);
    }
    public void DailyClaim()
    {
		// The claiming flag blocks repeated taps from adding the reward more than once before Claim
		// hides the panel.
		if (!claiming) {
			// The tapped button is read from the event system, so any claim button wired to this
			// handler gets the punch.
			GameObject _sclaim = EventSystem.current.currentSelectedGameObject;
			iTween.PunchScale (_sclaim, iTween.Hash ("x", 0.1, "y", 0.1f, "time", 0.5f));
			claiming = true;
			// RewardClaimed is saved before the panel closes, so a restart on the same day takes
			// the claimed path in dayCheck.
			PlayerPrefs.SetInt ("RewardClaimed", 1);
			IncreaseScore ();

			Invoke ("Claim", 0.5f);
		}
    }
    /// <summary>
    /// _vehiclese must carry both VehicleSelection and Menu components. Their coin labels are
    /// refreshed with the new total before the object is shown and this panel hides.
    /// </summary>
    public void Claim()
    {
        _vehiclese.GetComponent<VehicleSelection>().UpdateCash();
        _vehiclese.GetComponent<Menu>().UpdateCoins();

        _vehiclese.SetActive(true);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Punches the tapped button, then runs FClaim half a second later.
    /// </summary>
    public void FirstClaim()
    {
        GameObject _sclaim = EventSystem.current.currentSelectedGameObject;
        iTween.PunchScale(_sclaim, iTween.Hash("x", 0.1, "y", 0.1f, "time", 0.5f));
       
        Invoke("FClaim", 0.5f);

    }
    /// <summary>
    /// Credits the current day's coins, hides the menu, and shows this panel again with its
    /// slide-in.
    /// </summary>
    public void FClaim()
    {
        int _cash = PlayerPrefs.GetInt("Coins");
        _cash += totalcoinsadded[totaldays - 1];
        PlayerPrefs.SetInt("Coins", _cash);
        UpdateCoins();
        menuobj.SetActive(false);
        this.gameObject.SetActive(true);
        HideAll();
    }
}
