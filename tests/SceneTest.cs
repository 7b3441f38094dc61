using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with nothing earned or bought, and reads what is printed.
/// </summary>
public abstract class SceneTest {
	protected StringWriter console = new StringWriter();

	protected SceneTest () {
		Engine.Clear();
		GPaymentManager.isInited = false;
		Creeps1FileIO.AddToCookies(-Creeps1FileIO.GetGoldSparks());
		foreach (string sku in GPaymentManager.purchaseSKUNames) {
			PlayerPrefs.SetInt(sku, 0);
		}
		System.Console.SetOut(console);
	}
}
