using UnityEngine;

/// <summary>
/// Attach this script to an empty game object.
/// </summary>
[System.Serializable]
public class AdmobBanner : MonoBehaviour 
{
	// You can get the publisher identifier from the admob.com web site. Register and then click on the
	// Publisher Settings link in the left navigation.
	public string publisherId = "YOUR_ADMOB_PUBLISHER_ID";

	// Ads are refreshed every 60 seconds to distribute the load on the AdMob servers. So you should only request an
	// ad not more then once per minute. If the device is offline, no
	// request is made.
	public float refreshRate = 60f;
	
	// This comes in handy especially when testing an application in the emulator. In the emulator real
	// advertisements are not shown. If you want to get real advertisements sent to the emulator just
	// register your emulator as a test device.
	// 
	// you can get the generated test device name from adb logcat (i.e. W/Ads     (  104): To get test ads on this device, call adRequest.addTestDevice("YOUR_TEST_DEVICE_HASH");
	public string testDevice = "test_device_code_here";

	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public void Start () 
	{
		// The refresh rate is passed through unchanged, so the inspector value is the interval
		// between ad requests in seconds.
		AdBannerObserver.Initialize(publisherId , testDevice, refreshRate);
	}
}
