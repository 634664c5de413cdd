using Xunit;

public class Stages26To30Tests : SceneTest
{
	[Theory]
	[InlineData(26, 16, "tap OnTapTobacco; tap onTapItemGetOk; drop item/tobacco obj_boss; wait 2; tap OnTapBox; wait 4; tap OnTapHole; wait 2")]
	[InlineData(27, 1, "tap OnTapShelfs 2; tap OnTapBook; tap onTapItemGetOk; tap OnTapOpenedShelf; drop item/book obj_yanky; tap OnTapZabuA 0; tap onTapItemGetOk; tap OnTapZabuA 1; tap onTapItemGetOk; tap OnTapBanana; tap onTapItemGetOk; drop item/banana obj_hira; wait 1; tap OnTapZabuB; tap onTapItemGetOk; drop item/zabuton1 obj_boss; drop item/zabuton2 obj_boss; drop item/zabuton3 obj_boss; wait 4; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(28, 1, "tap OnTapLamp 1; tap OnTapLamp 2; tap OnTapLamp 2; tap OnTapButton; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor")]
	[InlineData(29, 1, "tap OnTapLocker; tap OnTapNet; tap onTapItemGetOk; tap OnTapShelfs 2; tap OnTapFlowerVase; tap onTapItemGetOk; tap OnTapOpenedShelf; tap OnTapShelfs 1; tap OnTapFlower; tap onTapItemGetOk; tap OnTapOpenedShelf; drop item/vase obj_stand; drop item/flower obj_stand_vase; wait 5; drop item/fishingnet obj_stand_bee; tap onTapDoor; tap onTapDoor")]
	[InlineData(30, 17, "tap OnTapSpaceSuit; tap onTapItemGetOk; tap OnTapRocket2; tap onTapItemGetOk; tap OnTapLocker; tap OnTapRocket3; tap onTapItemGetOk; tap OnTapBox1; tap OnTapRocket4; tap onTapItemGetOk; tap OnTapBox3; tap OnTapRocket5; tap onTapItemGetOk; tap onTapItemGetOk; drop item/rocket1 obj_stage; drop item/spacesuit obj_rocket1; wait 12")]
	public void ClearPathReachesTheStagesClear(int stage, int clear, string path)
	{
		AssertCleared(Play("select " + stage + "; load Stage" + stage + "Action; " + path), stage, clear);
	}

	[Theory]
	[InlineData(26, 2, "tap OnTapHammder; tap onTapItemGetOk; drop item/hammer obj_statue; wait 3")]
	[InlineData(27, 16, "tap OnTapShelfs 1; tap OnTapDrink; tap onTapItemGetOk; wait 4")]
	[InlineData(28, 1, "tap OnTapButton; wait 2")]
	[InlineData(29, 4, "tap OnTapLocker; tap OnTapNet; tap onTapItemGetOk; drop item/fishingnet obj_bee_hive; wait 8")]
	[InlineData(30, 15, "tap OnTapWindow; wait 3")]
	public void GameOverPathShowsItsNumber(int stage, int number, string path)
	{
		AssertGameOver(Play("select " + stage + "; load Stage" + stage + "Action; " + path), number);
	}
}
