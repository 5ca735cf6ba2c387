using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "+N" label of a coin counter: Show puts up the gain at full alpha, holds it, then fades it out.
/// </summary>
public class ShowCoinUpdate : MonoBehaviour
{
    [SerializeField]
    private float _holdTime = 1f;

    [SerializeField]
    private float _fadeTime = 0.5f;

    private float _timer;
    private bool _showing;

    private void Update()
    {
        if (!_showing)
            return;

        _timer += Time.deltaTime;
        if (_timer >= _holdTime + _fadeTime)
        {
            Reset();
        }
        else if (_timer > _holdTime)
        {
            SetAlpha(1 - (_timer - _holdTime) / _fadeTime);
        }
    }

    public void Show(int amount)
    {
        GetComponent<Text>().text = "+" + amount;
        SetAlpha(1);
        _timer = 0;
        _showing = true;
    }

    /// <summary>
    /// Hides the label at once.
    /// </summary>
    public void Reset()
    {
        SetAlpha(0);
        _timer = 0;
        _showing = false;
    }

    private void SetAlpha(float alpha)
    {
        var text = GetComponent<Text>();
        var color = text.color;
        color.a = alpha;
        text.color = color;
    }
}
