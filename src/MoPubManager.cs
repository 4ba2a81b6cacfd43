/*
 * Holds one static field that tracks interstitial ad state and starts at NONE; nothing in this
 * class changes it.
 */
using UnityEngine;

public class MoPubManager : MonoBehaviour {
	//Various states to track states like loading, loaded etc of interstital ad
	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
	public enum INTERSTITIAL_STATES
	{
		NONE,
		LOADING,
		LOADED,
		DISPLAYED,
		FAILED,
		EXPIRED
	}	
}
