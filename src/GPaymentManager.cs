using UnityEngine;

/// <summary>
/// Joins the game to the store: connects when it starts, refreshes the buy dialog's prices once the
/// store is connected, and delivers a pack only when its purchase was paid.
/// </summary>
public class GPaymentManager : MonoBehaviour {
	public static bool isInited;
	public static string[] purchaseSKUNames = { "level_pack", "level_pack_bundle" };

	public BuyLevelPackDialog buyLevelPackDialog;

	void Start () {
		AndroidInAppPurchaseManager store = SA_Singleton<AndroidInAppPurchaseManager>.instance;
		store.ActionBillingConnected += OnBillingConnected;
		store.ActionProductPurchased += OnProductPurchased;
		store.connect();
	}

	void OnBillingConnected () {
		isInited = true;
		if (buyLevelPackDialog) {
			buyLevelPackDialog.InitPriceText();
		}
	}

	void OnProductPurchased (string sku, bool paid) {
		if (paid) {
			DeliverLevelPack(sku, true);
		}
	}

	/// <summary>
	/// Records the product as bought in the save.
	/// </summary>
	public static void DeliverLevelPack (string sku, bool fromStore) {
		PlayerPrefs.SetInt(sku, 1);
		Debug.Log("GPaymentManager: delivered " + sku + (fromStore ? " from the store" : " for gold sparks"));
	}
}
