/*
 * Stands in for the games service (sign-in, leaderboards, achievements): it prints what it was
 * asked and signs in nobody.
 */
using UnityEngine;

public class GCManager : SingeltonBase<GCManager>
{
	public void GoogleSignIn() { Debug.Log("GCManager: GoogleSignIn"); }
	public void ShowLeaderBoard() { Debug.Log("GCManager: ShowLeaderBoard"); }
	public void ShowAchievements() { Debug.Log("GCManager: ShowAchievements"); }
	public void ValidateScore(long vehiclesParked, long coinsCollected) { Debug.Log("GCManager: ValidateScore " + vehiclesParked + " " + coinsCollected); }
	public void ValidateAchievement() { Debug.Log("GCManager: ValidateAchievement"); }
}
