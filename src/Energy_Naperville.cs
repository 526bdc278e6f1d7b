/*
 * Keeps an energy count of up to 10 in PlayerPrefs: pressing A spends one, and while below 10 one
 * point returns every 10 seconds. Start loads or seeds TotalEnergy. Update starts a timer through
 * TimeCalculate when energy first drops below full, guarded by once. When the timer expires it
 * adds a point and clears once, so the next frame starts another timer.
 */
using UnityEngine;
using System;





public class Energy_Naperville : MonoBehaviour  {

    public DateTime currenttime;
    public DateTime nexttime;

    public DateTime reqtime;

    public int totalenergy=10;

    public double timetoshow;

    public bool once;

    void Start ()
    {
		
        if(!PlayerPrefs.HasKey("TotalEnergy"))
        {
            PlayerPrefs.SetInt("TotalEnergy", 10);
        }
        totalenergy = PlayerPrefs.GetInt("TotalEnergy");
        currenttime = DateTime.Now;
        nexttime = currenttime;

        CheckIfRequired();
    }
    public void TimeCalculate()
    {
        currenttime = DateTime.Now;

        nexttime = currenttime.AddSeconds(10);

        print("currenttime :" + currenttime +"  nexttime :" + nexttime);

    }
    void Update ()
    {
	    if(Input.GetKeyDown(KeyCode.A) && totalenergy > 0)
        {
            totalenergy--;
            reqtime = DateTime.Now.AddSeconds(10f);
            // The refill moment is stored as a long time string, which CheckIfRequired reads back
            // and splits on colons.
            PlayerPrefs.SetString("CurrentTime",reqtime.ToLongTimeString());
            print(PlayerPrefs.GetString("CurrentTime"));
            PlayerPrefs.SetInt("TotalEnergy", totalenergy);
        }

        if (currenttime < nexttime)
        {
            currenttime = DateTime.Now;
            // Seconds is the span's seconds part, so during a 10 s wait it reads 9 down to 0.
            timetoshow = (nexttime - DateTime.Now).Seconds;
        }

        if(totalenergy <10 && !once)
        {
            once = true;
            TimeCalculate();
        }

        // Example: at 8 energy, after 10 s it becomes 9 and once clears, then another timer brings
        // it to 10, where refilling stops.
        if (DateTime.Now >= nexttime && totalenergy<10)
        {
            totalenergy++;
            PlayerPrefs.SetInt("TotalEnergy", totalenergy);
            once = false;
        }

    }


    void CheckIfRequired()
    {
        string s= PlayerPrefs.GetString("CurrentTime");
        string[] timeparts = s.Split(':');

        for (int i = 0; i < 3; i++)
        {
        } 
    }
}
