using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, with its saves in a folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS_DIR", prefsDir);
		Host.Reset();
		Scenes.Install();
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(prefsDir)) Directory.Delete(prefsDir, true);
	}
}
