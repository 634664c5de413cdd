using System.Collections.Generic;
using Xunit;

public class Stages11To18Tests : SceneTest
{
	[Theory]
	[InlineData(11, 1, "tap OnTapTea; tap onTapItemGetOk; drop item/tea obj_granma; wait 2; drop item/tea obj_granma; wait 2; tap onTapItemGetOk; drop item/dango obj_chabu; page 0; page 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(12, 5, "tap OnTapFrzDown; tap OnTapBier; tap onTapItemGetOk; drop item/bier obj_boss; wait 2; tap OnTapWater; tap onTapItemGetOk; drop item/water obj_flower; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(14, 7, "tap OnTapLocker; tap OnTapCloth; tap onTapItemGetOk; drop item/cloth obj_lamp2; wait 3; tap OnTapDevil; tap onTapItemGetOk; drop item/devil obj_carpet; wait 5")]
	[InlineData(15, 18, "tap OnTapLocker 0; tap OnTapNet; tap onTapItemGetOk; drop item/net obj_spider; tap onTapItemGetOk; drop item/spider obj_web; wait 3; tap OnTapThread; wait 4")]
	[InlineData(16, 1, "tap OnTapOrange; tap onTapItemGetOk; tap OnTapRemoCon; tap onTapItemGetOk; drop item/orange obj_kotatu; drop item/remocon2 obj_tv; page 0; page 2; tap onTapDoor; tap onTapDoor")]
	[InlineData(17, 8, "tap OnTapLocker 1; tap OnTapHeroglass; tap onTapItemGetOk; drop item/heroglass obj_saenaiman; wait 4; tap OnTapHero; tap onTapItemGetOk; drop item/hero obj_kaiju; wait 5; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(18, 1, "tap OnTapLocker; tap OnTapBlueLens; tap onTapItemGetOk; tap OnTapRedLens; tap onTapItemGetOk; tap OnTapFrame; tap onTapItemGetOk; tap onTapItemGetOk; tap OnTapBoss; tap onTapItemGetOk; drop item/boss18 obj_chair; drop item/3dglass obj_boss_sit; wait 4; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	public void ClearPathReachesTheStagesClear(int stage, int clear, string path)
	{
		AssertCleared(Play("select " + stage + "; load Stage" + stage + "Action; " + path), stage, clear);
	}

	/// <summary>The bike scene stops every coroutine from inside one, and must still open the door.</summary>
	[Fact]
	public void Stage13ClearsAfterTheBikeBreaksTheDoor()
	{
		List<string> lines = Play("select 13; load Stage13Action; tap OnTapMohikan; tap onTapItemGetOk; drop item/mohikan obj_yank; wait 1; page 0; page 1; wait 2");
		int stop = lines.IndexOf("sound stop");
		Assert.True(stop > lines.IndexOf("sound s_bike"));
		Assert.Equal("sound s_BreakDoor", lines[stop + 1]);
		Assert.Contains("hide obj_ani5", lines);

		lines.AddRange(Play("tap onTapDoor"));
		AssertCleared(lines, 13, 6);
	}

	[Theory]
	[InlineData(11, 1, "tap OnTapLocker; wait 2")]
	[InlineData(12, 18, "tap OnTapBook; tap onTapItemGetOk; wait 3")]
	[InlineData(13, 2, "tap OnTapBike; wait 3")]
	[InlineData(14, 1, "tap OnTapLocker; tap OnTapCloth; tap onTapItemGetOk; drop item/cloth obj_lamp1; wait 3")]
	[InlineData(15, 2, "tap OnTapOtu; wait 3")]
	[InlineData(16, 5, "tap OnTapBosses; wait 3")]
	[InlineData(17, 1, "tap OnTapLocker 0; wait 3")]
	[InlineData(18, 16, "tap OnTapBox2; tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	public void GameOverPathShowsItsNumber(int stage, int number, string path)
	{
		AssertGameOver(Play("select " + stage + "; load Stage" + stage + "Action; " + path), number);
	}
}
