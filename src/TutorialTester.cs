/*
 * Raises the configured generic tutorial event each time T is pressed, so a tutorial can be
 * triggered by hand while playing.
 */
using UnityEngine;

/* ############################################################ */
public class TutorialTester : MonoBehaviour
{
    [SerializeField]
    private string _tutorialEventName;

    // ************************** //
    #region BEHAVIOUR
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.T))
        {
            DDEventManager<DDSportsEventManager>.AddGenericEvent(_tutorialEventName, null);
        }
    }
    #endregion
}
