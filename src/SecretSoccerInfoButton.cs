/*
 * Opens the Secret Soccer info dialog when the sibling Button is clicked. It adds its listener on
 * enable and clears the listeners on disable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SecretSoccerInfoButton : MonoBehaviour {
    #region UnityMethods
    void OnEnable() {
        GetComponent<Button>().onClick.AddListener(() => this.OnInfoButtonOnClick());
    }

    void OnDisable() {
        // RemoveAllListeners also drops listeners that other scripts added to this Button, not
        // only the one added in OnEnable.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
    #endregion

    #region Methods
    void OnInfoButtonOnClick() {
        SecretSoccerInfoDialog secretSoccerInfoDialog = SingletonBase<DialogManager>.Instance.GetDialog<SecretSoccerInfoDialog>();
        secretSoccerInfoDialog.Show();
    }
    #endregion
}
