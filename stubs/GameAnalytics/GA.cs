// Stand-in for the GameAnalytics SDK (not its code): each event is written to the log as one line;
// nothing is sent anywhere.
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
	public readonly GA_Business Business = new GA_Business();
}

public class GA_Design
{
	public void NewEvent(string eventName) { Debug.Log("GA design event: " + eventName); }

	public void NewEvent(string eventName, float eventValue) { Debug.Log("GA design event: " + eventName + " = " + eventValue); }
}

public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount) { Debug.Log("GA business event: " + eventName + " " + amount + " " + currency); }
}
