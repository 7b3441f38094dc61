// Stand-in for the rewarded-ad plugin: fetch(tag) remembers the tag, isAvailable(tag) answers
// whether it was fetched. No ad is loaded or shown.
using System;
using System.Collections.Generic;

public static class HZIncentivizedAd {
	static HashSet<string> fetched = new HashSet<string>();

	public static bool isAvailable (string tag) {
		return fetched.Contains(tag);
	}

	public static void fetch (string tag) {
		Console.WriteLine("HZIncentivizedAd: fetch " + tag);
		fetched.Add(tag);
	}

	public static void ForgetForTests () {
		fetched.Clear();
	}
}
