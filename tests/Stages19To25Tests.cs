using System.Collections.Generic;
using Xunit;

public class Stages19To25Tests : SceneTest
{
	[Theory]
	[InlineData(19, 9, "tap OnTapLocker 1; tap OnTapPump; tap onTapItemGetOk; drop item/pump obj_pond; wait 2; tap OnTapLocker 0; tap OnTapNet; tap onTapItemGetOk; drop item/fishingnet obj_kame; tap onTapItemGetOk; drop item/kame obj_suisou; wait 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(21, 11, "tap OnTapLocker 1; tap OnTapRecord 2; tap onTapItemGetOk; tap OnTapClock 1; tap OnTapClock 2; tap OnTapClock 3; tap onTapItemGetOk; drop item/record2 obj_tableL; drop item/record4 obj_tableR; wait 14; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(22, 12, "tap OnTapLocker 1; tap onTapRod; tap onTapItemGetOk; drop item/rod obj_yanky1; wait 11; tap onTapDoor; tap onTapDoor")]
	[InlineData(23, 13, "tap OnTapLocker; tap OnTap50Yen; tap onTapItemGetOk; tap OnTapShelfs 1; tap OnTap10Yen 0; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTapShelfs 2; tap OnTap10Yen 1; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTap10Yen 2; tap onTapItemGetOk; drop item/coin50 obj_jihan; drop item/coin10_1 obj_jihan; drop item/coin10_2 obj_jihan; drop item/coin10_3 obj_jihan; tap onTapItemGetOk; drop item/juice1 obj_otu; wait 2; tap OnTap100Yen; tap onTapItemGetOk; drop item/coin obj_jihan; tap onTapItemGetOk; drop item/juice2 obj_hugou; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(24, 14, "tap OnTapBell; wait 4; tap OnTapShelfs 2; tap OnTapScissor; tap onTapItemGetOk; drop item/scissor obj_rope; tap OnTapRope; tap onTapItemGetOk; tap OnTapWindow; drop item/rope obj_window; wait 4")]
	[InlineData(25, 15, "tap OnTapSnowMan; tap onTapItemGetOk; drop item/snowman obj_fire; wait 2; tap OnTapBucket; tap onTapItemGetOk; drop item/bucket1 obj_watersupply; wait 1; tap onTapItemGetOk; drop item/bucket2 obj_fire; wait 4; page 0; page 2; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	public void ClearPathReachesTheStagesClear(int stage, int clear, string path)
	{
		AssertCleared(Play("select " + stage + "; load Stage" + stage + "Action; " + path), stage, clear);
	}

	/// <summary>The whale eats the fish and the key shows, as the stage's hint says.</summary>
	[Fact]
	public void Stage20TheFishFedToTheWhaleShowsTheKey()
	{
		List<string> lines = Play("select 20; load Stage20Action; tap OnTapRod; tap onTapItemGetOk; drop item/rod obj_suisou; wait 2; tap onTapItemGetOk; drop item/fish obj_whale; wait 3");
		Assert.Equal("show obj_key", lines[lines.Count - 2]);
		Assert.Equal("hide gameOverlap", lines[lines.Count - 1]);

		lines.AddRange(Play("tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor"));
		AssertCleared(lines, 20, 10);
	}

	[Theory]
	[InlineData(19, 1, "tap onTapBoss; wait 2")]
	[InlineData(20, 10, "tap OnTapLocker 1; tap OnTapFishFood; tap onTapItemGetOk; drop item/fishfood obj_whale; wait 4")]
	[InlineData(21, 11, "tap OnTapLocker 1; tap OnTapRecord 1; tap onTapItemGetOk; tap OnTapRecord 3; tap onTapItemGetOk; drop item/record1 obj_tableL; drop item/record3 obj_tableR; wait 8")]
	[InlineData(22, 12, "tap onTapYanky; wait 3")]
	[InlineData(23, 2, "tap OnTapOtubone; wait 3")]
	[InlineData(24, 2, "tap OnTapBell; wait 4; tap onTapLockedDoor; wait 3")]
	[InlineData(25, 14, "tap OnTapFire; wait 3")]
	public void GameOverPathShowsItsNumber(int stage, int number, string path)
	{
		AssertGameOver(Play("select " + stage + "; load Stage" + stage + "Action; " + path), number);
	}
}
