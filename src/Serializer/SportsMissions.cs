/*
 * Defines binary-serializable sports challenge data. SportsMissionRequirement pairs a
 * RequirementType with a string parameter. DailySportsChallenge holds title and description keys
 * with replacement strings, rewards, end conditions, and optional settings, requirements and tags.
 * Like DailyChallenge, it builds a template from a setup action and copies it through a
 * BinaryFormatter round trip, then applies and clears the copy's instantiationAction.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Serializer {
	[System.Serializable]
	public class SportsMissionRequirement
    {
        public string param;
        public RequirementType type;

        /// <summary>
        /// Arguments come type first, then parameter, which is the reverse of the field order.
        /// </summary>
        public SportsMissionRequirement(RequirementType reqType, string para)
        {
            param = para;
            type = reqType;
        }
    }

	[System.Serializable]
	public class DailySportsChallenge
	{
		public int id;

        public int requirement;

        public string titleKey;
        public string[] titleReplaceStrings;

        public int status;

        public Mission.Reward[] rewards;
        public Mission.EndCondition[] endConditions;

        /// <summary>
        /// The OptionalField members deserialize from older saved data that lacks them, staying
        /// null or false.
        /// </summary>
        [OptionalField]
        public Mission.MissionSetting[] missionSettings;

        public string descriptionKey;
        public string[] descriptionReplaceStrings;

        [OptionalField]
        public SportsMissionRequirement[] requirements;

        [OptionalField]
        public SportsMissionTags[] tags;

        [OptionalField]
        public bool isRedRivalChallenge;

        public Action<DailySportsChallenge> instantiationAction;
        public Func<bool> allowed;

        public static DailySportsChallenge ChallengeWithAction(Action<DailySportsChallenge> action)
        {
            DailySportsChallenge challenge = new DailySportsChallenge();
            action(challenge);
            return challenge;
        }

        /// <summary>
        /// The template keeps its instantiationAction, so each call runs it again on a new copy.
        /// Every reachable object must be serializable.
        /// </summary>
        public DailySportsChallenge instantiatedChallenge()
        {
            DailySportsChallenge challenge = null;
            BinaryFormatter formatter = new BinaryFormatter();

            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                challenge = (DailySportsChallenge)formatter.Deserialize(stream);
            }

            if (challenge == null)
            {
                return null;
            }

            if (challenge.instantiationAction != null)
            {
                challenge.instantiationAction(challenge);
            }
            challenge.instantiationAction = null;

            return challenge;
        }

        public string IdKey()
        {
            // Only the description key forms the ID, so two challenges that share it also share an
            // ID. DailyChallenge, by contrast, also adds car and arena IDs.
            return descriptionKey;
        }

        public int UpgradeRewardAward()
        {
            return 0;
        }

        public int CoinRewardAward()
        {
            return 0;
        }

        public void IncreaseConditionTypeBy(Mission.EndConditionType type, int amount)
        {
        }

        public void Reset()
        {
        }

        void Complete()
        {
        }
    }
}
