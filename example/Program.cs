/*
 * Plays a scripted session against the scene builders in Scenes. It activates objects, runs frames
 * and calls methods by name, the way taps would, and prints what changed. Objects are set up while
 * inactive, and activating them runs their Awake; Engine.RunFrame then runs their Start and
 * Update. Engine.Clear destroys every object between scenes. PlayerPrefs, the static fields and
 * the set of fetched ads are kept, so the balance earned in the game scene is still there in the
 * second level select.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The start: loads the level select, plays two levels and comes back, running frames and sending
/// the messages that a player's taps would send, and prints what each job shows or changes.
/// </summary>
public static class Program {
	/// <summary>
	/// Each Engine.RunFrame stores this in Time.deltaTime, so the jump heights printed per frame
	/// depend on it.
	/// </summary>
	const float frameTime = 0.05f;

	static void Print (string what, object value) {
		System.Console.WriteLine("  " + what + ": " + value);
	}

	/// <summary>
	/// GameManager.Awake places map cells 0.5 apart, so dividing the local position by 0.5 gives
	/// grid indices: a local position of (1.5, 2.0) prints "(3,4)".
	/// </summary>
	static string Cell (Transform cell) {
		Vector3 p = cell.localPosition;
		return "(" + (p.x / 0.5f) + "," + (p.y / 0.5f) + ")";
	}

	static void PrintTiles (string what, List<GameObject> tiles) {
		foreach (GameObject tile in tiles) {
			// The tile's parent must be a map cell carrying a GameTile, or cell is null and the
			// next line throws.
			GameTile cell = tile.transform.parent.GetComponent<GameTile>();
			// Lists the closed sides of the cell; this is empty when all four sides are open.
			string blocked = (cell.blockUp ? " up" : "") + (cell.blockDown ? " down" : "") + (cell.blockLeft ? " left" : "") + (cell.blockRight ? " right" : "");
			Print(what, tile.name + " on " + Cell(tile.transform.parent) + ", blocked:" + blocked);
		}
	}

	/// <summary>
	/// The preview tiles need not sit on a GameTile, so this prints the parent's name and local
	/// position instead of a grid cell.
	/// </summary>
	static void PrintPreview (string what, List<GameObject> tiles) {
		foreach (GameObject tile in tiles) {
			Print(what, tile.name + " under " + tile.transform.parent.gameObject.name + " at " + tile.transform.localPosition);
		}
	}

	static void PrintDialog (BuyLevelPackDialog dialog) {
		Print("prices", dialog.levelPackPriceText.text + " / " + dialog.levelPackBundlePriceText.text + " / " + dialog.levelPackPriceInGoldSparksText.text + " gold sparks");
		Print("balance", Creeps1FileIO.GetGoldSparks() + ", dialog shown: " + dialog.gameObject.activeSelf);
	}

	static void ShowPopup (bool isForStar) {
		BonusCookieDialog popup = Scenes.RewardPopup(isForStar);
		popup.gameObject.SetActive(true);
		// Awake runs inside SetActive, and it can hide the popup again; this catches that case.
		if (!popup.gameObject.activeSelf) {
			Print(popup.gameObject.name, "hidden");
			return;
		}
		string icons = "";
		// Collects the names of the icons that are left active.
		foreach (tk2dSprite icon in new tk2dSprite[] { popup.winIcon, popup.starIcon, popup.easyIcon, popup.normalIcon, popup.hardIcon }) {
			icons += icon.gameObject.activeSelf ? " " + icon.gameObject.name : "";
		}
		Print(popup.gameObject.name, popup.levelNameText.text + ", " + popup.earnedText.text + ", icons:" + icons);
		popup.gameObject.SendMessage("CloseAndGiveBonus");
		Print("closed; balance", Creeps1FileIO.GetGoldSparks() + ", collected " + PlayerPrefs.GetInt("CookiesCollected") + ", shown: " + popup.gameObject.activeSelf);
	}

	public static void Main () {
		System.Console.WriteLine("== Level select, balance 0");
		GameObject paymentManager;
		// The payment manager starts inactive, so its Start cannot connect the store on the first
		// frame.
		BuyLevelPackDialog dialog = Scenes.LevelSelectScene(150, out paymentManager);
		// The first frame runs Start on every active behaviour, including the level-select brain
		// that lays the preview.
		Engine.RunFrame(frameTime);
		MotherBrain_LevelSelect motherBrain = Scenes.LevelSelect();
		Print("gold sparks text", motherBrain.goldSparksText.text);
		// This is true only if some code earlier in the run called
		// HZIncentivizedAd.fetch("default").
		Print("rewarded ad for default", HZIncentivizedAd.isAvailable("default"));
		PrintPreview("preview road", motherBrain.previewCreepsPath.roadTiles);
		PrintPreview("preview open path", motherBrain.previewCreepsOpenPaths[0].roadTiles);
		GameObject reused = motherBrain.previewCreepsPath.roadTiles[0];
		reused.SetActive(false);
		// PoolGet hands out the first inactive object it made from that prefab. This prints true
		// only if the first road tile came from this pool and from prefab 0 (RoadEW), and no
		// earlier tile of that pool is inactive.
		Print("deactivated tile handed out again", motherBrain.previewObjectPoolManager.PoolGet(Scenes.roadTilePrefabs[0]) == reused);
		PrintDialog(dialog);

		System.Console.WriteLine("-- tap: buy with gold sparks");
		dialog.gameObject.SendMessage("BuyLevelPackWithGoldSparks");
		Print("get more gold sparks dialog shown", motherBrain.getMoreGoldSparksDialog.activeSelf);
		PrintDialog(dialog);
		System.Console.WriteLine("-- tap: buy level pack, before the store is connected");
		dialog.gameObject.SendMessage("BuyLevelPack");
		PrintDialog(dialog);
		System.Console.WriteLine("-- the store connects");
		// The GPaymentManager Start runs on the next frame. The store here fires
		// ActionBillingConnected inside connect(), so isInited is set and the prices are filled
		// within that one frame.
		paymentManager.SetActive(true);
		Engine.RunFrame(frameTime);
		PrintDialog(dialog);
		foreach (string button in new string[] { "BuyLevelPack", "BuyLevelPackBundle" }) {
			System.Console.WriteLine("-- tap: " + button);
			// Each tap may hide the dialog, so it is shown again before every tap.
			dialog.gameObject.SetActive(true);
			dialog.gameObject.SendMessage(button);
			PrintDialog(dialog);
		}
		// The store here answers every purchase unpaid, because AnswerPaidForTests is never
		// called. A SKU reads as bought only if DeliverLevelPack ran for it by some other path.
		foreach (string sku in GPaymentManager.purchaseSKUNames) {
			Print(sku + " bought", PlayerPrefs.GetInt(sku) == 1);
		}
		// Destroying the store's object makes the next SA_Singleton lookup create a new store,
		// with an empty inventory and no listeners.
		Engine.Clear();

		System.Console.WriteLine("== Game: a normal level");
		GameManager gameManager = Scenes.GameScene(0, 3, GameTile.Direction.eRight, GameTile.Direction.eRight, GameTile.Direction.eUp, GameTile.Direction.eUp, GameTile.Direction.eRight, GameTile.Direction.eRight, GameTile.Direction.eDown, GameTile.Direction.eRight);
		// Open paths must be in the list before activation, because GameManager.Awake calls Init
		// on each one.
		gameManager.creepsOpenPaths.Add(Scenes.OpenPath(null, 8, 0, GameTile.Direction.eInvalid, GameTile.Direction.eInvalid, GameTile.Direction.eUp, GameTile.Direction.eUp, GameTile.Direction.eUp));
		gameManager.creepsOpenPaths.Add(Scenes.OpenPath(null, 2, 7, GameTile.Direction.eUp, GameTile.Direction.eDown, GameTile.Direction.eRight, GameTile.Direction.eRight, GameTile.Direction.eRight));
		GlobalData.selectedPet = 2;
		// Activation runs GameManager.Awake. It builds the 12 by 8 map, lays the open paths and
		// then the road, and moves the bed onto the road's end.
		gameManager.gameObject.SetActive(true);
		PrintTiles("road", gameManager.creepsPath.roadTiles);
		Print("end marker", gameManager.creepsPath.myEndTile.name + " at " + gameManager.creepsPath.myEndTile.transform.position);
		Print("spawn", "(" + gameManager.spawnX + "," + gameManager.spawnY + ") " + gameManager.spawnDirection + ", dest (" + gameManager.destX + "," + gameManager.destY + ") " + gameManager.destDirection);
		string route = "";
		// creepsRoute stays null until CalculatePathing runs, and it is empty when the dest cell
		// cannot be reached.
		foreach (GameObject cell in gameManager.creepsRoute) {
			route += " " + Cell(cell.transform);
		}
		Print("creeps' route", route);
		foreach (CreepsOpenPath openPath in gameManager.creepsOpenPaths) {
			PrintTiles("open path", openPath.roadTiles);
			Print("open path ends on", "(" + openPath.end_x + "," + openPath.end_y + ")");
		}

		FancyBed bed = gameManager.fancyBed;
		Engine.RunFrame(frameTime);
		Print("bed", "at " + bed.transform.position + ", pets shown: " + bed.petSprites[0].gameObject.activeSelf + " " + bed.petSprites[1].gameObject.activeSelf);
		bed.Jump();
		// Runs frames until the bed lands; on frame 3 it calls Jump again while the bed is still
		// in the air.
		for (int frame = 1; bed.jumping; ++frame) {
			Engine.RunFrame(frameTime);
			if (frame == 3) {
				bed.Jump();
				Print("jump again in the air, speed stays", bed.currentSpeed);
			}
			Print("jump frame " + frame + ", height", bed.transform.position.y.ToString("0.000"));
		}
		bed.SetHealth(17);
		Print("bed HP text", bed.myHPText.text + " at " + bed.myHPText.transform.position);
		bed.gameObject.SendMessage("ShowNoSmoking");
		// Find returns only objects that are active in the hierarchy and whose names match this
		// path from the child upward.
		GameObject firstSign = GameObject.Find("BedSprite/NoSmokingSign");
		bed.gameObject.SendMessage("ShowNoSmoking");
		// Object's == treats a destroyed object as null, so firstSign == null tells whether the
		// second call destroyed the first sign.
		Print("no smoking sign on the bed", (bool)GameObject.Find("BedSprite/NoSmokingSign") + ", the one before removed: " + (firstSign == null));
		ShowPopup(false);
		Engine.Clear();

		System.Console.WriteLine("== Game: an endless level with an empty road");
		gameManager = Scenes.GameScene(4, 4);
		// The level type must be set before activation runs Awake.
		gameManager.def.levelType = LEVEL_TYPE.LEVEL_TYPE_ENDLESS;
		gameManager.gameObject.SetActive(true);
		Engine.RunFrame(frameTime);
		// If the empty road leaves the bed on (4,4), this prints (2.00, 2.00, 0.00), because cells
		// are 0.5 apart and _Managers sits at the origin.
		Print("bed on the spawn cell (4,4)", gameManager.fancyBed.transform.position);
		ShowPopup(false);
		ShowPopup(true);
		Engine.Clear();

		System.Console.WriteLine("== Level select again");
		dialog = Scenes.LevelSelectScene(150, out paymentManager);
		Engine.RunFrame(frameTime);
		PrintDialog(dialog);
		System.Console.WriteLine("-- tap: buy with gold sparks");
		dialog.gameObject.SendMessage("BuyLevelPackWithGoldSparks");
		PrintDialog(dialog);
		// The old brain was removed from Engine.objects by Clear, so Find returns the new one.
		Print("gold sparks text", Scenes.LevelSelect().goldSparksText.text + ", level_pack bought: " + (PlayerPrefs.GetInt("level_pack") == 1));
	}
}
