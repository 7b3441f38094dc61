using UnityEngine;

/// <summary>
/// The save. Gold sparks and cookies are one balance; the collected total is kept beside it.
/// </summary>
public class Creeps1FileIO {
	public static int GetGoldSparks () {
		return PlayerPrefs.GetInt("GoldSparks");
	}

	public static void AddToCookies (int amount) {
		PlayerPrefs.SetInt("GoldSparks", GetGoldSparks() + amount);
	}

	public static void AddToCookiesCollected (int amount) {
		PlayerPrefs.SetInt("CookiesCollected", PlayerPrefs.GetInt("CookiesCollected") + amount);
	}
}
