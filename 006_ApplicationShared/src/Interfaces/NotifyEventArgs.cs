/*
 * Notification data that callers can read but not change: a type string, an optional payload and a
 * level. Only the single-argument constructor picks a level itself (Information); the others leave
 * any field they don't take at its default, which is null for Parameter.
 */
using System;

namespace ApplicationShared.Interfaces
{
    public class NotifyEventArgs
    {
        public string Type { get; private set; }
        public object Parameter { get; private set; }
        public NotificationLevel Level { get; private set; }

        public NotifyEventArgs(string type) : this(type, NotificationLevel.Information)
        {
        }

        public NotifyEventArgs(string type, object parameter)
        {
            Type = type;
            Parameter = parameter;
        }

        public NotifyEventArgs(string type, NotificationLevel level)
        {
            Type = type;
            Level = level;
        }

        public NotifyEventArgs(string type, object parameter, NotificationLevel level)
        {
            Type = type;
            Parameter = parameter;
            Level = level;
        }
    }
}
