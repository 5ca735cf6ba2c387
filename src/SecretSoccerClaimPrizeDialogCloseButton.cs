/*
 * Close button that runs an optional callback, set through SetOnCloseCallback, before the base
 * class closes the dialog. A later set replaces the earlier callback.
 */
using System;

public class SecretSoccerClaimPrizeDialogCloseButton : CloseDialogButton {
    Action OnCloseCallback;

    public void SetOnCloseCallback(Action OnCloseCallback) {
        this.OnCloseCallback = OnCloseCallback;
    }

    protected override void OnCloseDialogButtonOnClick() {
        if (OnCloseCallback != null) {
            OnCloseCallback();
        }

        base.OnCloseDialogButtonOnClick();
    }
}
