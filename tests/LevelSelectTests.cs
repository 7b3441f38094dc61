/*
 * Builds the level-select scene with a given gold-spark price and checks the buy dialog's prices,
 * gold-spark and store purchases, the rewarded-ad fetch and the preview's pooled road tiles. The
 * scene builder hands back the payment manager inactive. ConnectStore activates it and runs a
 * frame, which these tests treat as the store connecting.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : SceneTest {
	GameObject paymentManager;

	/// <summary>
	/// One frame lets start-up code fill in prices and lay the preview before the tests look.
	/// </summary>
	BuyLevelPackDialog LevelSelect (int goldSparksPrice) {
		BuyLevelPackDialog dialog = Scenes.LevelSelectScene(goldSparksPrice, out paymentManager);
		Engine.RunFrame(0.05f);
		return dialog;
	}

	void ConnectStore () {
		paymentManager.SetActive(true);
		Engine.RunFrame(0.05f);
	}

	[Fact]
	public void ShowsPlaceholderPricesUntilTheStoreIsConnected () {
		BuyLevelPackDialog dialog = LevelSelect(12500);
		Assert.Equal(new[] { "-.--", "-.--", "12,500" }, new[] { dialog.levelPackPriceText.text, dialog.levelPackBundlePriceText.text, dialog.levelPackPriceInGoldSparksText.text });

		ConnectStore();
		Assert.Equal(new[] { "$0.99", "$2.99" }, new[] { dialog.levelPackPriceText.text, dialog.levelPackBundlePriceText.text });
	}

	[Fact]
	public void BuysALevelPackWithExactlyEnoughGoldSparks () {
		// A balance equal to the price is enough: the buy goes through and leaves zero.
		Creeps1FileIO.AddToCookies(150);
		BuyLevelPackDialog dialog = LevelSelect(150);
		dialog.gameObject.SendMessage("BuyLevelPackWithGoldSparks");

		Assert.Equal(0, Creeps1FileIO.GetGoldSparks());
		Assert.Equal(1, PlayerPrefs.GetInt("level_pack"));
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal("0", Scenes.LevelSelect().goldSparksText.text);
		Assert.Contains("FlurryAgent: Unlock_Lev [SKU, level_pack]", console.ToString());
		Assert.Contains("UnityAnalytics: Unlock_Lev [SKU, level_pack]", console.ToString());
	}

	[Fact]
	public void TooFewGoldSparksOpenTheGetMoreDialog () {
		// One short of the price: nothing is spent or unlocked, and the get-more dialog opens
		// instead.
		Creeps1FileIO.AddToCookies(149);
		BuyLevelPackDialog dialog = LevelSelect(150);
		dialog.gameObject.SendMessage("BuyLevelPackWithGoldSparks");

		Assert.True(Scenes.LevelSelect().getMoreGoldSparksDialog.activeSelf);
		Assert.Equal(149, Creeps1FileIO.GetGoldSparks());
		Assert.Equal(0, PlayerPrefs.GetInt("level_pack"));
		Assert.True(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void BuysFromTheStoreOnlyOnceConnectedAndDeliversOnlyWhenPaid () {
		BuyLevelPackDialog dialog = LevelSelect(150);
		// Before the store connects, a buy only prints that it is contacting the store and keeps
		// the dialog open.
		dialog.gameObject.SendMessage("BuyLevelPackBundle");
		Assert.Contains("Contacting Store", console.ToString());
		Assert.DoesNotContain("Store: purchase", console.ToString());
		Assert.True(dialog.gameObject.activeSelf);

		ConnectStore();
		dialog.gameObject.SendMessage("BuyLevelPackBundle");
		Assert.Contains("Store: purchase level_pack_bundle, unpaid", console.ToString());
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("level_pack_bundle"));

		SA_Singleton<AndroidInAppPurchaseManager>.instance.AnswerPaidForTests();
		// The unpaid buy closed the dialog, so it is reopened. Now that purchases answer as paid,
		// only the bought pack unlocks.
		dialog.gameObject.SetActive(true);
		dialog.gameObject.SendMessage("BuyLevelPack");
		Assert.Equal(1, PlayerPrefs.GetInt("level_pack"));
		Assert.Equal(0, PlayerPrefs.GetInt("level_pack_bundle"));
	}

	[Fact]
	public void AsksForARewardedAdUnlessOneIsThere () {
		HZIncentivizedAd.ForgetForTests();
		LevelSelect(150);
		Assert.True(HZIncentivizedAd.isAvailable("default"));
		LevelSelect(150);
		// The second scene finds the ad already there, so exactly one fetch line is printed.
		Assert.Single(console.ToString().Split('\n'), line => line.Contains("fetch default"));
	}

	[Fact]
	public void LaysThePreviewWithPooledTiles () {
		LevelSelect(150);
		MotherBrain_LevelSelect motherBrain = Scenes.LevelSelect();
		CreepsPath road = motherBrain.previewCreepsPath;
		CreepsOpenPath openPath = motherBrain.previewCreepsOpenPaths[0];

		Assert.Equal(4, road.roadTiles.Count);
		Assert.All(road.roadTiles, t => Assert.Equal(road.transform, t.transform.parent));
		Assert.Equal(new Vector3(-0.625f, -0.125f, 0), road.roadTiles[0].transform.localPosition);
		Assert.Equal(openPath.transform, openPath.roadTiles[1].transform.parent);
		Assert.Equal(new Vector3(-0.125f, -0.375f, 0), openPath.roadTiles[1].transform.localPosition);

		GameObject first = road.roadTiles[0];
		Assert.NotSame(first, road.roadTiles[3]);
		// A deactivated tile goes back to the pool, and PoolGet reuses and reactivates it. With no
		// idle tile left, the next call gives another object.
		first.SetActive(false);
		Assert.Same(first, motherBrain.previewObjectPoolManager.PoolGet(Scenes.roadTilePrefabs[0]));
		Assert.True(first.activeSelf);
		Assert.NotSame(first, motherBrain.previewObjectPoolManager.PoolGet(Scenes.roadTilePrefabs[0]));
	}
}
