/// <summary>
/// Dialog whose Show queues it with the DialogManager rather than displaying it at once.
/// </summary>
public class SecretSoccerInfoDialog : Dialog<SecretSoccerInfoDialog> {
    #region Methods
    public void Show() {
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
