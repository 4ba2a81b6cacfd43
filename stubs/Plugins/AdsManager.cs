/*
 * Stands in for the ad service (MoPub): it prints what it was asked and shows nothing.
 */
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
	public void ShowMopubAdOnMainMenuScreen() { Debug.Log("AdsManager: ShowMopubAdOnMainMenuScreen"); }
	public void DisplayAd() { Debug.Log("AdsManager: DisplayAd"); }
	public void RequestForMopubAd() { Debug.Log("AdsManager: RequestForMopubAd"); }
	public void ShowMopubAdOnLevelEnd() { Debug.Log("AdsManager: ShowMopubAdOnLevelEnd"); }
	public void removeAds() { Debug.Log("AdsManager: removeAds"); }
}
