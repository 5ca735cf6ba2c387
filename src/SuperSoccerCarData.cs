using UnityEngine;

/// <summary>
/// A car's limits for its super jump and power shot charges.
/// </summary>
[CreateAssetMenu(fileName = "SuperSoccerCarData", menuName = "Settings/Super Soccer Car Data")]
public class SuperSoccerCarData : ScriptableObject
{
    public float MaxSuperJumpCharge = 100f;
    public float MaxSuperShotCharge = 100f;
}
