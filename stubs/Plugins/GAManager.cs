/*
 * Stands in for the game-analytics service: it prints each event it is given.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("GAManager: design event " + eventName);
	}

	public void LogBusinessEvent(string eventName, string currency, int amount)
	{
		Debug.Log("GAManager: business event " + eventName + " " + amount + " " + currency);
	}
}
