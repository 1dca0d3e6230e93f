// Stand-in for the Google Analytics plug-in, not the real thing: the client builds an event hit's
// fields and Send writes them to the log instead of posting them to the service.
using UnityEngine;

public enum GoogleAnalyticsHitType { EVENT }

public class GoogleAnalytics {
	public static readonly GoogleAnalytics Client = new ();

	string hit;

	public void CreateHit (GoogleAnalyticsHitType type) { hit = "t=" + type.ToString ().ToLowerInvariant (); }
	public void SetEventCategory (string category) { hit += "&ec=" + Uri.EscapeDataString (category); }
	public void SetEventAction (string action) { hit += "&ea=" + Uri.EscapeDataString (action); }
	public void Send () { Debug.Log ("analytics: " + hit); }
}
