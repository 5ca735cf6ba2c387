/*
 * Defines a binary-serializable daily challenge template holding a deadline, completion state, a
 * description key with replacement strings, required car and arena IDs, rewards and end
 * conditions. ChallengeWithAction builds a template by running a setup action on a fresh instance.
 * instantiatedChallenge produces an independent copy through a BinaryFormatter round trip, then
 * applies the stored instantiationAction to that copy.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Serializer {
	[System.Serializable]
	public class DailyChallenge {
        public DateTime deadline;

        public bool completed;

        public string descriptionKey;
        public string[] descriptionReplaceStrings;

        public int requirement;

        public int status;

        public int itemId1;
        public int itemId2;

        public bool p1AIOn;
        /// <summary>
        /// Unless a setup action changes them, p2AIOn starts true and p1AIOn starts false.
        /// </summary>
        public bool p2AIOn = true;

        public int requiredArenaID;
        public int requiredP1CarID;
        public int requiredP2CarID;

        public bool allowMission;

        public Mission.Reward[] rewards;

        public Mission.EndCondition[] endConditions;

        public Action<DailyChallenge> instantiationAction;

        public Func<bool> allowed;

        #region Deprecated

        /// <summary>
        /// OptionalField lets BinaryFormatter read older saved data that lacks these fields,
        /// leaving them at their defaults.
        /// </summary>
        [OptionalField]
        public int completedChallengesRequired;

        [OptionalField]
        public bool shootingCarRequired;

        #endregion

        /// <summary>
        /// The action runs on the new instance before it is returned; passing a null action throws
        /// NullReferenceException.
        /// </summary>
        public static DailyChallenge ChallengeWithAction(Action<DailyChallenge> action) {
            DailyChallenge challenge = new DailyChallenge();
            action(challenge);
            return challenge;
        }

        /// <summary>
        /// Every object reachable from this instance, delegates included, must be serializable or
        /// Serialize throws. The action is cleared only on the copy, so the template keeps it and
        /// runs it again on each new copy.
        /// </summary>
        public DailyChallenge instantiatedChallenge() {
            DailyChallenge challenge = null;
            BinaryFormatter formatter = new BinaryFormatter();

            using (MemoryStream stream = new MemoryStream()) {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                challenge = (DailyChallenge)formatter.Deserialize(stream);
            }

            if (challenge == null) {
                return null;
            }

            if (challenge.instantiationAction != null) {
                challenge.instantiationAction(challenge);
            }
            challenge.instantiationAction = null;

            return challenge;
        }

        public string IdKey() {
            // For example, key k with P1 car 3, P2 car 5 and arena 2 gives k%3%5%2.
            return descriptionKey + "%" + requiredP1CarID + "%" + requiredP2CarID + "%" + requiredArenaID;
        }

        public int CoinRewardAmount() {
            return 0;
        }

        public int UpgradeRewardAward() {
            return 0;
        }

        public void SetConditionTypeUpTo(Mission.EndConditionType type, int amount) {
        }

        public void IncreaseConditionTypeBy(Mission.EndConditionType type, int amount) {
        }

        bool RequirementsMatched() {
            return false;
        }

        void Reset() {
        }

        void Complete() {
        }
    }
}
