/*
 * Debug button that adds _amount of one player resource through ResourceManager each time it is
 * clicked. The listener is added in Start. Only a positive _amount reaches ResourceManager; zero
 * or a negative amount does nothing.
 */
using UnityEngine;

public class TestingResourceButton : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private PlayerResourceType _playerResourceType;

	[SerializeField]
	private int _amount;

	#endregion // SerializeFields

	#region MonoBehaviour Methods

	private void Start()
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => OnPlayerResourceButtonOnClick());
	}

	#endregion // MonoBehaviour Methods

	#region Button Events

	private void OnPlayerResourceButtonOnClick()
	{
		if(_amount > 0)
		{
			SingletonBase<ResourceManager>.Instance.AddPlayerResource(_playerResourceType, _amount);
		}
		else if(_amount < 0)
		{
		}
	}

	#endregion // Button Events
}
