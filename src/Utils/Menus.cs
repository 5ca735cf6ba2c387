/*
 * Names the menu screens; members number from 0, MissionSelection, to 6, Casino.
 */
namespace Utils
{
    /// <summary>
    /// The menu screens.
    /// </summary>
    public enum Menus
    {
        MissionSelection,
        GameModesMenu,
        SuperSoccerMenu,
        SuperSoccer1PTournament,
        CharacterUpgrade,
        IAPShop,
        Casino
    }
}
