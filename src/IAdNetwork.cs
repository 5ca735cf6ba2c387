/// <summary>
/// An ad service that AdsHelper can show rewarded ads from.
/// </summary>
public interface IAdNetwork
{
    void Initialize();
    void Show(string placementId = "");
    bool IsAdReady();
}
