using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one menu of its children at a time and remembers the way back.
/// </summary>
public class MenuHandler : MonoBehaviour
{
    public GameObject Sidebar;

    [SerializeField]
    private Utils.Menus _startMenu;

    private Dictionary<Utils.Menus, IMenuScreen> _menus = new Dictionary<Utils.Menus, IMenuScreen>();
    private Stack<Utils.Menus> _previousMenus = new Stack<Utils.Menus>();
    private IMenuScreen _currentMenu;

    private void Awake()
    {
        IMenuScreen[] menus = GetComponentsInChildren<IMenuScreen>(true);
        for (int i = 0; i < menus.Length; i++)
        {
            _menus[menus[i].MenuType] = menus[i];
            ((Component)menus[i]).gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        ShowMenu(_startMenu);

        // Menus queued before the scene loaded open in order, so back leads along the same path.
        List<Utils.Menus> initialMenuOrder = SingletonBase<GameManager>.Instance.initialMenuOrder;
        for (int i = 0; i < initialMenuOrder.Count; i++)
        {
            TransitionToNextScreen(initialMenuOrder[i]);
        }
        initialMenuOrder.Clear();
    }

    /// <summary>
    /// The device's back key closes the open dialog; with none open it goes back a menu.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !SingletonBase<DialogManager>.Instance.CloseDialogWithBackButton())
        {
            TransitionToPreviousScreen();
        }
    }

    public void TransitionToNextScreen(Utils.Menus menu)
    {
        if (_currentMenu != null)
        {
            _previousMenus.Push(_currentMenu.MenuType);
        }
        ShowMenu(menu);
    }

    public void TransitionToPreviousScreen()
    {
        if (_previousMenus.Count > 0)
        {
            ShowMenu(_previousMenus.Pop());
        }
    }

    public object GetMenu(Utils.Menus menu)
    {
        IMenuScreen screen;
        _menus.TryGetValue(menu, out screen);
        return screen;
    }

    private void ShowMenu(Utils.Menus menu)
    {
        if (_currentMenu != null)
        {
            ((Component)_currentMenu).gameObject.SetActive(false);
        }
        _currentMenu = _menus[menu];
        ((Component)_currentMenu).gameObject.SetActive(true);
    }
}
