/*
 * Sets the review prompt's texts on start. A click logs the action and opens the Play Store page
 * for androidID.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ConvertUser {
	public class Rate : MonoBehaviour {

		public Text subtitleText;
		public Text buttonText;

		public string androidID = string.Empty;
		public string iPhoneID = string.Empty;

		// Use this for initialization
		void Start () {
			subtitleText.text = "Please leave a review on the Play Store. It would make a huge difference!";
			buttonText.text = "Open Play Store »";
		}

		public void OnAppStoreClick() {
			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "OpenAppStore", string.Empty, 1);

			// androidID defaults to empty and must be filled in for a real listing.
			Application.OpenURL ("market://details?id=" + androidID);
		}

	}
}
