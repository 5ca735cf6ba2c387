/// <summary>
/// A playable car as GameManager lists it.
/// </summary>
[System.Serializable]
public class CarData
{
    public CarID id;
    public string localizationKey;
}
