/*
 * Asset holding the active and inactive colors for testing-menu tab buttons and their labels, read
 * through get-only properties.
 */
using UnityEngine;

/// <summary>
/// CreateAssetMenu adds an entry to the editor's Assets &gt; Create menu, so instances can be made
/// as project assets.
/// </summary>
[CreateAssetMenu(menuName = "Testing Tools/ Testing Menu Colors", fileName = "TestingMenuColors")]
public class TestingMenuColors : ScriptableObject
{
	#region SerializeFields

	[SerializeField]
	private Color _activeButtonColor;
	[SerializeField]
	private Color _inactiveButtonColor;
	[SerializeField]
	private Color _activeLabelColor;
	[SerializeField]
	private Color _inactiveLabelColor;

	#endregion // SerializeFields

	#region Properties

	public Color ActiveButtonColor { get { return _activeButtonColor; } }
	public Color InactiveButtonColor { get { return _inactiveButtonColor; } }
	public Color ActiveLabelColor { get { return _activeLabelColor; } }
	public Color InactiveLabelColor { get { return _inactiveLabelColor; } }

	#endregion // Properties
}
