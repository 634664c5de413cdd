/*
 * Plays whole inputs through the scene player. One test plays the example file for stage 3 to its
 * clear and checks the order of its main events and the saved clear flag. The other checks that a
 * bad tap or drop prints one line and that play goes on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenePlayerTests : SceneTest
{
	[Fact]
	public void ExampleInputPlaysStage3ToItsClear()
	{
		string[] lines = Play(File.ReadAllText(Path.Combine(Root(), "example", "stage3.txt"))).ToArray();

		string[] story = { "sound s_locker", "show obj_club", "sound s_get", "show itemPop", "itemPopImage sprite Item/m14_club_pop",
			"show obj_boss_club", "hide obj_boss", "show obj_boss_play", "sound s_door_open", "show clearPanel", "clearImage sprite ClearScene/1" };
		// Keeping only story lines and dropping repeats compares the order in which each event
		// first appears.
		Assert.Equal(story, lines.Where(story.Contains).Distinct());
		Assert.Equal(1, PlayerPrefs.GetInt("CLEARED_SCENE_3"));
	}

	[Fact]
	public void UnknownTapAndItemNotHeldSayOneLineEachAndPlayGoesOn()
	{
		Play("load Stage3Action");
		Assert.Equal(new[] { "no method OnTapNothing with 0 arguments on Stage3Action" }, Play("tap OnTapNothing"));
		Assert.Equal(new[] { "no slot holds item/club" }, Play("drop item/club obj_boss"));
		Assert.Contains("show obj_boss2", Play("tap OnTapBoss"));
	}

	static string Root()
	{
		string dir = Directory.GetCurrentDirectory();
		// Walks up from the current folder until a folder holding README.md, where the example
		// folder lies.
		while (!File.Exists(Path.Combine(dir, "README.md")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}
}
