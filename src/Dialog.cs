using System.Collections;
using UnityEngine;

/// <summary>
/// A pop-up shown by DialogManager, one at a time. It scales in when shown, and scales out and is
/// destroyed when closed.
/// </summary>
public class Dialog : MonoBehaviour
{
    #region Unity Inspector Variables
    [SerializeField] private float _animationTime = 0.2f;
    #endregion

    #region Public Methods
    public IEnumerator GetShowRoutine()
    {
        return ScaleRoutine(0f, 1f);
    }

    public IEnumerator GetCloseRoutine()
    {
        yield return ScaleRoutine(1f, 0f);

        Destroy(gameObject);
    }

    /// <summary>
    /// The back button closes the dialog as its close button does.
    /// </summary>
    public void CloseDialogWithBackButton()
    {
        SingletonBase<DialogManager>.Instance.CloseDialog();
    }
    #endregion

    #region Private Methods
    private IEnumerator ScaleRoutine(float from, float to)
    {
        for (float time = 0f; time < _animationTime; time += Time.deltaTime)
        {
            SetScale(Mathf.Lerp(from, to, time / _animationTime));
            yield return null;
        }
        SetScale(to);
    }

    private void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 1f);
    }
    #endregion
}
