using UnityEngine;

/// <summary>
/// The menu sidebar: its buttons open menus by MenuSelection.
/// </summary>
public class SidebarScript : MonoBehaviour
{
    public void OnClick(int selection)
    {
        Utils.Menus menu = Utils.Menus.CharacterUpgrade;
        if ((MenuSelection)selection == MenuSelection.ShopTopSheetRace)
        {
            // A prize offer asks once for the prize machine instead of the shop.
            menu = GameManager.Instance.showPrizeInsteadOfShop ? Utils.Menus.Casino : Utils.Menus.IAPShop;
            GameManager.Instance.showPrizeInsteadOfShop = false;
        }
        FindObjectOfType<MenuHandler>().TransitionToNextScreen(menu);
    }
}
