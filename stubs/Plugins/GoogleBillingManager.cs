// Stand-in for Google Play billing: no store here, so every purchase answers not paid and grants nothing.
using System;

public static class GoogleBillingManager
{
    public static void purchase(string _sku)
    {
        Console.WriteLine("Purchase " + _sku + ": not paid");
    }
}
