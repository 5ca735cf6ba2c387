/*
 * Serializable record of player statistics: counters, percentages and play time, plus two
 * dictionaries. One tallies games per car and the other tallies kills per opposing car. The tally
 * methods update a dictionary, then recompute the cached favoriteCar or deadliestNemesis
 * localization key. Those string fields therefore stay current only when counts go through
 * IncreasePlayTimesToCar and AddKillToNemesis. Finding the top entry scans the whole dictionary,
 * and ties go to the first entry met in enumeration order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using Utils;

#pragma warning disable 693

namespace Serializer
{
    [System.Serializable]
    public class Statistics
    {
        public int gamesPlayed1PScore;
        public int gamesPlayed2PScore;
        public int gamesPlayed1PKot;

        public float kotAverageScore;
        public int gamesWon1PScore;
        
        public int helmetSmashed;
       
        public int missionCompleted;
     
        public int killedByMeteor;
      
        public int killedByWater;
      
        public int flawlessVictories;
      
        public int unicornsKilled;

        /// <summary>
        /// OptionalField lets .NET serialization read older saved data that lacks this field,
        /// leaving it at 0 instead of failing.
        /// </summary>
        [OptionalField]
        public int headshots;
        [OptionalField]
        public int dailyChallengesCompleted;
       
        public float openCarsPercentage;
        public float openArenasPercentage;
        public float openHelmetsPercentage;

        public float totalPlayTimeHours;
        /// <summary>
        /// Cached localization key of the most-played car, rewritten by IncreasePlayTimesToCar. It
        /// is empty when no car with an id above 0 has been played.
        /// </summary>
        public string favoriteCar;
        /// <summary>
        /// Cached key of the car with the most recorded kills, rewritten by AddKillToNemesis
        /// through NemesisCar.
        /// </summary>
        public string deadliestNemesis;
        /// <summary>
        /// The same OptionalField rule covers the football and later counters below.
        /// </summary>
        [OptionalField]
        public int footballGamesStarted;
        [OptionalField]
        public int footballMatchesWon;
        [OptionalField]
        public int football2PMatchesPlayed;

        [OptionalField]
        public int charactersUnlocked;
        [OptionalField]
        public int dailySportsChallengesCompleted;
        [OptionalField] public int upgradePointsUsed;
        [OptionalField]
        public int highestStarAmount;

        /// <summary>
        /// Maps a car id to the number of times it was played.
        /// </summary>
        public SerializableDictionary<int, int> favoriteCarDict;
        /// <summary>
        /// Maps an opposing car id to the number of kills recorded for it.
        /// </summary>
        public SerializableDictionary<int, int> deadliestNemesisDict;

        /// <summary>
        /// The constructor creates both dictionaries, but the methods below still check for null
        /// before using them.
        /// </summary>
        public Statistics()
        {
            deadliestNemesisDict = new SerializableDictionary<int, int>();
            favoriteCarDict = new SerializableDictionary<int, int>();
        }
        
        /// <summary>
        /// These properties read and write the public fields directly. Because the fields stay
        /// public, either route changes the same value.
        /// </summary>
        public int GamesPlayed1PScore
        {
            get { return gamesPlayed1PScore; }
            set
            {
                gamesPlayed1PScore = value;
            }
        }

        public int GamesPlayed2PScore
        {
            get { return gamesPlayed2PScore; }
            set
            {
                gamesPlayed2PScore = value;
            }
        }

        public int GamesPlayed1PKot
        {
            get { return gamesPlayed1PKot; }
            set
            {
                gamesPlayed1PKot = value;
            }
        }

        public float KotAverageScore
        {
            get { return kotAverageScore; }
            set
            {
                kotAverageScore = value;
            }
        }

        public int GamesWon1PScore
        {
            get { return gamesWon1PScore; }
            set
            {
                gamesWon1PScore = value;
                GameManager gameManager = SingletonBase<GameManager>.Instance;
            }
        }

        public int HelmetSmashed
        {
            get
            {
                return helmetSmashed;
            }
            set
            {
                helmetSmashed = value;
            }
        }

        public int MissionCompleted
        {
            get { return missionCompleted; }
            set
            {
                missionCompleted = value;
            }
        }

        public int KilledByMeteor
        {
            get { return killedByMeteor; }
            set { killedByMeteor = value; }
        }

        public int KilledByWater
        {
            get { return killedByWater; }
            set { killedByWater = value; }
        }

        public int FlawlessVictories
        {
            get { return flawlessVictories; }
            set
            {
                flawlessVictories = value;
                GameManager gameManager = SingletonBase<GameManager>.Instance;
            }
        }

        public int UnicornsKilled
        {
            get { return unicornsKilled; }
            set { unicornsKilled = value; }
        }

        public int Headshots
        {
            get { return headshots; }
            set
            {
                headshots = value;
                GameManager gameManager = SingletonBase<GameManager>.Instance;
            }
        }

        public int DailyChallengesCompleted
        {
            get { return dailyChallengesCompleted; }
            set { dailyChallengesCompleted = value; }
        }

        public float OpenCarsPercentage
        {
            get { return openCarsPercentage; }
            set { openCarsPercentage = value; }
        }

        public float OpenArenasPercentage
        {
            get { return openArenasPercentage; }
            set { openArenasPercentage = value; }
        }

        public float OpenHelmetsPercentage
        {
            get { return openHelmetsPercentage; }
            set { openHelmetsPercentage = value; }
        }

        public float TotalPlayTimeHours
        {
            get { return totalPlayTimeHours; }
            set
            {
                totalPlayTimeHours = value;
            }
        }

        /// <summary>
        /// Adds one play for carID, starting at 1 for a car not seen before, then recomputes
        /// favoriteCar. For example, {4:2} with carID 4 gives {4:3}, and with carID 9 gives {4:2,
        /// 9:1}.
        /// </summary>
        public void IncreasePlayTimesToCar(int carID)
        {
            if (favoriteCarDict == null)
            {
                favoriteCarDict = new SerializableDictionary<int, int>();
            }

            if (favoriteCarDict.ContainsKey(carID))
            {
                favoriteCarDict[carID]++;
            }
            else
            {
                favoriteCarDict.Add(carID, 1);
            }
            favoriteCar = FavoriteCar();
        }

        /// <summary>
        /// returns -1 if dictionary is empty
        /// </summary>
        /// <returns></returns>
        public int WhichCarIsFavorite()
        {
            // Starting from -1 means any count, even 0, beats it. So a non-empty dictionary always
            // yields one of its keys, and an empty or null one yields -1.
            int vHighestValue = -1;
            int vCarID = -1;
            if (favoriteCarDict == null)
                return vCarID;
            foreach (KeyValuePair<int, int> entry in favoriteCarDict)
            {
                // Strict > keeps the first entry met on a tie: {3:4, 7:4}, enumerated in that
                // order, gives 3.
                if (favoriteCarDict[entry.Key] > vHighestValue)
                {
                    vHighestValue = favoriteCarDict[entry.Key];
                    vCarID = entry.Key;
                }

            }

            return vCarID;
        }

        /// <summary>
        /// Runs the same scan as WhichCarIsFavorite, but maps the winner to its car's
        /// localizationKey through GameManager.GetCar.
        /// </summary>
        public string FavoriteCar()
        {
            if (favoriteCarDict != null)
            {
                int vHighestValue = -1;
                int vCarID = -1;
                foreach (KeyValuePair<int, int> entry in favoriteCarDict)
                {
                    if (favoriteCarDict[entry.Key] > vHighestValue)
                    {
                        vHighestValue = favoriteCarDict[entry.Key];
                        vCarID = entry.Key;
                    }
                }
                // Ids of 0 or below, including the -1 of an empty dictionary, give an empty string
                // instead of a GetCar lookup.
                if (vCarID > 0)
                {
                    return SingletonBase<GameManager>.Instance.GetCar(vCarID).localizationKey;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        public string NemesisCar()
        {
            if (deadliestNemesisDict != null)
            {
                // Key 0 is removed from the stored dictionary itself before the scan, so any call
                // permanently drops a tally kept under id 0.
                if (deadliestNemesisDict.ContainsKey(0))
                {
                    deadliestNemesisDict.Remove(0);
                }
                int vHighestValue = -1;
                int vCarID = -1;
                foreach (KeyValuePair<int, int> entry in deadliestNemesisDict)
                {
                    if (deadliestNemesisDict[entry.Key] > vHighestValue)
                    {
                        vHighestValue = deadliestNemesisDict[entry.Key];
                        vCarID = entry.Key;
                    }

                }

                // As in FavoriteCar, only positive ids are looked up; anything else gives an empty
                // string.
                if (vCarID > 0)
                {
                    return SingletonBase<GameManager>.Instance.GetCar(vCarID).localizationKey;
                }

                return string.Empty;
            }

            // Reached only when the dictionary is null.
            Debug.Log("nemesis dictionary null");
            return string.Empty;
        }

        /// <summary>
        /// this is how we track our deadliest nemesis, karts that win the most games against us
        /// </summary>
        /// <param name="carID"></param>
        public void AddKillToNemesis(int carID)
        {
            if (deadliestNemesisDict == null)
            {
                deadliestNemesisDict = new SerializableDictionary<int, int>();
            }

            // Counts one more kill for carID, or starts it at 1, then refreshes the cached
            // deadliestNemesis key. An id of 0 is counted here but removed again by NemesisCar in
            // the same call.
            if (deadliestNemesisDict.ContainsKey(carID))
            {
                deadliestNemesisDict[carID]++;

            }
            else
            {
                deadliestNemesisDict.Add(carID, 1);
            }
            deadliestNemesis = NemesisCar();
        }

        /// <summary>
        /// returns -1 if dictionary is empty
        /// </summary>
        /// <returns></returns>
        public int WhoIsYourNemesis()
        {
            // This creates an empty dictionary when null. Unlike NemesisCar, it does not remove
            // key 0 first, so a 0 tally already in the dictionary can be returned.
            if (deadliestNemesisDict == null)
            {
                deadliestNemesisDict = new SerializableDictionary<int, int>();
            }

            int vHighestValue = -1;
            int vCarID = -1;
            foreach (KeyValuePair<int, int> entry in deadliestNemesisDict)
            {
                if (deadliestNemesisDict[entry.Key] > vHighestValue)
                {
                    vHighestValue = deadliestNemesisDict[entry.Key];
                    vCarID = entry.Key;
                }

            }

            return vCarID;
        }
    }

}
