using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, saved data in a folder of its own, and a scene player to play commands on.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly ScenePlayer player = new ScenePlayer();

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		Engine.Reset();
	}

	/// <summary>Plays the commands, one a line, and returns every line they printed.</summary>
	protected List<string> Play(string commands)
	{
		return commands.Split('\n').SelectMany(player.Run).ToList();
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(data))
		{
			Directory.Delete(data, true);
		}
	}
}
