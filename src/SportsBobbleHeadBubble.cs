using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bobblehead's speech bubble: one bubble look and one action button shown at a time.
/// </summary>
public class SportsBobbleHeadBubble : MonoBehaviour
{
    public enum BubbleButton
    {
        None,
        DailyChallenge,
        Out,
        Facebook,
        Casino,
        Upgrade,
        CrossPromo,
        CrossPromoAR,
        Video
    }

    public enum SpeechBubble
    {
        Normal,
        Onboard,
        CrossPromo,
        CrossPromoAR
    }

    public GameObject RewardBubble;

    public GameObject RewardBubbleIpad;

    /// <summary>
    /// Pulses the shown button while true.
    /// </summary>
    public bool animateButtons;

    // Bubble looks in SpeechBubble order, each with a Text for its message.
    [SerializeField]
    private GameObject[] _speechBubbles;

    // Buttons in BubbleButton order; the None entry is empty.
    [SerializeField]
    private Button[] _buttons;

    private SpeechBubble _speechBubble;

    private Button _activeButton;

    /// <summary>
    /// Shows only the button of this type, with no listeners left from an earlier setup.
    /// </summary>
    public Button SetupButtons(BubbleButton type)
    {
        foreach (Button button in _buttons)
        {
            if (button != null)
            {
                button.gameObject.SetActive(false);
            }
        }
        _activeButton = null;

        Button shown = _buttons[(int)type];
        if (shown != null)
        {
            shown.onClick.RemoveAllListeners();
        }
        return ActivateButton(type);
    }

    /// <summary>
    /// Shows the button of this type as it is.
    /// </summary>
    public Button ActivateButton(BubbleButton type)
    {
        Button button = _buttons[(int)type];
        if (button != null)
        {
            button.gameObject.SetActive(true);
            _activeButton = button;
        }
        return button;
    }

    public void SetSpeechBubble(SpeechBubble type)
    {
        _speechBubble = type;
        for (int i = 0; i < _speechBubbles.Length; i++)
        {
            _speechBubbles[i].SetActive(i == (int)type);
        }
    }

    /// <summary>
    /// Puts the message in the shown bubble: a localization key, or ready text when isText.
    /// </summary>
    public void SetupText(string text, bool isText)
    {
        Text label = _speechBubbles[(int)_speechBubble].GetComponentInChildren<Text>(true);
        label.text = isText ? text : LocalizationManager.Instance.GetString(text);
    }

    private void Update()
    {
        if (animateButtons && _activeButton != null)
        {
            float scale = 1f + 0.05f * Mathf.Sin(Time.time * 6f);
            _activeButton.transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
