/*
 * Tracks a daily login streak in PlayerPrefs and pays a coin amount chosen by the streak day.
 * Start seeds the keys on first launch and calls dayCheck, which compares the saved PlayDate with
 * now. Under a day it either shows this panel or, if already claimed, moves on through Claim. One
 * to two days advances TotalDays, and two or more resets it to 1. GiveGift then shows that day's
 * marker and amount, and DailyClaim pays the amount once and hands over to _vehiclese.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DailyReward_Naperville : MonoBehaviour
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
		for (int i = 0; i < mainobjs.Length; i++) {
		}
		ShowAnim ();
	}


	void ShowAnim()
	{
		for (int i = 0; i < mainobjs.Length; i++) {
			mainobjs [i].SetActive (true);
			// MoveFrom slides each object from local x 0 back to its placed position over 0.5 s.
			iTween.MoveFrom (mainobjs [i], iTween.Hash ("x",0,"islocal",true,"time",0.5));
		}
	}

	public void UpdateCoins()
	{
		// GetInt returns 0 when Coins has never been saved, so a new player sees 0.
		coinstext.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}

	void Start()
	{

		claiming = false;
		UpdateCoins ();
		// FF is 0 only before it is first set, so menuobj is forced open once and never again on
		// later launches.
		if (PlayerPrefs.GetInt ("FF") <= 0) {
			menuobj.SetActive (true);
			PlayerPrefs.SetInt ("FF", 1);
		}

		// The first run starts the streak at day 1, dated now and unclaimed, so dayCheck below
		// takes the under-a-day branch.
		if (PlayerPrefs.GetInt ("Daily") <= 0) {
			PlayerPrefs.SetString ("PlayDate", DateTime.Now.ToString ("s"));
			PlayerPrefs.SetInt ("Daily", 1);
			PlayerPrefs.SetInt ("TotalDays", 1);
			PlayerPrefs.SetInt ("RewardClaimed", 0);
		}
		dayCheck ();
	}



	public void dayCheck()
	{
		
		string loadData = PlayerPrefs.GetString("PlayDate");

		// Saved in the sortable form, which reads the same under any culture; an earlier version's
		// date in the culture's own form is parsed with the current culture.
		DateTime old;
		if (!DateTime.TryParseExact (loadData, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out old)) {
			old = Convert.ToDateTime(loadData);
		}

		DateTime current = DateTime.Now;
		Debug.Log("LastDay: " + old);
		Debug.Log("CurrDay: " + current);
		TimeSpan difference = current.Subtract(old);

		// Days counts whole days only, so 23 hours gives 0 and 47 hours gives 1.
		if(difference.Days < 1 && PlayerPrefs.GetInt("RewardClaimed")  == 0)
		{
			print ("today");
			thisobj.SetActive (true);
			// The reward animation runs only when menuobj is not already on screen, for example on
			// the first launch opened in Start.
			if (!menuobj.activeInHierarchy) {
				HideAll ();
			}
		}

		if(difference.Days < 1 && PlayerPrefs.GetInt("RewardClaimed")  == 1)
		{
			print ("today");
			Claim ();
			thisobj.SetActive (false);

		}

		// Example: last visit Monday 10:00, now Tuesday 12:00, so Days is 1. The streak advances
		// and the date moves to now, so the next day is counted from this visit.
		if(difference.Days >= 1  && difference.Days < 2)
		{
			Debug.Log("New Reward!");
			PlayerPrefs.SetString("PlayDate", current.ToString ("s"));

			totaldays = PlayerPrefs.GetInt ("TotalDays");
			PlayerPrefs.SetInt ("TotalDays", totaldays + 1);
			PlayerPrefs.SetInt ("RewardClaimed", 0);
		}


		// Missing a full day drops the streak back to day 1.
		if(difference.Days >= 2 )
		{
			PlayerPrefs.SetInt ("TotalDays", 1);
			PlayerPrefs.SetString ("PlayDate", DateTime.Now.ToString ("s"));
			PlayerPrefs.SetInt ("RewardClaimed", 0);
			Debug.Log ("total days greater than 1");
		}

		print (PlayerPrefs.GetInt ("TotalDays"));

		// GiveGift runs after every branch, so the panel matches whatever TotalDays is now stored.
		GiveGift ();
	}

	void GiveGift()
	{
		for (int i = 0; i < coinstexts.Length; i++) {
			coinstexts [i].text = "?????";
		}

		totaldays = PlayerPrefs.GetInt ("TotalDays");
		print (totaldays);
		// The streak is capped and stored at 7, so day 8 onward keeps paying the seventh amount.
		// The day arrays need seven entries for index totaldays-1.
		if (totaldays >= 7) {
			totaldays = 7;
			PlayerPrefs.SetInt ("TotalDays",7);
		}

		for (int k = 0; k < daytex.Length; k++) {
			daytex [k].gameObject.SetActive (false);
		}
		// Only the current day's marker is shown, and only its amount replaces the "?????"
		// placeholder.
		daytex[totaldays-1].gameObject.SetActive(true);
		coinstexts [totaldays - 1].text = totalcoinsadded [totaldays - 1].ToString ();
	}





	void ShowPointsEarned()
	{
		// Invoke calls by name, so IncreaseScore and Check must keep these names.
		Invoke ("IncreaseScore", 0.8f);
		Invoke ("Check", 2f);
	}

	public void IncreaseScore()
	{
		int oldscore = PlayerPrefs.GetInt ("Coins");
		// Relies on totaldays set by GiveGift; on day 3 this adds totalcoinsadded[2].
		oldscore += totalcoinsadded [totaldays-1];
		PlayerPrefs.SetInt ("Coins", oldscore);
		UpdateCoins ();
	}

	void Check()
	{
		menuobj.SetActive (true);
		thisobj.SetActive (false);
	}

	public void DailyClaim()
	{
		// claiming blocks repeat taps from crediting the coins twice while Claim is delayed.
		if (!claiming) {
			GameObject current = EventSystem.current.currentSelectedGameObject;
			iTween.PunchScale(current,iTween.Hash("x",0.1,"y",0.1f,"time",0.5f));
			claiming = true;

			// Saving the claim first means a later dayCheck the same day goes straight to Claim
			// instead of showing the panel.
			PlayerPrefs.SetInt ("RewardClaimed", 1);

			IncreaseScore ();
			// The 0.5 s delay lets the punch animation play before Claim hides the panel; claiming
			// is cleared only in Start.
			Invoke ("Claim", 0.5f);

		}
	}



	public void Claim()
	{
		// _vehiclese must carry both VehicleSelection and Menu; both coin displays refresh before
		// it replaces this panel.
		_vehiclese.GetComponent<VehicleSelection>().UpdateCash();
		_vehiclese.GetComponent<Menu>().UpdateCoins();
		_vehiclese.SetActive (true);
		this.gameObject.SetActive (false);
	}



	public void FirstClaim()
	{
		GameObject current = EventSystem.current.currentSelectedGameObject;
		iTween.PunchScale(current,iTween.Hash("x",0.1,"y",0.1f,"time",0.5f));
		Invoke ("FClaim", 0.5f);
		 
	}

	/// <summary>
	/// Pays the current day's amount, then swaps menuobj for this panel and animates mainobjs in.
	/// </summary>
	public void FClaim()
	{
		int oldscore = PlayerPrefs.GetInt ("Coins");
		oldscore += totalcoinsadded [totaldays-1];
		PlayerPrefs.SetInt ("Coins", oldscore);
		UpdateCoins ();
		menuobj.SetActive (false);
		this.gameObject.SetActive (true);
		HideAll ();
	}
}
