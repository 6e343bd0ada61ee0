// Stand-in of the Android native plug-in's Google Play billing (AndroidInAppPurchaseManager, BillingResult,
// GoogleProductTemplate) as the game's scripts call it. Written from those callers. It answers unpaid:
// nothing is owned and a purchase is not paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	Action<BillingResult> billingSetupFinished;
	Action<BillingResult> retrieveProducsFinished;
	BillingInventory ownInventory = new BillingInventory();

	public static event Action<BillingResult> ActionBillingSetupFinished
	{
		add { Instance.billingSetupFinished += value; }
		remove { if (Live != null) Live.billingSetupFinished -= value; }
	}

	public static event Action<BillingResult> ActionRetrieveProducsFinished
	{
		add { Instance.retrieveProducsFinished += value; }
		remove { if (Live != null) Live.retrieveProducsFinished -= value; }
	}

	public BillingInventory Inventory
	{
		get { return ownInventory; }
	}

	public BillingInventory inventory
	{
		get { return ownInventory; }
	}

	/// <summary>
	/// This stub answers success at once with an inventory that is always empty, while the plug-in
	/// queries Google Play and reports later.
	/// </summary>
	public void RetrieveProducDetails()
	{
		Debug.Log("AndroidInAppPurchaseManager: product details retrieved (" + ownInventory.Products.Count + " owned)");
		if (retrieveProducsFinished != null)
		{
			retrieveProducsFinished(new BillingResult(true, 0, "products retrieved", null));
		}
	}

	/// <summary>
	/// This stub only logs: no purchase flow opens and no result is raised, unlike the plug-in.
	/// </summary>
	public void Purchase(string sku)
	{
		Debug.Log("AndroidInAppPurchaseManager: purchase of " + sku + " not paid");
	}
}

public class BillingInventory
{
	public List<GoogleProductTemplate> Products { get; private set; } = new List<GoogleProductTemplate>();

	public bool IsProductPurchased(string sku)
	{
		return GetProductDetails(sku) != null;
	}

	public GoogleProductTemplate GetProductDetails(string sku)
	{
		return Products.Find(p => p.SKU == sku);
	}
}

public class GoogleProductTemplate
{
	public string SKU { get; private set; }
	public string Title { get; private set; }
	public string LocalizedPrice { get; private set; }
}

public class BillingPurchase
{
	public string SKU { get; private set; }
}

public class BillingResult
{
	public bool isSuccess { get; private set; }
	public int response { get; private set; }
	public string message { get; private set; }
	public BillingPurchase purchase { get; private set; }

	public BillingResult(bool success, int response, string message, BillingPurchase purchase)
	{
		isSuccess = success;
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
}
