/*
 * Persistent singleton that shows a chain of Panels on a canvas. LogEvent counts events in
 * PlayerPrefs and shows the chain once a threshold is reached, recording that it was shown.
 * OnDoneClick follows each panel's next link and hides the canvas at the end. Start initializes
 * the Soomla store with StoreAssets.
 */
using UnityEngine;
using Soomla.Store;

namespace ConvertUser {
	public class Manager : MonoBehaviour {

		public Panel first;
		public GameObject canvas;
		public int showAfterNumEvents = 5;
		
		private Panel current;
		private bool showing = false;

		private static Manager _instance;

		public void Show() {
			if (current != null && current != first) {
				current.Deactivate ();
			}
			current = first;
			current.Activate ();
			canvas.SetActive (true);
			showing = true;
		}

		public void Hide() {
			canvas.SetActive (false);
			showing = false;
		}

		public void OnDoneClick() {
			current.Deactivate ();
			current = current.next;

			if (current != null) {
				current.Activate ();
			} else {
				Hide();
			}
		}

		public bool IsShowing() {
			return showing;
		}

		public void SetNumEvents(int numEvents) {
			PlayerPrefs.SetInt ("ConvertUserNumEvents", numEvents);

			int shown = PlayerPrefs.GetInt ("ConvertUserShown", 0);
			
			if (shown > 0) {
				return;
			}
			
			// Example: with showAfterNumEvents 5, the fifth LogEvent shows the panels. The stored
			// flag then stops later counts from showing them again.
			if (numEvents >= showAfterNumEvents) {
				shown = 1;
				PlayerPrefs.SetInt ("ConvertUserShown", shown);
				Show ();
			}
		}

		public void LogEvent() {
			int numEvents = PlayerPrefs.GetInt ("ConvertUserNumEvents", 0);
			numEvents += 1;

			SetNumEvents (numEvents);
		}

		public static Manager instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType<Manager>();
					DontDestroyOnLoad (_instance.gameObject);
				}
				
				return _instance;
			}
		}

		void Awake() {
			if (_instance == null) {
				_instance = this;
				DontDestroyOnLoad(this);
			} else {
				if(this != _instance) {
					Destroy (this.gameObject);
				}
			}
		}

		void Start () {
			SoomlaStore.Initialize(new StoreAssets());
		}

		void Update () {
			// Pressing c or touching with five or more fingers shows the panels, whatever the
			// count or flag.
			if (Input.GetKeyDown ("c") || Input.touchCount >= 5) {
				Show ();
			}
		}

	}
}
