/// <summary>
/// The part of the game a tutorial belongs to.
/// </summary>
public enum TutorialGroup
{
    None,
    Gameplay,
    Menus
}
