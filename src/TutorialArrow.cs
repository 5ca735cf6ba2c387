/*
 * Makes an arrow pulse by squashing and stretching its scale every frame while enabled, driven by
 * UpdateManager's update event.
 */
using UnityEngine;

public partial class TutorialArrow : MonoBehaviour
{
    private Transform   _transform;
    private Vector3     _origScale;
    [SerializeField]
    private float       _sizeOffsetMax              = 0.5f;
    [SerializeField]
    private float       _speed                      = 5f;

    private void OnEnable()
    {
        // The original scale is captured only on the first enable, so a later enable does not
        // treat a pulsed scale as the rest scale.
        if (_transform == null)
        {
            _transform = transform;
            _origScale = _transform.localScale;
        }

        SubscribeToUpdate(true);
    }

    private void OnDisable()
    {
        SubscribeToUpdate(false);
    }

    private void SubscribeToUpdate(bool subscribe)
    {
        UpdateManager.OnUpdate -= OnUpdate;
        if(subscribe)
        {
            UpdateManager.OnUpdate += OnUpdate;
        }
    }
    private void OnUpdate()
    {
        // With _sizeOffsetMax 0.5, yPos swings between -0.5 and 0.5; at 0.5 the width is half the
        // original and the height 1.5 times it. Z is left as is.
        float yPos = Mathf.Sin(Time.time * _speed) * _sizeOffsetMax;
        _transform.localScale = _origScale - new Vector3(_origScale.x * yPos, _origScale.y * -yPos);
    }
}
