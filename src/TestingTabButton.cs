/*
 * Tab button of the testing menu. A click asks the TestingTabController above it to switch to this
 * button's tab. The controller then sets IsTabButtonActive, whose setter recolors the button's
 * Image and child Text from the shared TestingMenuColors asset.
 */
using UnityEngine;

public class TestingTabButton : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private TestingMenuColors _menuColors;

	[SerializeField]
	private string _tabName;

	#endregion // SerializeFields

	private bool _isActive;

	#region Properties

	public string TabName { get { return _tabName; } }

	public bool IsTabButtonActive
	{
		get { return _isActive; }
		set
		{
			_isActive = value;
			UpdateVisuals();
		}
	}

	#endregion // Properties

	#region MonoBehaviour Methods

	private void Start()
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => OnTabButtonOnClick());
	}

	#endregion // MonoBehaviour Methods

	#region Events

	private void OnTabButtonOnClick()
	{
		// The controller is looked up on each click, searching from this object upward.
		GetComponentInParent<TestingTabController>().OnTabButtonOnClick(this.TabName);
	}

	#endregion // Events

	#region Methods

	private void UpdateVisuals()
	{
		// Both components are fetched on every update, so this works even if the controller sets
		// the state before this button's Start has run.
		UnityEngine.UI.Image icon = GetComponent<UnityEngine.UI.Image>();
		UnityEngine.UI.Text label = GetComponentInChildren<UnityEngine.UI.Text>();

		icon.color = IsTabButtonActive ? _menuColors.ActiveButtonColor : _menuColors.InactiveButtonColor;
		label.color = IsTabButtonActive ? _menuColors.ActiveLabelColor : _menuColors.InactiveLabelColor;
	}

	#endregion // Methods
}
