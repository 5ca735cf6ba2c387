/// <summary>
/// Base of the concrete dialogs, so DialogManager.GetDialog can hand out each one by its type.
/// </summary>
public class Dialog<T> : Dialog where T : Dialog<T>
{
}
