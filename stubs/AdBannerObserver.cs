// Stand-in for the ad service's banner plug-in: the ad service is not rebuilt; this prints the
// three values it is handed, one line.
using System;

public static class AdBannerObserver
{
	public static void Initialize(string publisherId, string testDevice, float refreshRate)
	{
		Console.WriteLine("ad " + publisherId + " " + testDevice + " " + refreshRate);
	}
}
