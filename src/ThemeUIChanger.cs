/*
 * Base component for UI that follows the current theme. When enabled, it takes the loaded theme
 * from ThemeManager, calls LoadUI, and registers for the ThemeChanged event; when disabled, it
 * unregisters. Each ThemeChanged event fetches the theme again and calls LoadUI, which subclasses
 * override to apply their part.
 */
using UnityEngine;

public class ThemeUIChanger : MonoBehaviour, IDDEventObserver
{
    protected ThemeDataScriptableObject loadedTheme = null;
    /// <summary>
    /// Falls back to ThemeManager whenever the cached theme is null, so subclasses can read it even
    /// before OnEnable has run.
    /// </summary>
    protected ThemeDataScriptableObject LoadedTheme
    {
        get
        {
            if (loadedTheme == null)
            {
                loadedTheme = SingletonBase<ThemeManager>.Instance.LoadedTheme;
            }

            return loadedTheme;
        }
    }
    
    private void OnEnable()
    {
        loadedTheme = SingletonBase<ThemeManager>.Instance.LoadedTheme;
        LoadUI();
        // LoadUI runs before registering, so the current theme is shown at once and later changes
        // arrive through EventHappened.
        DDEventManager<DDSportsEventManager>.AddObserver(this, DDUIEvents.ThemeChanged);
    }

    protected virtual void LoadUI()
    {
    }

    private void OnDisable()
    {
        // Unregistering here means a disabled object is not refreshed; OnEnable loads the current
        // theme again when it returns.
        DDEventManager<DDSportsEventManager>.RemoveObserver(this, DDUIEvents.ThemeChanged);
    }

    public void EventHappened(DDEvent se)
    {
        // Events are matched by comparing the event name with the enum value's ToString text.
        if (se.EventName.Equals(DDUIEvents.ThemeChanged.ToString()))
        {
            loadedTheme = SingletonBase<ThemeManager>.Instance.LoadedTheme;
            LoadUI();
        }
    }

    public string ObserverId()
    {
        // The id is built from the object's name, so two themed objects with the same name produce
        // the same id.
        return "ThemedUI_" + gameObject.name;
    }
}
