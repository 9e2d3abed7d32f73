/*
 * Logs a Google Analytics screen named "ConvertUser." plus screenName each time the object is
 * enabled.
 */
using UnityEngine;

namespace ConvertUser {
	public class LogAnalytics : MonoBehaviour {

		public string screenName = "UNDEFINED";
		
		private void OnEnable() {
			GoogleAnalyticsV3.instance.LogScreen ("ConvertUser." + screenName);
		}
	}
}
