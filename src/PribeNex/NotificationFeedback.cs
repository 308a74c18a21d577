namespace PribeNex
{
    public enum NotificationFeedback
    {
        Success,
        Error
    }
}
