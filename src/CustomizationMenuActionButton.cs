/*
 * A button that takes the player from the customization dialog to the screen where the current
 * skin can be unlocked, picked by its serialized unlock type. The controller fills CurrentSkinId
 * and CurrentSkinGroup before showing it. The click handler uses them for analytics, then closes
 * the dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CustomizationMenuActionButton : MonoBehaviour
{
    [HideInInspector]
    public  string        CurrentSkinId      = string.Empty;
    [HideInInspector]
    public  SkinGroups    CurrentSkinGroup;
    [SerializeField]
    private SkinUnlockType _skinUnlockType;
   
    public  SkinUnlockType SkinUnlockType { get { return _skinUnlockType;} }

    private void OnEnable()
    {
        // The listener is added on enable and all listeners are removed on disable, so repeated
        // enable cycles do not stack handlers; this also drops listeners added elsewhere.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            OnCustomizationMenuActionButtonOnClick();
        });
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    private void OnCustomizationMenuActionButtonOnClick()
    {
        // Finds the object named "Canvas" by name and expects a MenuHandler on it.
        GameObject canvas = GameObject.Find("Canvas");
        MenuHandler menuHandler = canvas.GetComponent<MenuHandler>();
        
        // None, or any other type, changes no screen and logs nothing, but the dialog still
        // closes.
        switch (_skinUnlockType)
        {
            case SkinUnlockType.Achievement:
                menuHandler.TransitionToNextScreen(Utils.Menus.CharacterUpgrade);
                SingletonBase<AnalyticsManager>.Instance.LogEventSkinAnalytics(AnalyticsManager.SkinAnalytics.OnClickUnlockSkinUpgrade, CurrentSkinGroup, CurrentSkinId);
                break;
            case SkinUnlockType.IAP:
                menuHandler.TransitionToNextScreen(Utils.Menus.IAPShop);
                SingletonBase<AnalyticsManager>.Instance.LogEventSkinAnalytics(AnalyticsManager.SkinAnalytics.OnClickUnlockSkinIAP, CurrentSkinGroup, CurrentSkinId);
                break;
            case SkinUnlockType.PrizeMachine:
                menuHandler.TransitionToNextScreen(Utils.Menus.Casino);
                SingletonBase<AnalyticsManager>.Instance.LogEventSkinAnalytics(AnalyticsManager.SkinAnalytics.OnClickUnlockSkinPrizeMachine, CurrentSkinGroup, CurrentSkinId);
                break;
            case SkinUnlockType.Tournament:
                menuHandler.TransitionToNextScreen(Utils.Menus.SuperSoccer1PTournament);
                SingletonBase<AnalyticsManager>.Instance.LogEventSkinAnalytics(AnalyticsManager.SkinAnalytics.OnClickUnlockSkinTournament, CurrentSkinGroup, CurrentSkinId);
                break;
        }
        
        SingletonBase<DialogManager>.Instance.CloseDialog();
    }

    /// <summary>
    /// Both values of playAnimation just activate the object.
    /// </summary>
    public void ShowButton(bool playAnimation = true)
    {
        if (playAnimation)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public void HideButton(bool playAnimation = true)
    {
        if (playAnimation)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
