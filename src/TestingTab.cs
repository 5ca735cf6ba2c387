/*
 * One page of the testing menu, identified by _tabName. TestingTabController shows or hides it by
 * activating its GameObject.
 */
using UnityEngine;

public class TestingTab : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private string _tabName;

	#endregion // SerializeFields

	#region Properties

	public string TabName { get { return _tabName; } }

	#endregion // Properties

	#region Public Methods

	public void SetTabActive(bool setActive)
	{
		this.gameObject.SetActive(setActive);
	}

	#endregion // Public Methods
}
