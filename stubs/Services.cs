// Stand-ins for the outside services that the game talks to. None is rebuilt: analytics prints
// each hit, the store answers unpaid, the share dialog answers cancelled, and the popup plugin
// prints its popup as a line of output.
using System;
using UnityEngine;

/// <summary>Stand-in for the Google Analytics plugin: each hit is printed.</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("analytics: screen " + title);
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("analytics: event " + category + " / " + action + " / " + label + " / " + value);
	}
}

/// <summary>
/// Stand-in for the in-app store: a purchase is never paid, so it grants nothing. Only a test may
/// complete one, and then the listener gets PurchaseComplete.
/// </summary>
public class InAppStore : MonoBehaviour
{
	public GameObject listener;

	public void Buy()
	{
		Debug.Log("store: the purchase of 10 help credits was not paid");
	}

	public void CompletePurchase()
	{
		listener.SendMessage("PurchaseComplete");
	}
}

/// <summary>Stand-in for the social share dialog: it answers cancelled unless a test sets Succeeds.</summary>
public static class ShareService
{
	public static bool Succeeds;

	public static void Share(string text, Action<bool> answer)
	{
		Debug.Log("share: \"" + text + "\" " + (Succeeds ? "shared" : "cancelled"));
		answer(Succeeds);
	}
}

/// <summary>Stand-in for the popup plugin on the "ETC" object: Prompt prints its popup.</summary>
public class PopupPrompt : MonoBehaviour
{
	public void Prompt()
	{
		Debug.Log("popup: shown");
	}
}
