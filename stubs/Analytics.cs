// Stand-in for the analytics plugin: hits are kept in memory and logged; nothing is sent anywhere.
using UnityEngine;
using System.Collections.Generic;

public static class GoogleAnalytics {
	// Host and tests only: whether tracking has started.
	public static bool IsTracking;
	private static GoogleAnalyticsClient _client;

	public static void StartTracking() {
		IsTracking = true;
		Debug.Log("GoogleAnalytics: tracking started");
	}

	public static GoogleAnalyticsClient Client {
		get {
			if (_client == null) _client = new GoogleAnalyticsClient();
			return _client;
		}
	}
}

public class GoogleAnalyticsClient {
	// Host and tests only: the hits sent.
	public List<string> Hits = new List<string>();

	public void SendEventHit(string category, string action, string label, int value) {
		string hit = category + "|" + action + "|" + label + "|" + value;
		Hits.Add(hit);
		Debug.Log("GoogleAnalytics: event hit " + hit);
	}
}
