using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The host's part: builds the game's two scenes out of GameObjects as the engine would load them,
/// with blank GameObjects for prefabs and art.
/// </summary>
public static class Scenes {
	// The scene's road tile prefabs, in the order CreepsPath and CreepsOpenPath index them.
	public static GameObject[] roadTilePrefabs;

	static void NewRoadTilePrefabs () {
		string[] names = { "RoadEW", "RoadNE", "RoadNS", "RoadNW", "RoadSE", "RoadSW", "RoadEnd" };
		roadTilePrefabs = new GameObject[names.Length];
		for (int i = 0; i < names.Length; ++i) {
			roadTilePrefabs[i] = new GameObject(names[i]);
		}
	}

	public static T Make<T> (string name, GameObject parent) where T : Component, new() {
		GameObject obj = new GameObject(name);
		if (parent) {
			obj.transform.parent = parent.transform;
		}
		return obj.AddComponent<T>();
	}

	// An object that stays asleep until it is activated, so its fields are set before Awake.
	static T MakeInactive<T> (string name) where T : Component, new() {
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj.AddComponent<T>();
	}

	public static CreepsPath Road (GameObject parent, int x, int y, params GameTile.Direction[] directions) {
		CreepsPath road = Make<CreepsPath>("CreepsPath", parent);
		road.x = x;
		road.y = y;
		road.pathDirections = new List<GameTile.Direction>(directions);
		road.roadTilePrefabs = roadTilePrefabs;
		return road;
	}

	public static CreepsOpenPath OpenPath (GameObject parent, int x, int y, GameTile.Direction fakeFirstDir, GameTile.Direction fakeLastDir, params GameTile.Direction[] directions) {
		CreepsOpenPath openPath = Make<CreepsOpenPath>("CreepsOpenPath", parent);
		openPath.x = x;
		openPath.y = y;
		openPath.fakeFirstDir = fakeFirstDir;
		openPath.fakeLastDir = fakeLastDir;
		openPath.pathDirections = new List<GameTile.Direction>(directions);
		openPath.roadTilePrefabs = roadTilePrefabs;
		return openPath;
	}

	/// <summary>
	/// The game scene with its road from (x, y). Add open paths to creepsOpenPaths, then activate
	/// the GameManager's object to start the level.
	/// </summary>
	public static GameManager GameScene (int x, int y, params GameTile.Direction[] road) {
		NewRoadTilePrefabs();
		GameManager gameManager = MakeInactive<GameManager>("GameManager");
		gameManager.transform.parent = new GameObject("_Managers").transform;
		gameManager.def = new LevelDef { name = "Cookie Lane" };
		gameManager.currentGameDifficulty = Difficulty.normal;
		gameManager.tilePrefab = new GameObject("Tile");
		gameManager.tilePrefab.AddComponent<GameTile>();
		gameManager.noSmokingPrefab = new GameObject("NoSmokingSign");
		gameManager.creepsOpenPaths = new List<CreepsOpenPath>();
		gameManager.creepsPath = Road(null, x, y, road);

		FancyBed bed = Make<FancyBed>("FancyBed", null);
		bed.mySprite = Make<tk2dSprite>("BedSprite", bed.gameObject);
		GameObject hpHolder = new GameObject("HPHolder");
		hpHolder.transform.parent = bed.transform;
		bed.myHPText = Make<tk2dTextMesh>("HPText", hpHolder);
		bed.petGroup = new GameObject("Pets");
		bed.petGroup.transform.parent = bed.transform;
		bed.petSprites = new tk2dSprite[] { Make<tk2dSprite>("Pet1", bed.petGroup), Make<tk2dSprite>("Pet2", bed.petGroup) };
		gameManager.fancyBed = bed;
		return gameManager;
	}

	/// <summary>
	/// A reward popup of the game scene, hidden until the level is won or a star earned.
	/// </summary>
	public static BonusCookieDialog RewardPopup (bool isForStar) {
		BonusCookieDialog popup = MakeInactive<BonusCookieDialog>(isForStar ? "StarPopup" : "WinPopup");
		popup.isForStar = isForStar;
		popup.easy_cookieValue = 25;
		popup.normal_cookieValue = 50;
		popup.hard_cookieValue = 100;
		popup.levelNameText = Make<tk2dTextMesh>("LevelName", popup.gameObject);
		popup.earnedText = Make<tk2dTextMesh>("Earned", popup.gameObject);
		popup.winIcon = Make<tk2dSprite>("WinIcon", popup.gameObject);
		popup.starIcon = Make<tk2dSprite>("StarIcon", popup.gameObject);
		popup.easyIcon = Make<tk2dSprite>("EasyIcon", popup.gameObject);
		popup.normalIcon = Make<tk2dSprite>("NormalIcon", popup.gameObject);
		popup.hardIcon = Make<tk2dSprite>("HardIcon", popup.gameObject);
		return popup;
	}

	public static MotherBrain_LevelSelect LevelSelect () {
		return GameObject.Find("_MotherBrain_LevelSelect").GetComponent<MotherBrain_LevelSelect>();
	}

	/// <summary>
	/// The level-select scene with its preview and the buy dialog for the first level pack. The
	/// payment manager is left inactive: activating it lets the store connect.
	/// </summary>
	public static BuyLevelPackDialog LevelSelectScene (int levelPackPriceInGoldSparks, out GameObject paymentManager) {
		NewRoadTilePrefabs();
		MotherBrain_LevelSelect motherBrain = Make<MotherBrain_LevelSelect>("_MotherBrain_LevelSelect", null);
		motherBrain.goldSparksText = Make<tk2dTextMesh>("GoldSparksText", null);
		motherBrain.getMoreGoldSparksDialog = new GameObject("GetMoreGoldSparksDialog");
		motherBrain.getMoreGoldSparksDialog.SetActive(false);
		GameObject preview = new GameObject("LevelPreview");
		motherBrain.previewCreepsPath = Road(preview, 0, 3, GameTile.Direction.eRight, GameTile.Direction.eRight, GameTile.Direction.eUp, GameTile.Direction.eRight);
		motherBrain.previewCreepsOpenPaths = new List<CreepsOpenPath> { OpenPath(preview, 5, 0, GameTile.Direction.eInvalid, GameTile.Direction.eInvalid, GameTile.Direction.eUp, GameTile.Direction.eUp) };

		BuyLevelPackDialog dialog = Make<BuyLevelPackDialog>("BuyLevelPackDialog", null);
		dialog.levelPackSKUEnum = PurchaseSKU.eLevelPack;
		dialog.levelPackBundleSKUEnum = PurchaseSKU.eLevelPackBundle;
		dialog.levelPackPriceText = Make<tk2dTextMesh>("LevelPackPrice", dialog.gameObject);
		dialog.levelPackBundlePriceText = Make<tk2dTextMesh>("LevelPackBundlePrice", dialog.gameObject);
		dialog.levelPackPriceInGoldSparksText = Make<tk2dTextMesh>("LevelPackGoldSparksPrice", dialog.gameObject);
		dialog.levelPackPriceInGoldSparks = levelPackPriceInGoldSparks;

		GPaymentManager payments = MakeInactive<GPaymentManager>("GPaymentManager");
		payments.buyLevelPackDialog = dialog;
		paymentManager = payments.gameObject;

		// The products and prices that the store's own console holds.
		AndroidInventory inventory = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory;
		inventory.AddProduct(GPaymentManager.purchaseSKUNames[(int)PurchaseSKU.eLevelPack], "$0.99");
		inventory.AddProduct(GPaymentManager.purchaseSKUNames[(int)PurchaseSKU.eLevelPackBundle], "$2.99");
		return dialog;
	}
}
