using UnityEngine;

/// <summary>
/// The game's clock: the engine's frame time.
/// </summary>
public class Time2 {
	public static float deltaTime {
		get { return Time.deltaTime; }
	}
}
