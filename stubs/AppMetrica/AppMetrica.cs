// Stands in for the AppMetrica analytics SDK: reported events go to the console.
using System;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    public void ReportEvent(string message)
    {
        Console.WriteLine("AppMetrica: " + message);
    }
}
