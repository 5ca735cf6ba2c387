/*
 * Shows a localized string, looked up by key, in a Text field while the tutorial runs, and clears
 * it on release.
 */
using UnityEngine;
using UnityEngine.UI;

/* ############################################################ */
public class TextTutorialComponent : TutorialComponent
{
    [SerializeField]
    private Text    _textComponent;
    [SerializeField]
    private string  _textKey;

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        // Reports the serialized completion flag to the parent tutorial; nothing else here sets
        // it, so it comes only from the inspector value.
        base.SetupTutorialComponent();
        _textComponent.text = SingletonBase<LocalizationManager>.Instance.GetString(_textKey);
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        _textComponent.text = string.Empty;
    }
}
