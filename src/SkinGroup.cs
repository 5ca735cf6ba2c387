/*
 * Asset that maps each skin group of a character to the part keys it covers. This lets a whole
 * group, such as the helmet or the car, be handled as one unit.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkinGroup", menuName = "Skins/SkinGroup")]
public class SkinGroup : ScriptableObject 
{
    [System.Serializable]
    public class SkinGroupType
    {
        public SkinGroups groupType;
        public List<string> partKeys;
		
        public SkinGroupType(SkinGroups t, List<string> keys)
        {
            groupType = t;
            partKeys = keys;
        }
    }
	
    [SerializeField] private CarID character;
    public CarID Character { get { return character; } }

    /// <summary>
    /// Default groups for a new asset: for example, Helmet covers "Helmet" and "DriverTorso", and
    /// Effects covers the jump effect and both tyres; each asset can edit this list.
    /// </summary>
    [SerializeField] private List<SkinGroupType> skinGroupTypes = new List<SkinGroupType>()
    {
        {new SkinGroupType(SkinGroups.Helmet, new List<string>{"Helmet", "DriverTorso"})},
        {new SkinGroupType(SkinGroups.Car, new List<string>{"CarBody"})},
        {new SkinGroupType(SkinGroups.Effects, new List<string>{"JumpEffect","TyreFront","TyreBack"})}
    };
    
    public List<SkinGroupType> SkinGroupTypes { get { return skinGroupTypes; } }

}
