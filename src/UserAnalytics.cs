/// <summary>
/// Reports the message as a named event to the AppMetrica analytics service.
/// </summary>
public static class UserAnalytics
{
    public static void PushMessageSent(string message)
    {
        AppMetrica.Instance.ReportEvent(message);
    }
}
