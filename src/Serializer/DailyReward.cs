/*
 * Tracks daily login rewards. TryGetDailyRewardPopup compares server or device time with
 * nextRewardTime and updates the consecutive-day streak. It returns an initialized popup when a
 * reward is due and null otherwise.
 */
using System;
using UnityEngine;

namespace Serializer {
	[System.Serializable]
	public class DailyReward {
        public int consecutiveDays;

        public DateTime previousRewardDate;
        public DateTime nextRewardTime;

        public DailyReward() {
            consecutiveDays = 0;
        }

        public DailyRewardPopup TryGetDailyRewardPopup(DailyRewardPopup dailyRewardPopupScript) {
            // On the first run this returns null before touching any state or saving.
            if(SingletonBase<GameManager>.Instance.FirstRun) {
                return null;
            }
            
            DateTime now = SingletonBase<GameManager>.Instance.GetServerOrDeviceTime();
            Debug.Log("CURR TIME " + now.ToString());
            Debug.Log("NEXT REWARD TIME " + nextRewardTime.ToString());
            // A fresh instance's nextRewardTime is DateTime.MinValue, so the first check after the
            // first run grants a reward.
            if(now > nextRewardTime) { // Reward time
                nextRewardTime = now.AddDays(1).Date;

                // Claiming on day 6 after a day-5 reward continues the streak. Skipping day 6
                // resets it, so the next claim counts as 1.
                if(!now.Date.Equals(previousRewardDate.AddDays(1).Date)) {
                    consecutiveDays = 0;
                }

                previousRewardDate = now.Date;

                consecutiveDays += 1;

                dailyRewardPopupScript.Init(consecutiveDays, nextRewardTime);

                SingletonBase<GameManager>.Instance.SaveGame();

                return dailyRewardPopupScript;
            } else {
                SingletonBase<GameManager>.Instance.SaveGame();

                return null;
            }
        }
    }
}
