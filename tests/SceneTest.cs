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
	readonly string lang = Environment.GetEnvironmentVariable("LANG");
	protected readonly ScenePlayer player = new ScenePlayer();

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		Engine.Reset();
	}

	/// <summary>Starts the engine afresh on a machine of that language (LANG).</summary>
	protected static void UseLanguage(string language)
	{
		Environment.SetEnvironmentVariable("LANG", language);
		Engine.Reset();
	}

	/// <summary>Plays the commands, one a line or separated by ';', and returns every line they printed.</summary>
	protected List<string> Play(string commands)
	{
		return commands.Split('\n', ';').SelectMany(player.Run).ToList();
	}

	/// <summary>The stage's clear picture is shown once, the stage is saved as cleared, and nothing failed.</summary>
	protected static void AssertCleared(List<string> lines, int stage, int clear)
	{
		Assert.DoesNotContain(lines, line => line.StartsWith("error"));
		Assert.Equal(new[] { "clearImage sprite ClearScene/" + clear }, lines.Where(line => line.StartsWith("clearImage")));
		Assert.DoesNotContain(lines, line => line.StartsWith("gameOverImage"));
		Assert.Equal(1, PlayerPrefs.GetInt(Const.CLEARED_SCENE_ + stage));
	}

	/// <summary>Game over picture number is shown, the stage is not cleared, and nothing failed.</summary>
	protected static void AssertGameOver(List<string> lines, int number)
	{
		Assert.DoesNotContain(lines, line => line.StartsWith("error"));
		Assert.Equal(new[] { "gameOverImage sprite GameOver/" + number }, lines.Where(line => line.StartsWith("gameOverImage")));
		Assert.DoesNotContain("show clearPanel", lines);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("LANG", lang);
		Environment.SetEnvironmentVariable("RESOURCES_PATH", null);
		Screen.SetResolution(1080, 1920, true);
		Engine.Reset();
		if (Directory.Exists(data))
		{
			Directory.Delete(data, true);
		}
	}
}
