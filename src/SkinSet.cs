/*
 * Asset describing one skin set for a character. It stores how the set is unlocked, and it lists
 * skin parts grouped under part names that can be turned into a lookup table.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkinSet", menuName = "Skins/SkinSet")]
public class SkinSet : ScriptableObject 
{

    [System.Serializable]
    public class SkinPartGroup
    {
        public string PartName;
        public List<SkinPart> Parts;
    }
    
    [SerializeField] private string id;
    public string Id { get { return id; } }

    [SerializeField] CarID character;
    public CarID Character { get { return character; } }

    [SerializeField] SkinUnlockType _skinUnlockType;
    public SkinUnlockType SkinUnlockType { get { return _skinUnlockType; } }
    
    [SerializeField] List<SkinPartGroup> skinParts;
    public List<SkinPartGroup> SkinParts { get { return skinParts; } }

    /// <summary>
    /// Keys the lookup by each group's PartName; Dictionary.Add throws on a duplicate or null name,
    /// and each value is the group's own list reference rather than a copy.
    /// </summary>
    public Dictionary<string, List<SkinPart>> GetSkinPartsAsDictionary ()
    {
        Dictionary<string, List<SkinPart>> data = new Dictionary<string, List<SkinPart>>();
        
        foreach(SkinPartGroup group in skinParts)
        {
            data.Add(group.PartName, group.Parts);
        }
        
        return data;
    }
    
}
