/*
 * Builds a creep road from a spawn cell to a destination and sets up the game's pathing. Init
 * registers (x, y) as the spawn tile, then moves one cell per direction before placing each piece,
 * so the road starts one cell beyond the spawn. Each piece is chosen from the direction into the
 * cell and the next one, taken from the level select pool or instantiated. It is then either
 * attached to its GameManager map cell with block flags or laid out on a 12 by 8 preview grid. The
 * last cell gets dead-end blocking and, for horizontal ends, an end marker, and becomes the
 * destination before CalculatePathing runs. The end cell and final direction are returned through
 * the ref parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreepsPath : MonoBehaviour {
	public int x;
	public int y;

	public GameObject[] roadTilePrefabs;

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

	/// <summary>
	/// These are shared across instances and looked up only while null or destroyed.
	/// </summary>
	static GameManager gameManager;
	static MotherBrain_LevelSelect motherBrainLevelSelect;

	public void Init (ref int bedX, ref int bedY, ref GameTile.Direction lastDirection) {
		if (!gameManager) {
			GameObject gmObj = GameObject.Find ("GameManager");
			if (gmObj) {
				gameManager = gmObj.GetComponent<GameManager> ();
			}
		}

		if (gameManager) {
			// An empty path spawns facing eLeft, the same default used for lastDirection at the
			// end.
			gameManager.SetSpawnTile(x,y, pathDirections.Count > 0 ? pathDirections[0] : GameTile.Direction.eLeft);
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
		
		roadTiles = new List<GameObject> ();
		// Unlike CreepsOpenPath, every step moves first, including the first, so the spawn cell
		// itself gets no piece. For example, starting at (2, 3) with [eRight, eRight], pieces go
		// on (3, 3) and (4, 3).
		for (int i = 0; i < pathDirections.Count; ++i) {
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

			GameObject curPiece = null;
			GameTile.Direction curDir = pathDirections [i];
			GameTile.Direction nextDir = (i < pathDirections.Count - 1) ? pathDirections [i + 1] : GameTile.Direction.eInvalid;

			// eInvalid as the next direction marks the last step. A current eInvalid followed by
			// eUp or eDown matches no case, because the vertical rows below have no eInvalid-first
			// entries, so that cell gets no road.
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
			    (curDir == GameTile.Direction.eUp && nextDir == GameTile.Direction.eInvalid) ||
			    (curDir == GameTile.Direction.eDown && nextDir == GameTile.Direction.eInvalid)) {
				curPiece = roadTilePrefabs [(int)RoadTile.eNS];

				blockRight = true;
				blockLeft = true;
				blockDown = false;
				blockUp = false;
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
					curRoadTile.transform.Translate (0,0,-0.01f);

					GameTile gt = gameManager.theMap[_x,_y].GetComponent<GameTile>();
					gt.myRoadTile = curRoadTile;
				} else {
					int	nTilesX = 12;
					int	nTilesY = 8;
					float w = nTilesX * 0.125f * -0.5f;
					float h = nTilesY * 0.125f * -0.5f;
	
					curRoadTile.transform.parent = this.gameObject.transform;
					curRoadTile.transform.localPosition = new Vector3((_x * 0.125f) + w, (_y * 0.125f) + h, 0);
				}

				// On the last cell the piece's flags are replaced so that only the side the road
				// came in from stays open. For example, a final eRight leaves only blockLeft
				// false.
				if (i == pathDirections.Count - 1) {
					if (curDir == GameTile.Direction.eDown) {
						blockUp = false;
						blockDown = true;
						blockLeft = true;
						blockRight = true;
					}
					if (curDir == GameTile.Direction.eUp) {
						blockUp = true;
						blockDown = false;
						blockLeft = true;
						blockRight = true;
					}
					//RIGHT SIDE END TILE
					if (curDir == GameTile.Direction.eRight) {
						blockUp = true;
						blockDown = true;
						blockLeft = false;
						blockRight = true;
						
						if (gameManager) {
							// The end marker is always instantiated rather than pooled, and only
							// in game mode. It is shifted a quarter unit right of the cell origin.
							myEndTile = (GameObject)Instantiate (roadTilePrefabs [(int)RoadTile.eEnd]);
							myEndTile.transform.parent = gameManager.theMap [_x, _y].transform;
							myEndTile.transform.localPosition = Vector3.zero;
							myEndTile.transform.Translate (0.25f, 0, -0.01f);
						}
					}
					//LEFT SIDE END TILE
					if (curDir == GameTile.Direction.eLeft) {
						blockUp = true;
						blockDown = true;
						blockLeft = true;
						blockRight = false;

						if (gameManager) {
							myEndTile = (GameObject)Instantiate (roadTilePrefabs [(int)RoadTile.eEnd]);
							myEndTile.transform.parent = gameManager.theMap [_x, _y].transform;
							myEndTile.transform.localPosition = Vector3.zero;
							myEndTile.transform.Translate (-0.25f, 0, -0.01f);
							// The negative x scale mirrors the same end prefab so it faces left.
							myEndTile.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
						}
					}
				}

				// Flags are written after the end-cell override, so the last GameTile gets the
				// dead-end values.
				if (gameManager) {
					GameTile gt = gameManager.theMap[_x,_y].GetComponent<GameTile>();
					gt.blockUp = blockUp;
					gt.blockDown = blockDown;
					gt.blockLeft = blockLeft;
					gt.blockRight = blockRight;
				}
			}
		}

		// Pathing is recalculated only after the spawn, every cell's flags and the destination are
		// all set, and the destination takes the last step's direction.
		if (gameManager && pathDirections.Count > 0) {
			gameManager.SetDestTile(_x,_y, pathDirections[pathDirections.Count-1]);
			gameManager.CalculatePathing();
		}

		// These return the last cell, or x and y themselves for an empty list.
		bedX = _x;
		bedY = _y;
		lastDirection = pathDirections.Count > 0 ? pathDirections [pathDirections.Count - 1] : GameTile.Direction.eLeft;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
