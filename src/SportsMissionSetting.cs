/// <summary>
/// One setting of a mission template; a type with an underscore takes two values joined by "_".
/// </summary>
[System.Serializable]
public class SportsMissionSetting
{
    public string MissionSettingType;
    public string Value;
}
