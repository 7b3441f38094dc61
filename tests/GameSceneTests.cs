/*
 * Builds game scenes through the Scenes helpers and checks how a road, given as a start cell and a
 * list of steps, becomes road pieces, blocked tile sides, a creep route and a placed bed. It then
 * checks how the reward popups and the bed behave. Level activates the manager, which lays
 * everything at once. Blocked turns a tile's four flags into letters.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using D = GameTile.Direction;

public class GameSceneTests : SceneTest {
	/// <summary>
	/// Activating the built manager is what lays the road and computes the route, so every
	/// assertion runs on a finished level.
	/// </summary>
	static GameManager Level (int x, int y, params D[] road) {
		GameManager gameManager = Scenes.GameScene(x, y, road);
		gameManager.gameObject.SetActive(true);
		return gameManager;
	}

	/// <summary>
	/// Letters always come out in U, D, L, R order, so expected strings must follow that order; a
	/// fully open tile gives an empty string.
	/// </summary>
	static string Blocked (GameManager gameManager, int x, int y) {
		GameTile t = gameManager.theMap[x, y].GetComponent<GameTile>();
		return (t.blockUp ? "U" : "") + (t.blockDown ? "D" : "") + (t.blockLeft ? "L" : "") + (t.blockRight ? "R" : "");
	}

	static List<string> Names (List<GameObject> objects) {
		return objects.ConvertAll(o => o.name);
	}

	[Fact]
	public void LaysTheRoadFindsTheRouteAndPutsTheBedAtItsEnd () {
		// Start (0,3), then right, up, left: the route visits (1,3), (1,4) and (0,4), so up raises
		// y. The start cell gets no piece, and the last piece and the end sit on (0,4).
		GameManager gm = Level(0, 3, D.eRight, D.eUp, D.eLeft);
		CreepsPath road = gm.creepsPath;

		Assert.Equal(new[] { "RoadNW", "RoadSW", "RoadEW" }, Names(road.roadTiles));
		Assert.Null(gm.theMap[0, 3].GetComponent<GameTile>().myRoadTile);
		Assert.Equal(road.roadTiles[2], gm.theMap[0, 4].GetComponent<GameTile>().myRoadTile);
		Assert.Equal("DR", Blocked(gm, 1, 3));
		Assert.Equal("UR", Blocked(gm, 1, 4));
		Assert.Equal("UDL", Blocked(gm, 0, 4));
		Assert.Equal(gm.theMap[0, 4].transform, road.myEndTile.transform.parent);
		// The end sits on the last cell, offset by -0.25 and flipped on x after the leftward last
		// step.
		Assert.Equal(-0.25f, road.myEndTile.transform.localPosition.x);
		Assert.Equal(-1.0f, road.myEndTile.transform.localScale.x);
		Assert.Equal(new object[] { 0, 3, D.eRight, 0, 4, D.eLeft }, new object[] { gm.spawnX, gm.spawnY, gm.spawnDirection, gm.destX, gm.destY, gm.destDirection });
		Assert.Equal(new[] { gm.theMap[0, 3], gm.theMap[1, 3], gm.theMap[1, 4], gm.theMap[0, 4] }, gm.creepsRoute);
		Assert.Equal(gm.theMap[0, 4].transform.position, gm.fancyBed.transform.position);
	}

	// Corners are named by their open sides.
	[Theory]
	[InlineData(D.eRight, D.eDown, "RoadSW", "UR")]
	[InlineData(D.eRight, D.eUp, "RoadNW", "DR")]
	[InlineData(D.eLeft, D.eUp, "RoadNE", "DL")]
	[InlineData(D.eLeft, D.eDown, "RoadSE", "UL")]
	public void EachCornerOpensTheSidesItJoins (D first, D second, string piece, string blocked) {
		// The corner is the first cell stepped into: (6,3) after a right step, (4,3) after a left
		// one. For right then down it is open left and down, so blocked "UR" and named RoadSW.
		GameManager gm = Level(5, 3, first, second);

		Assert.Equal(piece, gm.creepsPath.roadTiles[0].name);
		Assert.Equal(blocked, Blocked(gm, first == D.eRight ? 6 : 4, 3));
	}

	[Theory]
	[InlineData(D.eUp, 4, "ULR")]
	[InlineData(D.eDown, 2, "DLR")]
	public void AVerticalEndIsOpenOnlyWhereTheRoadComesIn (D last, int endY, string blocked) {
		GameManager gm = Level(5, 3, last);

		Assert.Equal("RoadNS", gm.creepsPath.roadTiles[0].name);
		Assert.Equal(blocked, Blocked(gm, 5, endY));
		Assert.Equal(2, gm.creepsRoute.Count);

		// Closing the end's one open side cuts it off, and recomputing then gives an empty route
		// rather than a partial one.
		gm.theMap[5, endY].GetComponent<GameTile>().blockUp = true;
		gm.theMap[5, endY].GetComponent<GameTile>().blockDown = true;
		gm.CalculatePathing();
		Assert.Empty(gm.creepsRoute);
	}

	[Fact]
	public void AnEmptyRoadEndsOnItsStartFacingLeft () {
		GameManager gm = Level(4, 4);
		int bedX = 0;
		int bedY = 0;
		D lastDirection = D.eInvalid;
		// Init reports the end cell and last direction through its ref arguments; with no steps
		// the end is the start cell, facing left.
		gm.creepsPath.Init(ref bedX, ref bedY, ref lastDirection);

		Assert.Equal(new object[] { 4, 4, D.eLeft }, new object[] { bedX, bedY, lastDirection });
		Assert.Equal(gm.theMap[4, 4].transform.position, gm.fancyBed.transform.position);
		Assert.Equal(D.eLeft, gm.spawnDirection);
		Assert.Empty(gm.creepsPath.roadTiles);
	}

	[Fact]
	public void LaysAnOpenPathShapedByItsFakeEnds () {
		// Unlike Level, the manager stays inactive until the open path is added, so activation
		// lays it with the main road.
		GameManager gm = Scenes.GameScene(0, 0);
		CreepsOpenPath openPath = Scenes.OpenPath(null, 2, 6, D.eUp, D.eDown, D.eRight, D.eRight, D.eRight);
		gm.creepsOpenPaths.Add(openPath);
		gm.gameObject.SetActive(true);

		// The cells (2,6) to (4,6) run right, but the ends open up at the first cell and down at
		// the last, so both become corners.
		Assert.Equal(new[] { "RoadNE", "RoadEW", "RoadSW" }, Names(openPath.roadTiles));
		Assert.Equal(new[] { "DL", "UD", "UR" }, new[] { Blocked(gm, 2, 6), Blocked(gm, 3, 6), Blocked(gm, 4, 6) });
		Assert.Equal(gm.theMap[2, 6].transform, openPath.roadTiles[0].transform.parent);
		Assert.Equal(new[] { 4, 6 }, new[] { openPath.end_x, openPath.end_y });
	}

	[Theory]
	[InlineData(Difficulty.easy, 25, "EasyIcon")]
	[InlineData(Difficulty.normal, 50, "NormalIcon")]
	[InlineData(Difficulty.hard, 100, "HardIcon")]
	public void TheWinPopupShowsTheRewardAndPaysItOnClose (Difficulty difficulty, int amount, string icon) {
		GameManager gm = Level(0, 0, D.eRight);
		gm.currentGameDifficulty = difficulty;
		// CookiesCollected is not reset between tests, so its check is relative; gold sparks start
		// at zero, so they equal the reward.
		int collected = PlayerPrefs.GetInt("CookiesCollected");
		BonusCookieDialog popup = Scenes.RewardPopup(false);
		popup.gameObject.SetActive(true);

		Assert.True(popup.winIcon.gameObject.activeSelf);
		Assert.False(popup.starIcon.gameObject.activeSelf);
		Assert.Equal(new[] { icon }, new[] { popup.easyIcon, popup.normalIcon, popup.hardIcon }.Where(i => i.gameObject.activeSelf).Select(i => i.gameObject.name));
		Assert.Equal("Cookie Lane", popup.levelNameText.text);
		Assert.Equal("You Earned " + amount, popup.earnedText.text);

		popup.gameObject.SendMessage("CloseAndGiveBonus");
		Assert.Equal(amount, Creeps1FileIO.GetGoldSparks());
		Assert.Equal(collected + amount, PlayerPrefs.GetInt("CookiesCollected"));
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void AnEndlessLevelHidesTheWinPopupAndDoublesTheStar () {
		GameManager gm = Level(0, 0, D.eRight);
		// With the endless type, the non-star popup deactivates itself as soon as it is shown,
		// while the star popup still pays 100.
		gm.def.levelType = LEVEL_TYPE.LEVEL_TYPE_ENDLESS;
		BonusCookieDialog win = Scenes.RewardPopup(false);
		BonusCookieDialog star = Scenes.RewardPopup(true);
		win.gameObject.SetActive(true);
		star.gameObject.SetActive(true);

		Assert.False(win.gameObject.activeSelf);
		Assert.True(star.starIcon.gameObject.activeSelf);
		Assert.Equal("You Earned 100", star.earnedText.text);
		star.gameObject.SendMessage("CloseAndGiveBonus");
		Assert.Equal(100, Creeps1FileIO.GetGoldSparks());
	}

	[Fact]
	public void TheBedShowsItsPetJumpsAndWearsOneSign () {
		// Pet 1 shows the first pet sprite. The frame lets start-up code place the bed on the
		// route's end, (1,4).
		GlobalData.selectedPet = 1;
		GameManager gm = Level(0, 3, D.eRight, D.eUp);
		FancyBed bed = gm.fancyBed;
		Engine.RunFrame(0.05f);

		Assert.Equal(new[] { true, false }, new[] { bed.petSprites[0].gameObject.activeSelf, bed.petSprites[1].gameObject.activeSelf });
		Assert.Null(bed.myHPText.transform.parent.parent);
		float start = bed.transform.position.y;
		Assert.Equal(gm.theMap[1, 4].transform.position.y, start);
		bed.Jump();
		Engine.RunFrame(0.05f);
		float speed = bed.currentSpeed;
		// A second Jump while airborne keeps the current speed instead of restarting the jump.
		bed.Jump();
		Assert.Equal(speed, bed.currentSpeed);
		Assert.True(bed.transform.position.y > start);
		// The cap of 100 frames makes a jump that never lands fail rather than hang. The bed must
		// land exactly at its start height.
		for (int frame = 0; frame < 100 && bed.jumping; ++frame) {
			Engine.RunFrame(0.05f);
		}
		Assert.Equal(start, bed.transform.position.y);

		bed.SetHealth(9);
		Assert.Equal("9", bed.myHPText.text);

		bed.gameObject.SendMessage("ShowNoSmoking");
		GameObject first = GameObject.Find("BedSprite/NoSmokingSign");
		bed.gameObject.SendMessage("ShowNoSmoking");
		GameObject second = GameObject.Find("BedSprite/NoSmokingSign");
		// Unity's overloaded == reports the destroyed first sign as null, so each call replaces
		// the sign rather than adding one.
		Assert.True(first == null);
		Assert.Equal(bed.mySprite.transform, second.transform.parent);
		Assert.Equal(2.0f, second.transform.localScale.x);
	}
}
