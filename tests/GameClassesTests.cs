/*
 * Plays Stage3Action through the scene player and then checks the game's objects directly. The
 * tests cover a taken item landing in a slot, a drop passing its four names to a registered
 * action, and the game-over panel waiting for its delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's own classes, as the stages use them.</summary>
public class GameClassesTests : SceneTest
{
	[Fact]
	public void ItemTakenLandsInASlotWithItsSpriteAndTagAndIsCounted()
	{
		Play("load Stage3Action; tap OnTapLocker 1; tap onTapClub; tap onTapItemGetOk");

		ItemManager items = Object.FindObjectOfType<ItemManager>();
		Assert.True(items.item1.activeSelf);
		Assert.Equal("item/club", items.item1.tag);
		Assert.Equal("itemClub", items.item1.GetComponent<Image>().sprite.name);
		// Play returns only the lines of the commands given in this call, so the single
		// getItemCount tap yields exactly its return line.
		Assert.Equal(new[] { "return 1" }, Play("tap Manager.getItemCount"));
	}

	[Fact]
	public void DropHandsTheFourNamesToTheStage()
	{
		Play("load Stage3Action; tap OnTapLocker 1; tap onTapClub; tap onTapItemGetOk");
		List<string> received = new List<string>();
		Object.FindObjectOfType<ActionManager>().AddAction((self, target, tag, targetTag) => received.AddRange(new[] { self, target, tag, targetTag }));

		Assert.Contains("show obj_boss_club", Play("drop item/club obj_boss"));
		// item1 is the slot holding the club, and obj_boss keeps "Untagged", the tag every
		// GameObject gets when it is built.
		Assert.Equal(new[] { "item1", "obj_boss", "item/club", "Untagged" }, received);
	}

	[Fact]
	public void GameOverShowsOnlyAfterItsDelay()
	{
		// 0.9 seconds in, the panel is still hidden; 0.2 more, 1.1 in all, shows it, so the delay
		// lies between those two times.
		Assert.DoesNotContain("show gameOverPanel", Play("load Stage3Action; tap OnTapBoss; wait 0.9"));
		Assert.Equal(new[] { "show gameOverPanel", "gameOverImage sprite GameOver/1" }, Play("wait 0.2"));
	}
}
