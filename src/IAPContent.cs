/// <summary>
/// One item of a purchase package or prize.
/// </summary>
[System.Serializable]
public class IAPContent
{
}
