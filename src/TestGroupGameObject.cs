/*
 * Destroys its GameObject at Start when the GameManager's test group and this object's _testGroup
 * are both other than None and differ. If either one is None, the object stays.
 */
using UnityEngine;

public class TestGroupGameObject : MonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private TestGroup _testGroup;

	#endregion // SerializeFields

	#region MonoBehaviour Methods

	private void Start()
	{
		if(SingletonBase<GameManager>.Instance.TestGroup != TestGroup.None
		   && _testGroup != TestGroup.None
		   && SingletonBase<GameManager>.Instance.TestGroup != _testGroup)
		{
			Destroy(this.gameObject);
		}
	}

	#endregion // MonoBehaviour Methods
}
