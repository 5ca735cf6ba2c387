using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows queued dialogs one at a time behind a screen fade, and runs the show and close animations
/// as coroutines.
/// </summary>
public class DialogManager : SingletonBase<DialogManager>
{
    #region Unity Inspector Variables
    [SerializeField] private Dialog[] _dialogPrefabs = null;
    #endregion

    #region Private Variables
    private IEnumerator _animationRoutine;

    private Dialog _activeDialog;//An instance of the dialog that's shown. 

    [SerializeField] private GameObject CloseAllDialogsButton = null;

    [SerializeField] private bool _canShowDialog = false;//This is used to disable further showings of dialogs in the queue, however, will not close the actual dialog if there's one shown.
    private bool _isShowingDialog = false;//Might be true evem when theres no dialog shown, because we run the close animation when its shown, and between close and next show, we call CheckQueue to see if theres another dialog to be shown.
    private Queue<Dialog> _dialogsToShow;

    [SerializeField] private FadeScreen _fadeScreen = null;//A UI image used to fade the whole screen.
    #endregion

    #region Properties
    /// <summary>
    /// Switching this on starts the next queued dialog immediately when nothing is showing.
    /// Switching it off leaves the current dialog open.
    /// </summary>
    public bool CanShowDialog { get { return _canShowDialog; } set { _canShowDialog = value; if (_canShowDialog && !_isShowingDialog && _dialogsToShow.Count>0)
                {
                    ShowDialog(_dialogsToShow.Dequeue());
                }
            } }
    public bool IsShowingDialog { get { return _isShowingDialog; } }
    #endregion

    #region Initilisation
        protected override void OnAwake()
        {
            base.OnAwake();
        }

        public IEnumerator Init() {
        // The queue only exists after Init, so queueing or setting CanShowDialog earlier throws.
        _dialogsToShow = new Queue<Dialog>(5);

        _fadeScreen.Initialise();
            yield return null;
        }
    #endregion

    #region Public Methods
    /// <summary>
    /// Returns an instance of the associated dialog. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetDialog<T>() where T : Dialog<T>
    {
        foreach (var dialog in _dialogPrefabs)
        {
            if (dialog.GetComponent<T>() != null)
            {
                var instance = Instantiate(dialog, transform);
                
                instance.gameObject.SetActive(false);

                return instance.GetComponent<T>();
            }
        }

        return null;
    }

    public void CheckQueue()
    {
        if(_dialogsToShow.Count <= 0)
        {
            CloseAllDialogsButton.gameObject.SetActive(false);
        }

        if (!_isShowingDialog && _canShowDialog && _dialogsToShow.Count > 0)
        {
            ShowDialog(_dialogsToShow.Dequeue());
        }
    }

    /// <summary>
    /// A dialog queued while another is showing waits until CloseDialogRoutine calls CheckQueue.
    /// </summary>
    public void QueueDialog(Dialog dialog)
    {
        _dialogsToShow.Enqueue(dialog);

        //If there's not a dialog shown and we're allowed to show a dialog, show the next one.
        if(_canShowDialog && !_isShowingDialog && _dialogsToShow.Count > 0)
        {
            ShowDialog(_dialogsToShow.Dequeue());
        }
    }

    private void ShowDialog(Dialog dialog)
    {
        // Only one animation coroutine runs at a time. Starting a new one abandons the previous
        // one partway through.
        if (_animationRoutine != null)
        {
            StopCoroutine(_animationRoutine);
        }
        _animationRoutine = ShowDialogRoutine(dialog);
        StartCoroutine(_animationRoutine);

        //if close all dialogs button should appear or not!
        if (Debug.isDebugBuild)
        {
            bool shouldShowCloseDialogsButton = true;
            foreach (var queuedDialog in _dialogsToShow)
            {
                if (queuedDialog == null)
                {
                    continue;
                }
                if (queuedDialog.GetType() != typeof(OkDialog) && queuedDialog.GetType() != typeof(OkWithDescDialog) &&
                    //we dont want to show those dialogs
                    queuedDialog.GetType() != typeof(SkinGainedDialog) && queuedDialog.GetType() != typeof(CharacterPurchasedDialog)
                    && queuedDialog.GetType() != typeof(LevelPurchasedDialog) && queuedDialog.GetType() != typeof(MaximumTicketsPurchasedDialog)
                    )
                {
                    shouldShowCloseDialogsButton = false;
                    break;
                }
            }
            if (shouldShowCloseDialogsButton)
            {
                CloseAllDialogsButton.SetActive(shouldShowCloseDialogsButton);
            }
            else
            {
                CloseAllDialogsButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes whatever _activeDialog holds. That reference is never cleared, so repeated calls
    /// re-run the close on the same dialog.
    /// </summary>
    public void CloseDialog()
    {
        if (_animationRoutine != null)
        {
            StopCoroutine(_animationRoutine);
        }
        _animationRoutine = CloseDialogRoutine(_activeDialog);
        StartCoroutine(_animationRoutine);

        if (_dialogsToShow.Count <= 0)
        {
            CloseAllDialogsButton.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Animations
    private IEnumerator ShowDialogRoutine(Dialog dialog)
    {
        // This stays true until the close routine finishes, so nothing new is shown during the
        // close animation.
        _isShowingDialog = true;

        dialog.gameObject.SetActive(false);
        if (_fadeScreen != null)
        {
            // Fades the screen to 0.4 alpha over 0.25 seconds before the dialog appears.
            yield return StartCoroutine(_fadeScreen.GetFadeRoutine(0.4f, 0.25f));//fadeStart alpha 0
        }

        dialog.gameObject.SetActive(true);
        _activeDialog = dialog;
        yield return StartCoroutine(dialog.GetShowRoutine());
    }

    private IEnumerator CloseDialogRoutine(Dialog dialog)
    {
        yield return StartCoroutine(dialog.GetCloseRoutine());

        // The fade is kept up when another dialog is about to show, so consecutive dialogs do not
        // flicker.
        if (_dialogsToShow.Count == 0 || !_canShowDialog)//Not queued dialogs waiting
        {
            //Also check if _canShowDialog is false

            //Then fade out the fade screen
            if (_fadeScreen != null)
            {
                yield return StartCoroutine(_fadeScreen.GetFadeRoutine(0f, 0.25f));//fadeStart alpha 0
            }
        }

        _isShowingDialog = false;

        // Showing the next queued dialog is chained to the end of each close.
        CheckQueue();
    }

    public void CloseAllDialogs()
    {
        // Queued dialogs were instantiated by GetDialog, so they are destroyed here rather than
        // just dropped.
        foreach (var dialog in _dialogsToShow)
        {
            Destroy(dialog.gameObject);
        }
        _dialogsToShow.Clear();
        SingletonBase<DialogManager>.Instance.CloseDialog();
        CloseAllDialogsButton.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Returns true when a dialog consumed the back press.
    /// </summary>
    public bool CloseDialogWithBackButton() //to check the open Dialog and close with back Button
    {
        if (_activeDialog!=null)
        {
            _activeDialog.CloseDialogWithBackButton();
            return true;
        }
        else
        {
            return false;
        }
    }

}
