/*
 * Presents a level pack offer that can be bought through the Android billing plugin, either as a
 * single pack or as a bundle, or with the in-game gold sparks balance. Prices show as placeholders
 * until GPaymentManager reports it is initialised. InitPriceText then fills them from the store
 * inventory, looking up SKU names by the two PurchaseSKU enum values. Each buy path hides the
 * dialog once a purchase has started or completed. The store paths instead show a retry message
 * and leave the dialog open while billing is not ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyLevelPackDialog : MonoBehaviour {

	public PurchaseSKU levelPackSKUEnum;
	public PurchaseSKU levelPackBundleSKUEnum;
	public tk2dTextMesh levelPackPriceText;
	public tk2dTextMesh levelPackBundlePriceText;
	public tk2dTextMesh levelPackPriceInGoldSparksText;
	public int levelPackPriceInGoldSparks;
	
	
	void Awake() {
		// Requests an incentivized ad for the default placement only when one is not already
		// available.
		if (!HZIncentivizedAd.isAvailable ("default")) HZIncentivizedAd.fetch ("default");
	}
	
	public void InitPriceText() {
		Debug.Log("Buy Level Pack Dialog: InitPriceText");
		
		if (levelPackPriceText) {
			levelPackPriceText.text = "-.--";
		}
		
		if (levelPackBundlePriceText) {
			levelPackBundlePriceText.text = "-.--";
		}

		if (levelPackPriceInGoldSparksText != null) {
			// The "n0" format adds group separators and no decimals, so 12500 shows as 12,500 in
			// an English culture.
			levelPackPriceInGoldSparksText.text = levelPackPriceInGoldSparks.ToString("n0");
			levelPackPriceInGoldSparksText.Commit();
		}
		
		// Until billing is initialised the method returns here with the placeholders in place.
		// Calling it again afterwards replaces them with store prices.
		if (!GPaymentManager.isInited) return;
		
		GoogleProductTemplate packSKU = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(GPaymentManager.purchaseSKUNames[(int)levelPackSKUEnum]);
		GoogleProductTemplate bundleSKU = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(GPaymentManager.purchaseSKUNames[(int)levelPackBundleSKUEnum]);
		
		if (packSKU != null) {
			levelPackPriceText.text = packSKU.price;
		}
		
		if (levelPackBundlePriceText != null && bundleSKU != null) {
			levelPackBundlePriceText.text = bundleSKU.price;
		}
	}
	
	// Use this for initialization
	void Start () {
		InitPriceText();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void BuyLevelPackWithGoldSparks() {
		int curGoldSparks = Creeps1FileIO.GetGoldSparks();
		// The balance is read with GetGoldSparks, and the cost is taken by passing the negated
		// price to AddToCookies.
		if (curGoldSparks >= levelPackPriceInGoldSparks) {
			Creeps1FileIO.AddToCookies(-levelPackPriceInGoldSparks);
			
			GPaymentManager.DeliverLevelPack(GPaymentManager.purchaseSKUNames[(int)levelPackSKUEnum], false);
			
			BuyLevelPackDialog_Hide();
			
			GameObject levelSelectObj = GameObject.Find("_MotherBrain_LevelSelect");
			MotherBrain_LevelSelect mbls = levelSelectObj.GetComponent<MotherBrain_LevelSelect>();
			// Refreshes the level select screen's gold sparks display after the deduction.
			mbls.UpdateGoldSparksText();

			// The same event name and SKU are logged to both Flurry and Unity Analytics.
			Dictionary<string, string> flurryParams = new Dictionary<string, string>();
			flurryParams.Add("SKU", GPaymentManager.purchaseSKUNames[(int)levelPackSKUEnum]);		
			FlurryAgent.LogEvent("Unlock_Lev", flurryParams, false);
			
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("SKU", GPaymentManager.purchaseSKUNames[(int)levelPackSKUEnum]);
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Unlock_Lev", analyticsParams);
		}
		else {
			GameObject levelSelectObj = GameObject.Find("_MotherBrain_LevelSelect");
			MotherBrain_LevelSelect mbls = levelSelectObj.GetComponent<MotherBrain_LevelSelect>();

			// When the balance is short, the level select screen is asked to show its get-more
			// dialog for the pack price, and this dialog stays open.
			mbls.ShowGetMoreGoldSparksDialog(levelPackPriceInGoldSparks);
		}
	}

	void BuyLevelPack() {
		if (GPaymentManager.isInited) {
			// This only starts the store purchase. Unlike the gold sparks path, nothing is
			// delivered here.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(GPaymentManager.purchaseSKUNames[(int)levelPackSKUEnum]);
		} else {
			AndroidMessage.Create("Contacting Store", "Retrieving prices. Please try again in a few moments.");
			return;
		}
		
		BuyLevelPackDialog_Hide();
	}

	/// <summary>
	/// Same flow as BuyLevelPack, but for the bundle SKU.
	/// </summary>
	void BuyLevelPackBundle() {
		if (GPaymentManager.isInited) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(GPaymentManager.purchaseSKUNames[(int)levelPackBundleSKUEnum]);
		} else {
			AndroidMessage.Create("Contacting Store", "Retrieving prices. Please try again in a few moments.");
			return;
		}
		
		BuyLevelPackDialog_Hide();
	}
	
	
	void BuyLevelPackDialog_Hide() {
		gameObject.SetActive(false);
	}
}
