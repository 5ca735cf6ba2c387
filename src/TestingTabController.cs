/*
 * Switches the testing menu between tabs. At Start it indexes child TestingTab and
 * TestingTabButton components by name, then shows the default tab. Selecting a name activates the
 * matching tab and button and deactivates all the others; an unknown name changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestingTabController : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private string _defaultTab = "general";

	#endregion // SerializeFields

	private Dictionary<string, TestingTabButton> _tabButtonsDict = new Dictionary<string, TestingTabButton>();
	private Dictionary<string, TestingTab> _tabsDict = new Dictionary<string, TestingTab>();

	#region MonoBehaviour Methods

	private void Start()
	{
		CreateTabsDict();

		OnTabButtonOnClick(_defaultTab);
	}

	#endregion // MonoBehaviour Methods

	private void CreateTabsDict()
	{
		// GetComponentsInChildren skips inactive children by default, so tabs and buttons hidden
		// when Start runs are not indexed. Dictionary.Add throws if two of them share a name.
		TestingTabButton[] tabButtons = GetComponentsInChildren<TestingTabButton>();
		for(int i = 0; i < tabButtons.Length; i++)
		{
			_tabButtonsDict.Add(tabButtons[i].TabName, tabButtons[i]);
		}

		TestingTab[] tabs = GetComponentsInChildren<TestingTab>();
		for(int i = 0; i < tabs.Length; i++)
		{
			_tabsDict.Add(tabs[i].TabName, tabs[i]);
		}
	}

	#region Button Events

	public void OnTabButtonOnClick(string tab)
	{
		// A button whose name has no matching tab leaves both the tabs and the button colors as
		// they were.
		if(_tabsDict.ContainsKey(tab))
		{
			foreach(var item in _tabsDict)
			{
				item.Value.SetTabActive(item.Key == tab);
			}

			foreach(var item in _tabButtonsDict)
			{
				item.Value.IsTabButtonActive = item.Key == tab;
			}
		}
	}

	#endregion // Button Events
}
