// Stand-in for the ad script: ad services are not rebuilt here. It shows no ad; it only logs that
// an interstitial was asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public void ShowInterstitial()
	{
		Debug.Log("interstitial asked for");
	}
}
