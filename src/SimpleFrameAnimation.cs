/*
 * Advances through the sprite frames at a fixed rate, wrapping to the first after the last; Pause
 * stops the stepping, while ChangeFrameTo can still set a frame directly.
 */
using UnityEngine;

/// <summary>
/// Plays sprite frames in a loop on a SpriteRenderer unless paused.
/// </summary>
public class SimpleFrameAnimation : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _frames;

    [SerializeField]
    private float _framesPerSecond = 12f;

    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    private int _currentFrame;
    private float _frameTimer;
    private bool _paused;

    private void Awake()
    {
        if (_spriteRenderer == null)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }
    }

    private void Update()
    {
        if (_paused)
        {
            return;
        }

        _frameTimer += Time.deltaTime;
        // The loop steps once per elapsed frame period, so a long frame skips several frames; e.g.
        // at 12 fps a 0.2 s frame steps twice, leaving about 0.033 s.
        while (_frameTimer >= 1f / _framesPerSecond)
        {
            _frameTimer -= 1f / _framesPerSecond;
            ChangeFrameTo((_currentFrame + 1) % _frames.Length);
        }
    }

    public void Pause()
    {
        _paused = true;
    }

    public void UnPause()
    {
        _paused = false;
    }

    /// <summary>
    /// Shows the frame at once.
    /// </summary>
    public void ChangeFrameTo(int frame)
    {
        _currentFrame = frame;
        _spriteRenderer.sprite = _frames[frame];
    }
}
