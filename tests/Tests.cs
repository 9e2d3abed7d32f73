using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each on a fresh scene of the example over a fresh PlayerPrefs file, reading the
/// screen and what the stand-ins wrote to the console.
/// </summary>
public class Tests {
	static Scene last;
	Scene scene;
	StringWriter console = new StringWriter ();

	public Tests () {
		Console.SetOut (console);
		File.Delete (PlayerPrefs.path);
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

	void Events (int count, bool showing) {
		for (int i = 0; i < count; i++) {
			Assert.EndsWith ("showing: " + showing + "\n", scene.Type ("event"));
		}
	}

	[Fact]
	public void J1_FifthEventShowsThePromptOnce () {
		Events (4, false);
		Events (1, true);
		scene.Type ("donate");
		scene.Type ("done");
		scene.Type ("done");
		Events (3, false);
		Restart ();
		Events (5, false);
	}
}
