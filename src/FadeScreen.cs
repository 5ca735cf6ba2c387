using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen UI image that darkens the screen behind dialogs.
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeScreen : MonoBehaviour
{
    #region Public Methods
    public void Initialise()
    {
        SetAlpha(0f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades from the current alpha to the target; a clear screen is switched off so it no longer
    /// blocks touches.
    /// </summary>
    public IEnumerator GetFadeRoutine(float targetAlpha, float duration)
    {
        gameObject.SetActive(true);
        float startAlpha = GetComponent<Image>().color.a;

        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(startAlpha, targetAlpha, time / duration));
            yield return null;
        }
        SetAlpha(targetAlpha);

        gameObject.SetActive(targetAlpha > 0f);
    }
    #endregion

    #region Private Methods
    private void SetAlpha(float alpha)
    {
        var image = GetComponent<Image>();
        var color = image.color;
        color.a = alpha;
        image.color = color;
    }
    #endregion
}
