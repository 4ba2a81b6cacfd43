/*
 * Stands in for the Google in-app billing plug-in (GoogleIAB) and the store service behind
 * StoreManager, which can't be had here. Every purchase answers unpaid, through
 * GameManager.PurchaseProductResult(package, false); answersPaid can be switched on by test code
 * alone. A restore finds nothing to restore.
 */
using UnityEngine;

public static class GoogleIAB
{
	public static void consumeProduct(string productId)
	{
		Debug.Log("GoogleIAB: consumeProduct " + productId);
	}
}

public class StoreManager : SingeltonBase<StoreManager>
{
	internal static bool answersPaid;

	public void PurchasePackage(string package)
	{
		Debug.Log("StoreManager: PurchasePackage " + package + (answersPaid ? ": paid" : ": unpaid"));
		GameManager.Instance.PurchaseProductResult(package, answersPaid);
	}

	public void RestoreCompletedTransactions()
	{
		Debug.Log("StoreManager: RestoreCompletedTransactions: nothing to restore");
	}
}
