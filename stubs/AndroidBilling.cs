// Stand-in for the app-store billing plugin. It is connected once asked to connect, knows the
// products and prices it is given, and answers every purchase unpaid: only a test's own call to
// AnswerPaidForTests makes it answer paid. Messages are written to the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
	static T created;

	public static T instance {
		get {
			if (!created) created = new GameObject(typeof(T).Name).AddComponent<T>();
			return created;
		}
	}
}

public class GoogleProductTemplate {
	public string SKU;
	public string price;
}

public class AndroidInventory {
	List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	public void AddProduct (string SKU, string price) {
		products.Add(new GoogleProductTemplate { SKU = SKU, price = price });
	}

	public GoogleProductTemplate GetProductDetails (string SKU) {
		return products.Find(p => p.SKU == SKU);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public AndroidInventory inventory = new AndroidInventory();
	public event Action ActionBillingConnected;
	public event Action<string, bool> ActionProductPurchased;
	bool answersPaid;

	public void connect () {
		Console.WriteLine("Store: connected");
		if (ActionBillingConnected != null) ActionBillingConnected();
	}

	// Answers with the SKU and whether it was paid.
	public void purchase (string SKU) {
		Console.WriteLine("Store: purchase " + SKU + (answersPaid ? ", paid" : ", unpaid"));
		if (ActionProductPurchased != null) ActionProductPurchased(SKU, answersPaid);
	}

	public void AnswerPaidForTests () {
		answersPaid = true;
	}
}

public static class AndroidMessage {
	public static void Create (string title, string message) {
		Console.WriteLine("AndroidMessage: " + title + ": " + message);
	}
}
