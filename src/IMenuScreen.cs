/// <summary>
/// A menu screen: moves to another menu or back to the previous one.
/// </summary>
public interface IMenuScreen
{
    Utils.Menus MenuType { get; }

    void TransitionToNextScreen(Utils.Menus menu);

    void TransitionToPreviousScreen();
}
