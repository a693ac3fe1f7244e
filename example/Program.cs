// The example host: on a phone the engine loads scene 0 and calls the scripts; here this program
// builds the scenes (Scenes.cs), loads scene 0 and runs frames until Application.Quit, or for
// the seconds given on its command line (5 by default).
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		float seconds = args.Length > 0 ? float.Parse (args[0], CultureInfo.InvariantCulture) : 5f;
		Scenes.Setup ();
		Application.LoadLevel (0);
		// The first frame loads the scene, the second starts its scripts.
		Host.Step (1f / 30f);
		Host.Step (1f / 30f);
		Debug.Log ("Main menu: " + MainMenuManager.instance.virusKillCounter.text);
		Host.Run (seconds);
		Debug.Log ("Host stopped after " + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + " s");
	}
}
