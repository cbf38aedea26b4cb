// Stand-in for Google AdMob: prints that an interstitial ad would show.
using System;
using UnityEngine;

public class GoogleAdMobManager : MonoBehaviour
{
    static GoogleAdMobManager instance;
    public static GoogleAdMobManager GetInstance() { return instance; }

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitialAd()
    {
        Console.WriteLine("Interstitial ad shown");
    }
}
