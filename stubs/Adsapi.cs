// Stand-in for the ad network: it shows no ad, and logs and counts each interstitial asked for.
using UnityEngine;

public class Adsapi
{
	public static readonly Adsapi instance = new Adsapi();
	/// <summary>How many interstitials were asked for.</summary>
	public int interstitials;

	public void HeyZapShowInterstitial()
	{
		interstitials++;
		Debug.Log("Ad: interstitial asked for");
	}
}
