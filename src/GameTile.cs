using UnityEngine;

/// <summary>
/// One cell of the game map. Creeps step between two cells only where the facing sides of both are
/// open.
/// </summary>
public class GameTile : MonoBehaviour {
	// eInvalid comes first, so an unset direction means none.
	public enum Direction {
		eInvalid = 0,
		eUp,
		eDown,
		eLeft,
		eRight,
	};

	public GameObject myRoadTile;
	public bool blockUp;
	public bool blockDown;
	public bool blockLeft;
	public bool blockRight;
}
