// Boots the game through the start program and runs its commands; what the game printed is kept.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	public readonly StringWriter Out = new StringWriter();
	readonly Game game = new Game();

	public Play(string lang = "en_US.UTF-8") {
		// Set before the boot, which reads it to pick the language.
		Environment.SetEnvironmentVariable("LANG", lang);
		// Engine.Out and LANG are process-wide, which is why tests don't run in parallel.
		Engine.Out = Out;
		game.Boot();
	}

	// runs the commands and gives what they printed
	public string Run(params string[] commands) {
		// Only what these commands print is returned.
		int from = Out.GetStringBuilder().Length;
		foreach(string c in commands) game.Run(c);
		return Out.ToString().Substring(from);
	}

	public static T Get<T>(string name) { return Game.Find(name).GetComponent<T>(); }
}
