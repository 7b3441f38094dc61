using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a level: builds the map, lays the roads, puts the bed at the road's end, finds the route
/// the creeps walk and pays out rewards.
/// </summary>
public class GameManager : MonoBehaviour {
	public Difficulty currentGameDifficulty;
	public LevelDef def;
	public GameObject tilePrefab;
	public GameObject noSmokingPrefab;
	public CreepsPath creepsPath;
	public List<CreepsOpenPath> creepsOpenPaths;
	public FancyBed fancyBed;

	public GameObject[,] theMap;
	public List<GameObject> creepsRoute;

	public int spawnX;
	public int spawnY;
	public GameTile.Direction spawnDirection;
	public int destX;
	public int destY;
	public GameTile.Direction destDirection;

	// Runs in Awake, so the bed stands on its cell before FancyBed.Start reads its height.
	void Awake () {
		theMap = new GameObject[12, 8];
		for (int i = 0; i < 12; ++i) {
			for (int j = 0; j < 8; ++j) {
				GameObject cell = (GameObject)Instantiate(tilePrefab);
				cell.transform.parent = transform;
				cell.transform.localPosition = new Vector3(i * 0.5f, j * 0.5f, 0);
				theMap[i, j] = cell;
			}
		}

		foreach (CreepsOpenPath openPath in creepsOpenPaths) {
			openPath.Init();
		}

		int bedX = 0;
		int bedY = 0;
		GameTile.Direction lastDirection = GameTile.Direction.eInvalid;
		creepsPath.Init(ref bedX, ref bedY, ref lastDirection);
		fancyBed.transform.position = theMap[bedX, bedY].transform.position;
	}

	public void SetSpawnTile (int x, int y, GameTile.Direction direction) {
		spawnX = x;
		spawnY = y;
		spawnDirection = direction;
	}

	public void SetDestTile (int x, int y, GameTile.Direction direction) {
		destX = x;
		destY = y;
		destDirection = direction;
	}

	/// <summary>
	/// Breadth-first search from the spawn cell to the dest cell. The route is empty when there is
	/// none.
	/// </summary>
	public void CalculatePathing () {
		int w = theMap.GetLength(0);
		int h = theMap.GetLength(1);
		int[] cameFrom = new int[w * h];
		for (int i = 0; i < cameFrom.Length; ++i) {
			cameFrom[i] = -1;
		}

		int start = spawnX + spawnY * w;
		cameFrom[start] = start;
		Queue<int> open = new Queue<int>();
		open.Enqueue(start);
		while (open.Count > 0) {
			int cur = open.Dequeue();
			int cx = cur % w;
			int cy = cur / w;
			GameTile here = theMap[cx, cy].GetComponent<GameTile>();
			// Right, left, up, down.
			for (int d = 0; d < 4; ++d) {
				int nx = cx + (d == 0 ? 1 : d == 1 ? -1 : 0);
				int ny = cy + (d == 2 ? 1 : d == 3 ? -1 : 0);
				if (nx < 0 || ny < 0 || nx >= w || ny >= h || cameFrom[nx + ny * w] >= 0) {
					continue;
				}

				GameTile there = theMap[nx, ny].GetComponent<GameTile>();
				bool blocked = d == 0 ? here.blockRight || there.blockLeft
					: d == 1 ? here.blockLeft || there.blockRight
					: d == 2 ? here.blockUp || there.blockDown
					: here.blockDown || there.blockUp;
				if (!blocked) {
					cameFrom[nx + ny * w] = cur;
					open.Enqueue(nx + ny * w);
				}
			}
		}

		creepsRoute = new List<GameObject>();
		int dest = destX + destY * w;
		if (cameFrom[dest] < 0) {
			return;
		}
		for (int cell = dest; cell != start; cell = cameFrom[cell]) {
			creepsRoute.Insert(0, theMap[cell % w, cell / w]);
		}
		creepsRoute.Insert(0, theMap[spawnX, spawnY]);
	}

	public void AddToCookies (int amount) {
		Creeps1FileIO.AddToCookies(amount);
	}

	public void AddToCookiesCollected (int amount) {
		Creeps1FileIO.AddToCookiesCollected(amount);
	}
}
