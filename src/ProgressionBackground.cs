/*
 * Moves a background vertically to follow a ScrollRect's vertical position through an animation
 * curve, and can glide back to its starting spot. InitProgressionBackground sets the followed rect
 * and range, Update damps toward the target, and ResetPosition stops following and starts a
 * coroutine back to the position saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;

public class ProgressionBackground : MonoBehaviour
{

    [SerializeField]
    private AnimationCurve ScrollingCurve;

    // This will move the background to match the scrolling upper circles
    private ScrollRect RectToFollow;

    private Vector3 refVel;
    private float maxHeight;
    private Vector3 originalPosition;

    public void Start()
    {
        originalPosition = this.transform.position;
    }

    public void InitProgressionBackground(ScrollRect rect)
    {
        RectToFollow = rect;
        // The range is half the pixel height of the second child's sprite; e.g. a 1000-pixel
        // sprite gives 500, so a curve value of 1 targets local y -500.
        maxHeight = transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.rect.height;
        maxHeight /= 2;
        refVel = Vector3.zero;
    }

    void Update()
    {
        if (RectToFollow != null && ScrollingCurve != null)
        {
            float time = RectToFollow.verticalNormalizedPosition;

            Vector3 target = new Vector3(transform.localPosition.x, -maxHeight * ScrollingCurve.Evaluate(time), transform.localPosition.z);
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target, ref refVel, 0.25f);
        }
    }

    public void ResetPosition()
    {
        RectToFollow = null;
        refVel = Vector3.zero;
        StartCoroutine(SmoothMoveToOriginalPosition());
    }

    private IEnumerator SmoothMoveToOriginalPosition()
    {
        // The loop also ends if a new rect is assigned, letting Update take over instead of both
        // moving the transform.
        while (Vector3.Distance(transform.position, originalPosition) > 0.1f && RectToFollow == null)
        {
            transform.position = Vector3.SmoothDamp(transform.position, originalPosition, ref refVel, 0.25f);
            yield return null;
        }

        if (RectToFollow == null)
        {
            transform.position = originalPosition;
        }
    }
}
