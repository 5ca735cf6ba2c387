using UnityEngine;
using Com.TorveNor.uChallenge.Collections;

public class RandomPopup : MonoBehaviour {
    public bool disableDuringOnboarding = true;
    public float percentage = 25;

	void OnEnable()
    {
        // Random.Range on ints excludes the upper bound, so this draws 0 to 100. The child is
        // shown when the draw is at or below percentage, about 26 in 101 at 25, on every enable.
        if (Random.Range(0, 101) > percentage)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

}
