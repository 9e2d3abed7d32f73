/*
 * One link in a panel chain: next names the following panel, and activation toggles this
 * GameObject.
 */
using UnityEngine;

namespace ConvertUser {
	public class Panel : MonoBehaviour {

		public Panel next;

		public void Activate() {
			gameObject.SetActive (true);
		}

		public void Deactivate() {
			gameObject.SetActive (false);
		}
	}
}
