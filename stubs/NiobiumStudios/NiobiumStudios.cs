// Replaces the Niobium Studios Daily Rewards package types the game uses: the rewards window and the world-clock reply.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NiobiumStudios
{
    // The daily rewards window: shows the prize of the current day and pays it once a day, for as many days as the
    // end screen's date check counts (currentDay below 30, a day after the last claim).
    public class DailyRewardsInterface : MonoBehaviour
    {
        public Canvas canvas;
        public Text textReward;
        public Button btnClaim;

        // The world-clock time of the last claim (as DateTime.ToBinary, like RewardStoredDate, which holds the last opening).
        static DateTime ClaimDate
        {
            get { return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("DailyRewardClaimDate", "0"))); }
            set { PlayerPrefs.SetString("DailyRewardClaimDate", value.ToBinary().ToString()); }
        }

        // ScoreHandlerScript.openDailyRewards stores the world-clock time it opens the window at in RewardStoredDate.
        static bool Available
        {
            get { return PlayerPrefs.GetInt("currentDay") < 30 && (RALVENIXGameConstants.RewardStoredDate - ClaimDate).TotalDays >= 1; }
        }

        // The coins of a reward entry "coins:N" of the zero-based day.
        static int Coins(int day)
        {
            return int.Parse(RALVENIXGameConstants.GetDailyReward(day).Split(':')[1]);
        }

        void Start()
        {
            btnClaim.interactable = Available;
            if (PlayerPrefs.GetInt("currentDay") < 30) textReward.text = Coins(PlayerPrefs.GetInt("currentDay")).ToString();
        }

        // The claim button: adds the day's coins, moves to the next day, keeps the claim time and closes the window.
        public void ClaimPrize()
        {
            if (!Available) return;
            int day = PlayerPrefs.GetInt("currentDay");
            RALVENIXGameConstants.coinBalance += Coins(day);
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
            PlayerPrefs.SetInt("currentDay", day + 1);
            ClaimDate = RALVENIXGameConstants.RewardStoredDate;
            btnClaim.interactable = false;
            RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = false;
            canvas.gameObject.SetActive(false);
        }
    }

    // The time server's reply, read with JsonUtility; currentDateTime has the form yyyy-MM-dd'T'HH:mmzzz.
    [Serializable]
    public class WorldClock
    {
        public string currentDateTime;
    }
}
