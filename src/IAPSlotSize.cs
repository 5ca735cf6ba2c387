/// <summary>
/// Slot prefab variant, chosen from the anchor area.
/// </summary>
public enum IAPSlotSize
{
    Small,
    Wide,
    Tall,
    Large,
}
