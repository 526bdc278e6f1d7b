/*
 * Keeps an energy counter capped at 10 and saved under "TotalEnergy". Pressing A spends one point
 * and saves a refill time, and Update refills points over time. When energy is below 10 and no
 * wait is pending, TimeCalculate sets nexttime ten seconds ahead. Once the clock passes it, one
 * point is added and once is cleared. On the next frame the below-10 check runs before the refill
 * check, so nexttime moves forward again before a second point can be granted.
 */
using UnityEngine;
using System;
using RGSK;

[System.Serializable]

public class Energy : MonoBehaviour 
{
    public int totalenergy = 10;

    public DateTime currenttime, nexttime, reqtime;

    public double timetoshow;

    public bool once;

	void Start () 
    {
        if (!PlayerPrefs.HasKey("TotalEnergy"))
        {
            PlayerPrefs.SetInt("TotalEnergy",10);
        }
        totalenergy = PlayerPrefs.GetInt("TotalEnergy");
        currenttime = System.DateTime.Now;
        nexttime = currenttime;


        CheckIfRequired();
	}


    public void TimeCalculate()
    {
        currenttime = System.DateTime.Now;
        nexttime = currenttime.AddSeconds(10);
        print("currenttime :" + currenttime + "  nexttime :" + nexttime);
    }
	
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.A) && totalenergy > 0)
        {
            totalenergy--;

            reqtime = System.DateTime.Now;
            reqtime = reqtime.AddSeconds(10);
            // Stores only the clock time in the current culture's long-time format, with no date.
            PlayerPrefs.SetString("CurrentTime",reqtime.ToLongTimeString());
            print(PlayerPrefs.GetString("CurrentTime"));
            PlayerPrefs.SetInt("TotalEnergy", totalenergy);

        }

        if (currenttime < nexttime)
        {
            currenttime = System.DateTime.Now;
            // Seconds is just the seconds component of the remaining span (0–59), not the total,
            // which is enough for a ten-second wait.
            timetoshow =(nexttime-System.DateTime.Now).Seconds;
        }


        if (totalenergy < 10 && !once)
        {
            once = true;
            TimeCalculate();
        }


        if (System.DateTime.Now >= nexttime && totalenergy<10)
        {
            totalenergy++;
            PlayerPrefs.SetInt("TotalEnergy", totalenergy);
            once=false;
        }
    }

    void CheckIfRequired()
    {
        string s=PlayerPrefs.GetString("CurrentTime");
        string[] timeparts=s.Split(':');
       
        for (int k = 0; k < 3; k++)
        {
            
        }

        

    }

}
