// Stand-in for the Android plug-in's share sheet: prints what would be shared.
using System;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string _caption, string _message, string _subject)
    {
        Console.WriteLine("Share: " + _caption + " / " + _message + " / " + _subject);
    }
}
