/*
 * Fades a Text and/or Image from startAlpha to endAlpha each time the object is enabled. A
 * coroutine waits delay seconds and records a start time, and Update then lerps alpha over
 * duration seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimateFade : MonoBehaviour {

	public Text text;
	public Image image;

	public float delay;
	public float duration = 1f;
	public float startAlpha;
	public float endAlpha = 1f;

	private bool animating = false;
	private float startTime;

	public void Animate() {
		// The argument is a lerp position, not an alpha, so startAlpha shows during the delay.
		SetAlpha (0f);
		StartCoroutine (Begin ());
	}

	private void SetAlpha(float pos) {
		// Mathf.Lerp clamps pos to 0..1, so overshoot holds endAlpha: with duration 1 and 1.2s
		// elapsed, alpha is endAlpha.
		float a = Mathf.Lerp (startAlpha, endAlpha, pos);

		if (text != null) {
			Color textColor = text.color;
			textColor.a = a;
			text.color = textColor;
		}

		if (image != null) {
			Color imageColor = image.color;
			imageColor.a = a;
			image.color = imageColor;
		}
	}

	private IEnumerator Begin() {
		yield return new WaitForSeconds (delay);
		animating = true;
		startTime = Time.time;
	}

	void OnEnable() {
		Animate ();
	}

	void Update() {
		if (animating) {
			// Example: with duration 2 and 1s elapsed, pos is 0.5 and alpha is halfway; once pos
			// reaches 1, animating is cleared.
			float pos = (Time.time - startTime) / duration;
			SetAlpha(pos);

			if(pos >= 1f) {
				animating = false;
			}
		}
	}

}
