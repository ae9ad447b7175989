// Stand-ins for the ad services: they show no ad, only print which was asked for.
using System;

public static class AddsCalling {
	public static void SplasAds() => Console.WriteLine("ad: splash");
}
public static class AdMediator {
	public static void showInterstitial() => Console.WriteLine("ad: interstitial");
}
