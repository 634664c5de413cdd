using Xunit;

public class Stages3To10Tests : SceneTest
{
	[Theory]
	[InlineData(3, 1, "tap OnTapLocker 1; tap onTapClub; tap onTapItemGetOk; drop item/club obj_boss; page 0; page 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(4, 2, "tap OnTapHera; tap onTapItemGetOk; tap OnTapRemoCon; tap onTapItemGetOk; drop item/hera obj_tennin; drop item/remocon obj_fan; wait 4; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(5, 1, "tap OnTapRemoCon; tap onTapItemGetOk; drop item/remocon obj_fan; tap onTapDoor; tap onTapDoor")]
	[InlineData(6, 3, "tap OnTapPaper2; tap onTapItemGetOk; tap OnTapPaper3; tap onTapItemGetOk; drop item/paper1 obj_yagi; wait 3; drop item/paper2 obj_yagi; wait 3; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(7, 1, "tap OnTapLocker; tap OnTapCoin; tap onTapItemGetOk; drop item/coin obj_box; tap OnTapHira; wait 2; tap onTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(8, 1, "tap OnTapSink; tap OnTapNekocan; tap onTapItemGetOk; tap OnTapNekojarasi; tap onTapItemGetOk; drop item/nekojarasi obj_boss; drop item/nekocan obj_bowl; page 0; page 1; tap onTapDoor; tap onTapDoor")]
	[InlineData(9, 1, "tap OnTapFrzUp; tap OnTapZura; tap onTapItemGetOk; drop item/zura obj_doll; wait 8; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	[InlineData(10, 4, "tap OnTapLocker; tap OnTapNata; tap onTapItemGetOk; drop item/nata obj_bamboo1; tap OnTapKaguya; tap onTapItemGetOk; tap OnTapWindow; drop item/kaguya obj_window; wait 3; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapDoor")]
	public void ClearPathReachesTheStagesClear(int stage, int clear, string path)
	{
		AssertCleared(Play("select " + stage + "; load Stage" + stage + "Action; " + path), stage, clear);
	}

	[Theory]
	[InlineData(3, 1, "tap OnTapBoss; wait 2")]
	[InlineData(4, 1, "tap OnTapBoss; wait 2")]
	[InlineData(5, 16, "tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	[InlineData(6, 5, "tap OnTapPaper2; tap onTapItemGetOk; drop item/paper1 obj_shredder; wait 3")]
	[InlineData(7, 1, "tap OnTapBoss; wait 2")]
	[InlineData(8, 3, "tap OnTapFrzDown; tap OnTapOnion; tap onTapItemGetOk; drop item/onion obj_bowl; page 0; page 1; wait 2")]
	[InlineData(9, 4, "tap OnTapFlower; wait 7")]
	[InlineData(10, 1, "tap OnTapLocker; tap OnTapNata; tap onTapItemGetOk; drop item/nata obj_bamboo2; wait 3")]
	public void GameOverPathShowsItsNumber(int stage, int number, string path)
	{
		AssertGameOver(Play("select " + stage + "; load Stage" + stage + "Action; " + path), number);
	}
}
