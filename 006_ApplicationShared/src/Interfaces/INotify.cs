namespace ApplicationShared.Interfaces
{
    public delegate void NotifyEventHandler(object sender, NotifyEventArgs e);

    public enum NotificationLevel
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// A model that sends notifications for its view to show.
    /// </summary>
    public interface INotify
    {
        event NotifyEventHandler NotificationSent;
    }
}
