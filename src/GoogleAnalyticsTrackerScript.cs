/*
 * Exposes the scene's GoogleAnalyticsV3 component through a static accessor. The instance is
 * assigned in Start, so reads made before then dereference null.
 */
using UnityEngine;

public class GoogleAnalyticsTrackerScript : MonoBehaviour 
{
	public GoogleAnalyticsV3 googleAnalytics;

	private static GoogleAnalyticsTrackerScript instance = null;
	public static GoogleAnalyticsTrackerScript Instance {
		get {
			return instance; }}

	public static GoogleAnalyticsV3 GoogleAnalytics{
		get{
			return instance.googleAnalytics; }}

	// Use this for initialization
	void Start () {
		instance = this;
	}
}
