/*
 * Tutorial step that sets a UI Text to the localized string for _labelTextKey from
 * LocalizationManager, and marks itself complete in the same call.
 */
using UnityEngine;

public class ChangeLabelTutorialComponent : TutorialComponent
{
   #region SerializeFields

   [SerializeField]
   private UnityEngine.UI.Text _label;

   [SerializeField]
   private string _labelTextKey;

   #endregion // SerializeFields

   #region Public Methods

   public override void SetupTutorialComponent()
   {
      _label.text = SingletonBase<LocalizationManager>.Instance.GetString(_labelTextKey);
      IsCompleted = true;
   }

   #endregion // Public Methods
}
