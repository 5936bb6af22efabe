/*
 * Keeps one persistent date source and measures how long the app has been in use. Awake keeps the
 * first instance alive across scenes and destroys any later copy. Start then either fetches the
 * current time from a web clock feed or uses the device clock. In both paths the first-seen date
 * is stored once in PlayerPrefs under "DateString" as DateTime binary, and later runs compare
 * against it. After a successful fetch, the fetched time also drives the promotion countdowns,
 * which are written into PromotionsManager and into the static specialOfferSeconds array.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using NiobiumStudios;

public class DateMaster : MonoBehaviour
{

    // Events
    public delegate void OnInitialize(bool error = false, string errorMessage = "");

    /// <summary>
    /// oldDate is the first-seen date read back from PlayerPrefs, and currentDate is the date in
    /// use now, taken from the feed or from the device clock.
    /// </summary>
    DateTime currentDate, oldDate, installationDay;

    public bool useWorldClockApi = true;
    public static DateMaster instance;

    /// <summary>
    /// Holds the remaining seconds for each promotion slot, indexed from zero while the upsell keys
    /// count from one; an upsell entry past the sixth throws IndexOutOfRangeException, which the
    /// catch in handlePromotionTimer absorbs, ending the loop early.
    /// </summary>
    public static double[] specialOfferSeconds = new double[6];
    private int connectionRetries;
    public bool isErrorConnect;
    public string worldClockUrl = "http://s01.timefeed.example/feeds/utcnow";
    public string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
    public WorldClock worldClock;
    public int maxRetries = 3;

    public string errorMessage;
    public DateTime now;
    public bool isInitialized;


    void Awake()
    {
        // A second DateMaster destroys its own GameObject, so instance keeps pointing at the first
        // one.
        if (instance != null)
        {
            Destroy(this.gameObject); 
            return;
        }

        instance = this;

        DontDestroyOnLoad(this.gameObject);
    }


    void Start()
    {


        if (useWorldClockApi)
        {
            StartCoroutine("InitializeDate");
        }
        else
        {

            // Only the first run writes the date, so every later run keeps measuring from that
            // original value.
            if (!PlayerPrefs.HasKey("DateString"))
                PlayerPrefs.SetString("DateString", System.DateTime.Now.ToBinary().ToString());

            currentDate = System.DateTime.Now;
            oldDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("DateString", System.DateTime.Now.ToBinary().ToString())));

            print("oldDate: " + oldDate);
            TimeSpan difference = currentDate.Subtract(oldDate);
            print("Difference: " + difference);

            returnDays();


        }
    }

    public IEnumerator InitializeDate()
    {
        WWW wr = new WWW(worldClockUrl);

        yield return wr;

        // On error it retries by recursion until connectionRetries reaches maxRetries, then falls
        // back to the device clock and still marks itself initialized.
        if (wr.isDone && !string.IsNullOrEmpty(wr.error))
        {
            if (connectionRetries >= maxRetries)
            {
                isErrorConnect = true;
                currentDate = System.DateTime.Now;
                errorMessage = wr.error;
                isInitialized = true;
                now = System.DateTime.Now;
            }
            else
            {
                connectionRetries++;
                // Each retry runs as a nested coroutine after the counter has been raised; with
                // maxRetries at 3, the fourth failed request takes the device-clock fallback.
                yield return StartCoroutine (InitializeDate());
            }
        }
        else
        {
            string data = wr.text;
           
            try
            {

                // If the response is not JSON with a currentDateTime field, or the parse fails,
                // control falls into the empty catch, and isInitialized stays false.
                worldClock = JsonUtility.FromJson<WorldClock>(data);

                string date = worldClock.currentDateTime;
                
                now = System.DateTime.Parse(date);
                print("Date::::::::" + now);
                // Adds the device clock's current seconds (0–59) to the parsed time, e.g. a parsed
                // 10:15:00 with the device showing 42 seconds becomes 10:15:42.
                now = now.AddSeconds(System.DateTime.Now.Second);

                string tomorrow = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);


                currentDate = now;

                isInitialized = true;

                if (!PlayerPrefs.HasKey("DateString"))
                    PlayerPrefs.SetString("DateString", currentDate.ToBinary().ToString());

                oldDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("DateString", System.DateTime.Now.ToBinary().ToString())));
                TimeSpan difference = currentDate.Subtract(oldDate);
                returnDays();

                // Runs only after now has been set from the feed, because every countdown is
                // computed by subtracting from now.
                handlePromotionTimer();
            }
            catch
            {
            }


        }
    }

    /// <summary>
    /// Counts whole days between today and the date stored under lastSavedDateString, both taken at
    /// midnight; when that key is absent the default is today, so the result is 0.
    /// </summary>
    public double ConsecutiveDays()
    {
        // get the date time ticks from PlayerPrefs
        DateTime lastDay = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString())));

        // find the difference between the two days

        double days = (DateTime.Now.Date - lastDay).TotalDays;

        return (int)days;

    }

    /// <summary>
    /// Counts the first-seen day as day 1 by truncating and adding one, e.g. 0.5 days gives
    /// (int)1.5 = 1 and 2.3 days gives 3.
    /// </summary>
    public double returnDays()
    {
        double totalDays = (currentDate - oldDate).TotalDays;

        return (int)(totalDays + 1);
    }

    /// <summary>
    /// For example, 3.7 days since installDay gives (int)3.7 + 1 = 4; the cast truncates toward
    /// zero, so a slightly negative span such as -0.2 also gives 1.
    /// </summary>
    public double returnInstallationDay()
    {
        installationDay = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("installDay", System.DateTime.Now.ToBinary().ToString())));

        double totalDays = (currentDate - installationDay).TotalDays;
        print("Total days: " + ((int)totalDays + 1));

        return (int)totalDays + 1;
    }

    public void handlePromotionTimer()
    {
        try
        {
            // Resets the count before the loop so that repeated calls don't add onto an earlier
            // total.
            PromotionsManager.runningOffer = 0;
            // Upsell entries are looked up by the string keys "1", "2", … up to Count, and each
            // one holds an end_time string that DateTime.Parse reads.
            for (int i = 1; i <= PromotionsManager.UpsellSequence.Count; i++)
            {
                string end_time = (string)PromotionsManager.UpsellSequence[i.ToString()]["end_time"];

                PromotionsManager.offerEndTime[i - 1] = DateTime.Parse(end_time);

                TimeSpan time = PromotionsManager.offerEndTime[i - 1].Subtract(now);

                specialOfferSeconds[i - 1] = double.Parse(time.TotalSeconds.ToString());

                PromotionsManager.TimerUpdated = true;

                // Only an offer whose end is still ahead of now counts as running: an end 90 s
                // after now stores 90 and counts, while a past end stores a negative value and
                // does not.
                if (specialOfferSeconds[i - 1] > 0)
                    PromotionsManager.runningOffer += 1;

            }


            // With no running offer, both upsell flags are cleared before the main menu is asked
            // to re-evaluate its upsell popup.
            if (PromotionsManager.runningOffer <= 0)
            {
                PromotionsManager.FirebaseShowUpsellYOYO = 0;
                PromotionsManager.FirebaseShowUpsellInStore = 0;
            }

            if (MainMenuScript.instance != null)
                MainMenuScript.instance.handleUpsellPopup();


        }
        catch
        {

        }

    }

}
