/*
 * Holds one serialized reward, made of a kind, an integer amount and a string parameter, which
 * Unity fills from serialized data and the class exposes only through read-only properties.
 */
using UnityEngine;

[System.Serializable]
public class SportsNodeReward {
	public SportsNodeReward () {}

	[SerializeField]
	SportsNodeReward.RewardType rType;

	public SportsNodeReward.RewardType RType { get { return rType; } }

	[SerializeField]
	int amount;

	public int Amount { get { return amount; } }

	[SerializeField]
	string parameter;

	public string Parameter { get { return parameter; } }

	public enum RewardType {
		Coins,
		Tickets,
		UpgradePoints,
	}
}
