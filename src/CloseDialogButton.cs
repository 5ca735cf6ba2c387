using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog's close button: closes the open dialog when clicked.
/// </summary>
[RequireComponent(typeof(Button))]
public class CloseDialogButton : MonoBehaviour
{
    #region UnityMethods
    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnCloseDialogButtonOnClick);
    }

    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnCloseDialogButtonOnClick);
    }
    #endregion

    #region Methods
    protected virtual void OnCloseDialogButtonOnClick()
    {
        SingletonBase<DialogManager>.Instance.CloseDialog();
    }
    #endregion
}
