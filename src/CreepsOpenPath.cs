/*
 * Lays road tiles along a list of step directions starting at cell (x, y), choosing a straight or
 * corner piece from each step and the one after it. When a GameManager exists, each piece is
 * parented to its map cell, and that cell's GameTile gets the road object plus block flags for the
 * sides the road does not open onto. Without a GameManager, pieces are placed on a 12 by 8 preview
 * grid under this object. Pieces come from the level select preview pool when that screen exists
 * and are instantiated otherwise. fakeFirstDir and fakeLastDir shape the first and last pieces as
 * if the road continued beyond the list, and Init leaves the final cell in end_x and end_y.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreepsOpenPath : MonoBehaviour {
	public int x;
	public int y;
	public int end_x;
	public int end_y;

	public GameObject[] roadTilePrefabs;

	/// <summary>
	/// Values index roadTilePrefabs, so the prefab array must be ordered EW, NE, NS, NW, SE, SW,
	/// End.
	/// </summary>
	enum RoadTile {
		eEW = 0,
		eNE,
		eNS,
		eNW,
		eSE,
		eSW,
		eEnd,
	};

	public List<GameTile.Direction> pathDirections;
	public List<GameObject> roadTiles;
	public GameObject myEndTile;

	public GameTile.Direction fakeFirstDir;
	public GameTile.Direction fakeLastDir;

	/// <summary>
	/// These are static, so the lookups are shared by every path. Init searches the scene only
	/// while the cached reference is null or destroyed.
	/// </summary>
	static GameManager gameManager;
	static MotherBrain_LevelSelect motherBrainLevelSelect;

	public void Init () {
		if (!gameManager) {
			GameObject gmObj = GameObject.Find ("GameManager");
			if (gmObj) {
				gameManager = gmObj.GetComponent<GameManager> ();
			}
		}

		if (!motherBrainLevelSelect) {
			GameObject mblsObj = GameObject.Find ("_MotherBrain_LevelSelect");
			if (mblsObj) {
				motherBrainLevelSelect = mblsObj.GetComponent<MotherBrain_LevelSelect> ();
			}
		}
		int _x = x;
		int _y = y;

		bool blockUp = false;
		bool blockDown = false;
		bool blockLeft = false;
		bool blockRight = false;

		// When fakeFirstDir is set, index 0 of the list itself is overwritten with the opposite
		// direction, and the first piece is chosen from that. For example, fakeFirstDir eUp stores
		// eDown.
		if (pathDirections.Count > 0 && fakeFirstDir != GameTile.Direction.eInvalid) {
			// This stays eLeft if fakeFirstDir is not one of the four directions.
			GameTile.Direction oppositeFirstDir = GameTile.Direction.eLeft;
			switch (fakeFirstDir) {
			case GameTile.Direction.eUp:
				oppositeFirstDir = GameTile.Direction.eDown;
				break;
			case GameTile.Direction.eDown:
				oppositeFirstDir = GameTile.Direction.eUp;
				break;
			case GameTile.Direction.eLeft:
				oppositeFirstDir = GameTile.Direction.eRight;
				break;
			case GameTile.Direction.eRight:
				oppositeFirstDir = GameTile.Direction.eLeft;
				break;
			default:
				break;
			}
			
			pathDirections[0] = oppositeFirstDir;
		}

		roadTiles = new List<GameObject> ();
		for (int i = 0; i < pathDirections.Count; ++i) {
			// The first step does not move, so the first piece sits on (x, y) itself. Each later
			// direction moves one cell before its piece is placed.
			if (i > 0) {
				if (pathDirections [i] == GameTile.Direction.eRight) {
					_x++;
				}
				if (pathDirections [i] == GameTile.Direction.eLeft) {
					_x--;
				}
				if (pathDirections [i] == GameTile.Direction.eUp) {
					_y++;
				}
				if (pathDirections [i] == GameTile.Direction.eDown) {
					_y--;
				}
			}

			GameObject curPiece = null;
			GameTile.Direction curDir = pathDirections [i];
			GameTile.Direction nextDir = (i < pathDirections.Count - 1) ? pathDirections [i + 1] : GameTile.Direction.eInvalid;
			
			// On the last step, fakeLastDir stands in for the missing next direction, so the piece
			// can turn or run straight out.
			if (i == pathDirections.Count - 1 && fakeLastDir != GameTile.Direction.eInvalid) {
				nextDir = fakeLastDir;
			}

			// Pieces are chosen from the pair (direction into this cell, direction out of it), and
			// eInvalid on either side counts as straight. For example, eRight then eDown enters
			// from the west and leaves south, giving SW with up and right blocked. A pair matching
			// no case, such as eLeft then eRight, leaves curPiece null and places nothing on that
			// cell.
			if ((curDir == GameTile.Direction.eInvalid && nextDir == GameTile.Direction.eInvalid) ||
			    (curDir == GameTile.Direction.eInvalid && nextDir == GameTile.Direction.eLeft) ||
			    (curDir == GameTile.Direction.eLeft && nextDir == GameTile.Direction.eInvalid) ||
			    (curDir == GameTile.Direction.eInvalid && nextDir == GameTile.Direction.eRight) ||
			    (curDir == GameTile.Direction.eRight && nextDir == GameTile.Direction.eInvalid) ||
			    (curDir == GameTile.Direction.eLeft && nextDir == GameTile.Direction.eLeft) ||
			    (curDir == GameTile.Direction.eRight && nextDir == GameTile.Direction.eRight)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eEW];
				
				blockRight = false;
				blockLeft = false;
				blockDown = true;
				blockUp = true;
			}
			
			if ((curDir == GameTile.Direction.eRight && nextDir == GameTile.Direction.eDown) ||
			    (curDir == GameTile.Direction.eUp && nextDir == GameTile.Direction.eLeft)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eSW];
				
				blockUp = true;
				blockLeft = false;
				blockDown = false;
				blockRight = true;
			}
			
			if ((curDir == GameTile.Direction.eRight && nextDir == GameTile.Direction.eUp) ||
			    (curDir == GameTile.Direction.eDown && nextDir == GameTile.Direction.eLeft)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eNW];
				
				blockUp = false;
				blockLeft = false;
				blockDown = true;
				blockRight = true;
			}
			
			if ((curDir == GameTile.Direction.eDown && nextDir == GameTile.Direction.eRight) ||
			    (curDir == GameTile.Direction.eLeft && nextDir == GameTile.Direction.eUp)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eNE];
				
				blockUp = false;
				blockLeft = true;
				blockDown = true;
				blockRight = false;
			}
			
			if ((curDir == GameTile.Direction.eUp && nextDir == GameTile.Direction.eRight) ||
			    (curDir == GameTile.Direction.eLeft && nextDir == GameTile.Direction.eDown)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eSE];
				
				blockUp = true;
				blockLeft = true;
				blockDown = false;
				blockRight = false;
			}

			if ((curDir == GameTile.Direction.eUp && nextDir == GameTile.Direction.eUp) ||
			    (curDir == GameTile.Direction.eDown && nextDir == GameTile.Direction.eDown) ||
			    (curDir == GameTile.Direction.eInvalid && nextDir == GameTile.Direction.eUp) ||
			    (curDir == GameTile.Direction.eInvalid && nextDir == GameTile.Direction.eDown) ||
			    (curDir == GameTile.Direction.eUp && nextDir == GameTile.Direction.eInvalid) ||
			    (curDir == GameTile.Direction.eDown && nextDir == GameTile.Direction.eInvalid)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eNS];
				
				blockRight = true;
				blockLeft = true;
				blockDown = false;
				blockUp = false;
			}

			// With exactly two steps, the second piece is forced straight along its own direction,
			// overriding any turn from fakeLastDir.
			if (i == 1 && pathDirections.Count == 2) {
				if (curDir == GameTile.Direction.eLeft || curDir == GameTile.Direction.eRight) {
					curPiece = roadTilePrefabs [(int)RoadTile.eEW];
					
					blockRight = false;
					blockLeft = false;
					blockDown = true;
					blockUp = true;
				}
				if (curDir == GameTile.Direction.eUp || curDir == GameTile.Direction.eDown) {
					curPiece = roadTilePrefabs [(int)RoadTile.eNS];
					
					blockUp = false;
					blockDown = false;
					blockLeft = true;
					blockRight = true;
				}
			}

			if (curPiece) {
				GameObject curRoadTile = null;
				if (motherBrainLevelSelect) {
					curRoadTile = motherBrainLevelSelect.previewObjectPoolManager.PoolGet(curPiece);
				} else {
					curRoadTile = (GameObject)Instantiate(curPiece);
				}
				roadTiles.Add(curRoadTile);

				if (gameManager) {
					curRoadTile.transform.parent = gameManager.theMap[_x,_y].transform;
					curRoadTile.transform.localPosition = Vector3.zero;
					// The small negative z offset from the cell origin separates the road from the
					// cell sprite in depth.
					curRoadTile.transform.Translate (0,0,-0.01f);

					GameTile gt = gameManager.theMap[_x,_y].GetComponent<GameTile>();
					gt.myRoadTile = curRoadTile;

					gt.blockUp = blockUp;
					gt.blockDown = blockDown;
					gt.blockLeft = blockLeft;
					gt.blockRight = blockRight;
				} else {
					// Preview cells are 0.125 units apart, and w and h shift the origin by half
					// the grid. Here w = 12 * 0.125 * -0.5 = -0.75 and h = -0.5, so cell (0,0)
					// sits at (-0.75, -0.5) and cell x = 11 at 0.625.
					int	nTilesX = 12;
					int	nTilesY = 8;
					float w = nTilesX * 0.125f * -0.5f;
					float h = nTilesY * 0.125f * -0.5f;

					curRoadTile.transform.parent = this.gameObject.transform;
					curRoadTile.transform.localPosition = new Vector3((_x * 0.125f) + w, (_y * 0.125f) + h, 0);
				}
			}
		}

		// These hold the cell of the last step, which is x and y themselves when the list is
		// empty.
		end_x = _x;
		end_y = _y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
