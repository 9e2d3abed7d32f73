// A plain stand-in for the Google Analytics plug-in, an analytics service that can't be had here:
// each hit is written to the console as one line with all its values.
using System;

public class GoogleAnalyticsV3 {
	public static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3 ();

	public void LogScreen (string title) {
		Console.WriteLine ("Screen " + title);
	}

	public void LogEvent (string category, string action, string label, long value) {
		Console.WriteLine ("Event " + category + " " + action + " " + label + " " + value);
	}
}
