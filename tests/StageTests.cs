/*
 * Runs each stage scene from a stage select and plays a scripted path of taps, drops, waits and
 * page changes. The collected lines then go to AssertCleared or AssertGameOver with the expected
 * clear or game-over number. In every path, select sets the stage, load starts Stage{n}Action, and
 * the commands follow in the order the puzzle needs. Each drop of an item comes after the tap and
 * onTapItemGetOk that collect it. Where a stage needs more than one step per call, as for stages
 * 13 and 20, the lines of later calls are appended before the check.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Each stage from the stage-select screen to its clear (Stage 3's is the example input, in
/// ScenePlayerTests), and to a game over.
/// </summary>
public class StageTests : SceneTest
{
	/// <summary>
	/// The second argument is the expected clear number. Stage 5 has two rows: the second turns
	/// set_enabled off and on before the drop, and the path must still clear. Stage 29 has two
	/// rows, a full puzzle ending at clear 1 and a direct key path ending at clear 13. Stages 14,
	/// 15, 24, 26 and 30 end on a wait rather than a door tap, so their clear comes from the events
	/// that the wait lets finish.
	/// </summary>
	[Theory]
	[InlineData(4, 2, "tap OnTapHera; tap onTapItemGetOk; tap OnTapRemoCon; tap onTapItemGetOk; drop item/hera obj_tennin; drop item/remocon obj_fan; wait 4; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(5, 1, "tap OnTapRemoCon; tap onTapItemGetOk; drop item/remocon obj_fan; tap onTapDoor; tap onTapDoor")]
	[InlineData(5, 1, "tap OnTapRemoCon; tap onTapItemGetOk; tap set_enabled false; tap set_enabled true; drop item/remocon obj_fan; tap onTapDoor; tap onTapDoor")]
	[InlineData(6, 3, "tap OnTapPaper2; tap onTapItemGetOk; tap OnTapPaper3; tap onTapItemGetOk; drop item/paper1 obj_yagi; wait 3; drop item/paper2 obj_yagi; wait 3; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(7, 1, "tap OnTapLocker; tap OnTapCoin; tap onTapItemGetOk; drop item/coin obj_box; tap OnTapHira; wait 2; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(8, 1, "tap OnTapSink; tap OnTapNekocan; tap onTapItemGetOk; tap OnTapNekojarasi; tap onTapItemGetOk; drop item/nekojarasi obj_boss; drop item/nekocan obj_bowl; page 0; page 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(9, 1, "tap OnTapFrzUp; tap OnTapZura; tap onTapItemGetOk; drop item/zura obj_doll; wait 8; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(10, 4, "tap OnTapLocker; tap OnTapNata; tap onTapItemGetOk; drop item/nata obj_bamboo1; tap OnTapKaguya; tap onTapItemGetOk; tap OnTapWindow; drop item/kaguya obj_window; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(11, 1, "tap OnTapTea; tap onTapItemGetOk; drop item/tea obj_granma; wait 2; drop item/tea obj_granma; wait 2; tap onTapItemGetOk; drop item/dango obj_chabu; page 0; page 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(12, 5, "tap OnTapFrzDown; tap OnTapBier; tap onTapItemGetOk; drop item/bier obj_boss; wait 2; tap OnTapWater; tap onTapItemGetOk; drop item/water obj_flower; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(14, 7, "tap OnTapLocker; tap OnTapCloth; tap onTapItemGetOk; drop item/cloth obj_lamp2; wait 3; tap OnTapDevil; tap onTapItemGetOk; drop item/devil obj_carpet; wait 5")]
	[InlineData(15, 18, "tap OnTapLocker 0; tap OnTapNet; tap onTapItemGetOk; drop item/net obj_spider; tap onTapItemGetOk; drop item/spider obj_web; wait 3; tap OnTapThread; wait 4")]
	[InlineData(16, 1, "tap OnTapOrange; tap onTapItemGetOk; tap OnTapRemoCon; tap onTapItemGetOk; drop item/orange obj_kotatu; drop item/remocon2 obj_tv; page 0; page 2; tap onTapDoor; tap onTapDoor")]
	[InlineData(17, 8, "tap OnTapLocker 1; tap OnTapHeroglass; tap onTapItemGetOk; drop item/heroglass obj_saenaiman; wait 4; tap OnTapHero; tap onTapItemGetOk; drop item/hero obj_kaiju; wait 5; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(18, 1, "tap OnTapLocker; tap OnTapBlueLens; tap onTapItemGetOk; tap OnTapRedLens; tap onTapItemGetOk; tap OnTapFrame; tap onTapItemGetOk; tap onTapItemGetOk; tap OnTapBoss; tap onTapItemGetOk; drop item/boss18 obj_chair; drop item/3dglass obj_boss_sit; wait 4; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(19, 9, "tap OnTapLocker 1; tap OnTapPump; tap onTapItemGetOk; drop item/pump obj_pond; wait 2; tap OnTapLocker 0; tap OnTapNet; tap onTapItemGetOk; drop item/fishingnet obj_kame; tap onTapItemGetOk; drop item/kame obj_suisou; wait 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(21, 11, "tap OnTapLocker 1; tap OnTapRecord 2; tap onTapItemGetOk; tap OnTapClock 1; tap OnTapClock 2; tap OnTapClock 3; tap onTapItemGetOk; drop item/record2 obj_tableL; drop item/record4 obj_tableR; wait 14; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(22, 12, "tap OnTapLocker 1; tap onTapRod; tap onTapItemGetOk; drop item/rod obj_yanky1; wait 11; tap onTapDoor; tap onTapDoor")]
	[InlineData(23, 13, "tap OnTapLocker; tap OnTap50Yen; tap onTapItemGetOk; tap OnTapShelfs 1; tap OnTap10Yen 0; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTapShelfs 2; tap OnTap10Yen 1; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTap10Yen 2; tap onTapItemGetOk; drop item/coin50 obj_jihan; drop item/coin10_1 obj_jihan; drop item/coin10_2 obj_jihan; drop item/coin10_3 obj_jihan; tap onTapItemGetOk; drop item/juice1 obj_otu; wait 2; tap OnTap100Yen; tap onTapItemGetOk; drop item/coin obj_jihan; tap onTapItemGetOk; drop item/juice2 obj_hugou; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(24, 14, "tap OnTapBell; wait 4; tap OnTapShelfs 2; tap OnTapScissor; tap onTapItemGetOk; drop item/scissor obj_rope; tap OnTapRope; tap onTapItemGetOk; tap OnTapWindow; drop item/rope obj_window; wait 4")]
	[InlineData(25, 15, "tap OnTapSnowMan; tap onTapItemGetOk; drop item/snowman obj_fire; wait 2; tap OnTapBucket; tap onTapItemGetOk; drop item/bucket1 obj_watersupply; wait 1; tap onTapItemGetOk; drop item/bucket2 obj_fire; wait 4; page 0; page 2; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(26, 16, "tap OnTapTobacco; tap onTapItemGetOk; drop item/tobacco obj_boss; wait 2; tap OnTapBox; wait 4; tap OnTapHole; wait 2")]
	[InlineData(27, 1, "tap OnTapShelfs 2; tap OnTapBook; tap onTapItemGetOk; tap OnTapOpenedShelf; drop item/book obj_yanky; tap OnTapZabuA 0; tap onTapItemGetOk; tap OnTapZabuA 1; tap onTapItemGetOk; tap OnTapBanana; tap onTapItemGetOk; drop item/banana obj_hira; wait 1; tap OnTapZabuB; tap onTapItemGetOk; drop item/zabuton1 obj_boss; drop item/zabuton2 obj_boss; drop item/zabuton3 obj_boss; wait 4; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor; tap onTapLockedDoor")]
	[InlineData(28, 1, "tap OnTapLamp 1; tap OnTapLamp 2; tap OnTapLamp 2; tap OnTapButton; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(29, 1, "tap OnTapLocker; tap OnTapNet; tap onTapItemGetOk; tap OnTapShelfs 2; tap OnTapFlowerVase; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTapShelfs 1; tap OnTapFlower; tap onTapItemGetOk; tap OnTapOpenedShelf; drop item/vase obj_stand; drop item/flower obj_stand_vase; wait 5; drop item/fishingnet obj_stand_bee; tap onTapDoor; tap onTapDoor")]
	[InlineData(29, 13, "tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(30, 17, "tap OnTapSpaceSuit; tap onTapItemGetOk; tap OnTapRocket2; tap onTapItemGetOk; tap OnTapLocker; tap OnTapRocket3; tap onTapItemGetOk; tap OnTapBox1; tap OnTapRocket4; tap onTapItemGetOk; tap OnTapBox3; tap OnTapRocket5; tap onTapItemGetOk; tap onTapItemGetOk; drop item/rocket1 obj_stage; drop item/spacesuit obj_rocket1; wait 12")]
	public void ClearPathReachesTheStagesClear(int stage, int clear, string path)
	{
		// All commands join into one Play call, so the returned lines cover the whole run. For
		// example, the row (5, 1, ...) plays "select 5; load Stage5Action; tap OnTapRemoCon; ..."
		// and expects clear 1.
		AssertCleared(Play("select " + stage + "; load Stage" + stage + "Action; " + path), stage, clear);
	}

	/// <summary>The bike scene stops every coroutine from inside one, and must still open the door.</summary>
	[Fact]
	public void Stage13ClearsAfterTheBikeBreaksTheDoor()
	{
		// After the mohikan drop and one second, turning to page 0 and back to page 1 and waiting
		// two seconds runs the bike scene.
		List<string> lines = Play("select 13; load Stage13Action; tap OnTapMohikan; tap onTapItemGetOk; drop item/mohikan obj_yank; wait 1; page 0; page 1; wait 2");
		// The stop of all sound is the marker that the bike scene reached its coroutine stop.
		int stop = lines.IndexOf("sound stop");
		// The stop must come after the bike sound, and the door-break sound must be the very next
		// line, so the door still breaks once the coroutines are stopped.
		Assert.True(stop > lines.IndexOf("sound s_bike"));
		Assert.Equal("sound s_BreakDoor", lines[stop + 1]);
		Assert.Contains("hide obj_ani5", lines);

		// The lines are appended rather than replaced, so AssertCleared sees the whole run and not
		// just the door tap.
		lines.AddRange(Play("tap onTapDoor"));
		// The bike path leads to clear 6.
		AssertCleared(lines, 13, 6);
	}

	/// <summary>The whale eats the fish and the key shows, as the stage's hint says; a fish bone fed after it leaves the key there.</summary>
	[Fact]
	public void Stage20TheFishFedToTheWhaleShowsTheKey()
	{
		List<string> lines = Play("select 20; load Stage20Action; tap OnTapRod; tap onTapItemGetOk; drop item/rod obj_suisou; wait 2; tap onTapItemGetOk; drop item/fish obj_whale; wait 3");
		// The key shows second to last, just before gameOverlap hides.
		Assert.Equal("show obj_key", lines[lines.Count - 2]);
		Assert.Equal("hide gameOverlap", lines[lines.Count - 1]);

		// Feeding the fish bone from locker 0 after the key is out must end with the key shown
		// again, the second-to-last line.
		lines = Play("tap OnTapLocker 0; tap OnTapFishBone; tap onTapItemGetOk; drop item/fishbone obj_whale; wait 3");
		Assert.Equal("show obj_key", lines[lines.Count - 2]);

		// The lines from before the key is taken are kept, and the run ends at clear 10.
		lines.AddRange(Play("tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor"));
		AssertCleared(lines, 20, 10);
	}

	[Fact]
	public void Stage18TheDrinkTakenDoesNotShowWhenTheBoxOpensAgain()
	{
		// The box is opened, the drink is taken, and the box is tapped again, so the following tap
		// is checked on its own.
		Play("select 18; load Stage18Action; tap OnTapBox2; tap OnTapDrink; tap onTapItemGetOk; tap OnTapBox2");
		Assert.DoesNotContain("show obj_drink", Play("tap OnTapBox2"));
	}

	/// <summary>
	/// The second argument is the game-over number. Several stages share number 1 by tapping the
	/// boss and waiting 2 seconds, and stage 23 reaches number 2 by two different taps. The rows
	/// that take a drink (stages 5, 18 and 27) wait 4 seconds and expect 16. That is the number
	/// DrinkManager shows about three seconds after OnGetDrink in ToolsTests.
	/// </summary>
	[Theory]
	[InlineData(3, 1, "tap OnTapBoss; wait 2")]
	[InlineData(4, 1, "tap OnTapBoss; wait 2")]
	[InlineData(5, 16, "tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	[InlineData(6, 5, "tap OnTapPaper2; tap onTapItemGetOk; drop item/paper1 obj_shredder; wait 3")]
	[InlineData(7, 1, "tap OnTapBoss; wait 2")]
	[InlineData(8, 3, "tap OnTapFrzDown; tap OnTapOnion; tap onTapItemGetOk; drop item/onion obj_bowl; page 0; page 1; wait 2")]
	[InlineData(9, 4, "tap OnTapFlower; wait 7")]
	[InlineData(10, 1, "tap OnTapLocker; tap OnTapNata; tap onTapItemGetOk; drop item/nata obj_bamboo2; wait 3")]
	[InlineData(11, 1, "tap OnTapLocker; wait 2")]
	[InlineData(12, 18, "tap OnTapBook; tap onTapItemGetOk; wait 3")]
	[InlineData(13, 2, "tap OnTapBike; wait 3")]
	[InlineData(14, 1, "tap OnTapLocker; tap OnTapCloth; tap onTapItemGetOk; drop item/cloth obj_lamp1; wait 3")]
	[InlineData(15, 2, "tap OnTapOtu; wait 3")]
	[InlineData(16, 5, "tap OnTapBosses; wait 3")]
	[InlineData(17, 1, "tap OnTapLocker 0; wait 3")]
	[InlineData(18, 16, "tap OnTapBox2; tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	[InlineData(19, 1, "tap onTapBoss; wait 2")]
	[InlineData(20, 10, "tap OnTapLocker 1; tap OnTapFishFood; tap onTapItemGetOk; drop item/fishfood obj_whale; wait 4")]
	[InlineData(21, 11, "tap OnTapLocker 1; tap OnTapRecord 1; tap onTapItemGetOk; tap OnTapRecord 3; tap onTapItemGetOk; drop item/record1 obj_tableL; drop item/record3 obj_tableR; wait 8")]
	[InlineData(22, 12, "tap onTapYanky; wait 3")]
	[InlineData(23, 2, "tap OnTapOtubone; wait 3")]
	[InlineData(23, 2, "tap OnTapChabu; wait 3")]
	[InlineData(24, 2, "tap OnTapBell; wait 4; tap onTapLockedDoor; wait 3")]
	[InlineData(25, 14, "tap OnTapFire; wait 3")]
	[InlineData(26, 2, "tap OnTapHammder; tap onTapItemGetOk; drop item/hammer obj_statue; wait 3")]
	[InlineData(27, 16, "tap OnTapShelfs 1; tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	[InlineData(28, 1, "tap OnTapButton; wait 2")]
	[InlineData(29, 4, "tap OnTapLocker; tap OnTapNet; tap onTapItemGetOk; drop item/fishingnet obj_bee_hive; wait 8")]
	[InlineData(30, 15, "tap OnTapWindow; wait 3")]
	public void GameOverPathShowsItsNumber(int stage, int number, string path)
	{
		// Built like the clear paths. For example, (3, 1, "tap OnTapBoss; wait 2") plays "select
		// 3; load Stage3Action; tap OnTapBoss; wait 2" and expects game over 1.
		AssertGameOver(Play("select " + stage + "; load Stage" + stage + "Action; " + path), number);
	}
}
