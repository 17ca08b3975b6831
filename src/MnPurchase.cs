/*
 * Kept across loads; RestorePurchases asks the store manager and, on its answer, runs the success
 * or failure callback list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MnPurchase : Singleton<MnPurchase>
{
	public List<EventDelegate> onRestoreSuccess = new List<EventDelegate>();
	public List<EventDelegate> onRestoreFail = new List<EventDelegate>();

	void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void RestorePurchases()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases(OnRestore);
	}

	void OnRestore(bool success)
	{
		EventDelegate.Execute(success ? onRestoreSuccess : onRestoreFail);
	}
}
