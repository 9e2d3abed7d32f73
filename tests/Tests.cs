using System;
using System.IO;
using Soomla.Store;
using ConvertUser;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, each on a fresh scene of the example over a fresh PlayerPrefs file, reading the
/// screen and what the stand-ins wrote to the console.
/// </summary>
public class Tests {
	/// <summary>
	/// Static, so it survives into the next test instance. Destroying its root makes those
	/// components inactive, which stops their Update and coroutines.
	/// </summary>
	static Scene last;
	Scene scene;
	StringWriter console = new StringWriter ();

	public Tests () {
		Console.SetOut (console);
		// PlayerPrefs persists in a file, so without this delete, a flag such as ConvertUserShown
		// would leak between tests.
		File.Delete (PlayerPrefs.path);
		// These delegates are static, so handlers set during earlier tests would otherwise still
		// fire.
		StoreEvents.OnMarketPurchase = null;
		StoreEvents.OnMarketPurchaseCancelled = null;
		StoreEvents.OnUnexpectedStoreError = null;
		Restart ();
	}

	void Restart () {
		if (last != null) {
			UnityEngine.Object.Destroy (last.root);
		}
		scene = last = new Scene ();
	}

	/// <summary>
	/// Returns only the last line's screen, or null when no line is given.
	/// </summary>
	string Type (params string[] lines) {
		string screen = null;
		foreach (string line in lines) {
			screen = scene.Type (line);
		}
		return screen;
	}

	/// <summary>
	/// Splitting on the hit gives one piece more than its occurrences. For example, "x Screen y
	/// Screen" splits into 3 pieces, so the count is 2.
	/// </summary>
	int Count (string hit) {
		return console.ToString ().Split (hit).Length - 1;
	}

	/// <summary>
	/// The expected tail while the donate form shows only the dropdown and the donate button.
	/// </summary>
	static string Form (string amount) {
		return "DonatePanel\n    Amount " + amount + "\n    DonateButton\nshowing: True\n";
	}

	void Events (int count, bool showing) {
		for (int i = 0; i < count; i++) {
			Assert.EndsWith ("showing: " + showing + "\n", scene.Type ("event"));
		}
	}

	[Fact]
	public void FifthEventShowsThePromptOnce () {
		// Four events leave the prompt hidden and the fifth shows it. Once it is closed, later
		// events and a fresh scene over the same file don't show it again.
		Events (4, false);
		Events (1, true);
		scene.Type ("donate");
		scene.Type ("done");
		scene.Type ("done");
		Events (3, false);
		Restart ();
		Events (5, false);
	}

	[Fact]
	public void KeyCOrFiveTouchesShowThePromptWhateverTheFlag () {
		// Sets the flag first, to check that four touches aren't enough while five or key c show
		// the prompt anyway.
		PlayerPrefs.SetInt ("ConvertUserShown", 1);
		Assert.EndsWith ("showing: False\n", Type ("touch 4"));
		Assert.EndsWith ("showing: True\n", Type ("touch 5"));
		scene.manager.Hide ();
		Assert.EndsWith ("showing: True\n", Type ("key c"));
	}

	[Fact]
	public void DoneMovesToTheNextPanelThenHides () {
		Manager manager = scene.manager;
		manager.Show ();
		Assert.True (manager.first.gameObject.activeInHierarchy && manager.IsShowing ());
		manager.OnDoneClick ();
		Assert.False (manager.first.gameObject.activeInHierarchy);
		Assert.True (manager.first.next.gameObject.activeInHierarchy && manager.IsShowing ());
		manager.OnDoneClick ();
		Assert.False (manager.canvas.activeSelf || manager.IsShowing ());
	}

	[Fact]
	public void DonationBuysTheChosenGoodAndShowsTheAnswer () {
		// A $0 donation prints the zero-donation text at alpha 0.00 and logs PurchaseZero once.
		Assert.Contains ("\"" + scene.donate.zeroDonationText + "\" alpha 0.00\nshowing: True", Type ("key c", "donate"));
		Assert.Equal (1, Count ("PurchaseZero"));
		// Invokes the handler directly. "wait 0" then prints without running a frame, and the form
		// is back.
		StoreEvents.OnUnexpectedStoreError (7);
		Assert.EndsWith (Form ("$0"), Type ("wait 0"));
		Assert.Equal (1, Count ("PurchaseError 7"));
		Assert.EndsWith (Form ("$3"), Type ("amount 3", "donate"));
		Assert.Equal (1, Count ("PurchaseStart contribution_3"));
		Assert.Equal (1, Count ("PurchaseCancelled contribution_3"));
		StoreInventory.marketPays = true;
		try {
			Assert.Contains ("DoneButton\n    Acknowledgment \"" + scene.donate.positiveDonationText, Type ("donate"));
			Assert.Equal (1, Count ("PurchaseSucessful contribution_3"));
			Assert.EndsWith (Form ("$3"), Type ("done", "done", "key c"));
			// A good already bought gives the already-donated text, and the PurchaseStart count
			// stays at 2.
			Assert.Contains (scene.donate.alreadyDonatedText, Type ("donate"));
			Assert.Equal (2, Count ("PurchaseStart"));
		} finally {
			StoreInventory.marketPays = false;
		}
	}

	[Fact]
	public void RatePanelSetsItsTextsAndOpensThePlayStore () {
		string screen = Type ("key c", "donate", "done", "rate");
		Assert.Contains ("Subtitle \"Please leave a review on the Play Store. It would make a huge difference!\"", screen);
		Assert.Contains ("RateButton \"Open Play Store »\"", screen);
		Assert.Equal (1, Count ("OpenAppStore"));
		Assert.Equal (1, Count ("OpenURL market://details?id=com.example.game\n"));
	}

	[Fact]
	public void EachPanelLogsItsScreenEachTimeItShows () {
		Type ("key c", "donate", "done", "done", "key c");
		Assert.Equal (2, Count ("Screen ConvertUser.Donate\n"));
		Assert.Equal (1, Count ("Screen ConvertUser.Rate\n"));
	}

	[Fact]
	public void FadeRisesFromStartAlphaAfterTheDelay () {
		Text text = scene.donate.acknowledgmentText;
		Type ("key c", "donate");
		Assert.Equal (0f, text.color.a);
		Type ("wait 1");
		Assert.InRange (text.color.a, 0.1f, 0.9f);
		Type ("wait 1");
		Assert.Equal (1f, text.color.a);

		AnimateFade fade = new GameObject ("Fade", scene.root).AddComponent<AnimateFade> ();
		fade.image = fade.gameObject.AddComponent<Image> ();
		fade.startAlpha = 0.25f;
		// A zero-second frame wakes the new component without advancing time, so the alpha holds
		// at the start value.
		Engine.Frame (0f);
		Assert.Equal (0.25f, fade.image.color.a);
		Engine.Frame (1f);
		Assert.Equal (1f, fade.image.color.a);

		fade.startAlpha = 1f;
		fade.endAlpha = 0f;
		// Restarts the fade with the alphas reversed, so it falls from 1 to 0.
		fade.Animate ();
		Engine.Frame (0f);
		Assert.Equal (1f, fade.image.color.a);
		Engine.Frame (1f);
		Assert.Equal (0f, fade.image.color.a);
	}

	[Fact]
	public void ACopyOfThePromptDestroysItself () {
		Manager first = scene.manager;
		Scene copy = new Scene ();
		// The copy's Manager has been destroyed, so it equals null through the overloaded
		// operator, and the instance stays the first.
		Assert.True (copy.manager == null);
		Assert.Same (first, Manager.instance);
	}
}
