// Stand-in for the Android plug-in's Google Analytics: prints each event instead of sending it.
using System;

public class SA_Singleton<T> where T : new()
{
    public static readonly T Instance = new T();
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void SendEvent(string _category, string _action, string _label)
    {
        Console.WriteLine("Analytics event: " + _category + " / " + _action + " / " + _label);
    }
}
