/*
 * Asset defining a single mission. It holds an id, a name, and a description with replacement
 * strings, plus an optional help-text override with its own replacement keys. It also stores typed
 * mission settings, the level to load, whether headlights are on, a special event type and a music
 * file. Most values are read-only, but the name and the event type have setters, so code at run
 * time can change them on the shared asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SportsMissionTemplate", menuName = "SportsObjects/SportsMissionTemplate")]
public class SportsMissionTemplate : ScriptableObject
{
    [SerializeField, Header("Mission Info")]
    private int _missionID;
    
    public int MissionID
    {
        get { return _missionID; }
    }
    
    [SerializeField]
    private string missionName;

    public string MissionName
    {
        get {
            return missionName;
        }

        set
        {
            missionName = value;
        }
    }

    [SerializeField]
    private string missionDescrption;

    public string MissionDescrption
    {
        get {
            return missionDescrption;
        }
    }

    /// <summary>
    /// Default null; an asset that needs no replacements can leave this empty.
    /// </summary>
    [SerializeField]
    private string[] missionDescriptionReplaceStrings = null;

    public string[] MissionDescriptionReplaceStrings
    {
        get
        {
            return missionDescriptionReplaceStrings;
        }
    }

    [SerializeField]
    private string overrideHelpText;

    public string OverrideHelpText
    {
        get
        {
            return overrideHelpText;
        }
    }

    /// <summary>
    /// Default null, like the description replacements above.
    /// </summary>
    [SerializeField]
    private string[] overrideHelpTextReplaceKeys = null;

    public string[] OverrideHelpTextReplaceKeys
    {
        get
        {
            return overrideHelpTextReplaceKeys;
        }
    }

    /// <summary>
    /// Per the tooltip, a setting type whose name contains an underscore expects two values, joined
    /// by an underscore.
    /// </summary>
    [SerializeField, ArrayTitle("MissionSettingType"), Header("Mission Settings"), Tooltip("Underscore (_) in Type means it takes 2 values, separated by an underscore (_)")]
    private SportsMissionSetting[] missionSettings = null;

    public SportsMissionSetting[] MissionSettings
    {
        get {
            return missionSettings;
        }
    }

    [SerializeField, Header ("Level settings")]
    private string level;

    public string Level
    {
        get {
            return level;
        }
    }

    [SerializeField]
    private bool headLightsOn;

    public bool HeadLightsOn
    {
        get
        {
            return headLightsOn;
        }
    }

    [SerializeField]
    private Utils.SpecialEventType customEventType;

    /// <summary>
    /// Settable, so any code holding this template can change the event type that every user of the
    /// asset reads.
    /// </summary>
    public Utils.SpecialEventType CustomEventType
    {
        get
        {
            return customEventType;
        }
        set
        {
            customEventType = value;
        }
    }

    [SerializeField, Header ("Misc Settings")]
    private string musicFile;

    public string MusicFile
    {
        get
        {
            return musicFile;
        }
    }
}
