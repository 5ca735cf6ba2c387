using UnityEngine;

/// <summary>
/// The football of the SecretSoccer modes; a supercharged kick makes it a super shot.
/// </summary>
public class SuperSoccerFootball : MonoBehaviour
{
    private bool _isSuperCharged;

    public bool IsSuperCharged
    {
        get
        {
            return _isSuperCharged;
        }
        set
        {
            _isSuperCharged = value;
            if (value)
            {
                GetComponent<Ball>().SuperShot();
            }
        }
    }
}
