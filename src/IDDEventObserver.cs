/// <summary>
/// Receives the events of the event hub it is registered with.
/// </summary>
public interface IDDEventObserver
{
    void EventHappened(DDEvent se);
    string ObserverId();
}
