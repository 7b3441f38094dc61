/// <summary>
/// The store's products; GPaymentManager.purchaseSKUNames holds each one's store id at the same
/// index.
/// </summary>
public enum PurchaseSKU {
	eLevelPack = 0,
	eLevelPackBundle,
};
