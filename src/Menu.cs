using UnityEngine;

/// <summary>
/// Base of the menu screens; hands its transitions to the MenuHandler above it.
/// </summary>
public class Menu<T> : MonoBehaviour, IMenuScreen where T : Menu<T>
{
    [SerializeField]
    private Utils.Menus _menuType;

    public Utils.Menus MenuType { get { return _menuType; } }

    public void TransitionToNextScreen(Utils.Menus menu)
    {
        GetComponentInParent<MenuHandler>().TransitionToNextScreen(menu);
    }

    public void TransitionToPreviousScreen()
    {
        GetComponentInParent<MenuHandler>().TransitionToPreviousScreen();
    }
}
