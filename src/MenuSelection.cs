/// <summary>
/// The sidebar's choices, passed to SidebarScript.OnClick as int.
/// </summary>
public enum MenuSelection
{
    ShopTopSheetRace,
    ShopUpgrade
}
