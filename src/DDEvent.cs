/// <summary>
/// An event of the event hub: its name and the data it carries.
/// </summary>
public class DDEvent
{
    public string EventName { get; private set; }
    public object EventObject { get; private set; }

    public DDEvent(string eventName, object eventObject)
    {
        EventName = eventName;
        EventObject = eventObject;
    }
}
