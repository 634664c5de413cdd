/*
 * Checks the item collection rate, TMELoader, the debug scenes and small components, mostly
 * through Play commands and PlayerPrefs. Some tests write PlayerPrefs or a temporary map file
 * before a scene loads and read the results back afterwards. The SpriteAnimation tests find the
 * component, set its intervals and start its coroutine themselves, so each wait steps the frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The item collection rate, the map loader, the debug tools and the small helpers.</summary>
public class ToolsTests : SceneTest
{
	[Fact]
	public void ItemsTakenInStagesCountInTheRateOnALaterRun()
	{
		// The club and the umbrella are two items, and 2 of 32 is 6.25, shown as 6%.
		Play("load Stage3Action; tap OnTapLocker 1; tap onTapClub; tap OnTapLocker 0; tap onTapUmbrella");
		// The rate is read after Engine.Reset, in a separate load, so the items taken must still
		// count then.
		Engine.Reset();

		Assert.Contains("itemRatio text 6%", Play("load ItemCollectRate"));
	}

	/// <summary>A whole percentage of 32 items, at most 100.</summary>
	[Theory]
	[InlineData(16, "50%")]
	[InlineData(31, "96%")]
	[InlineData(40, "100%")]
	public void RateIsAWholePercentageOf32AtMost100(int collected, string shown)
	{
		// Sets the flags Const.ITEM_1 through Const.ITEM_{collected} to 1.
		for (int number = 1; number <= collected; number++)
		{
			PlayerPrefs.SetInt(Const.ITEM_ + number, 1);
		}
		// For 31 items, 31/32 is 96.875 and is shown as 96%, so the fraction is cut down rather
		// than rounded. For 40 items, 125% is held at 100%.
		Assert.Contains("itemRatio text " + shown, Play("load ItemCollectRate"));
	}

	[Fact]
	public void MapLoaderReadsEveryLayerOfTheLevel()
	{
		// A Guid in "N" form gives each run its own folder name.
		string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		// Two layers: ground is 3 wide and 2 high with values 1 to 6, and items is 2 by 2 with 7
		// and 8 off the diagonal.
		File.WriteAllText(Path.Combine(folder, "level1.xml"), "<?xml version=\"1.0\"?>\n<map>\n <layer name=\"ground\" width=\"3\" height=\"2\">\n  <data>\n1,2,3,\n4,5,6\n</data>\n </layer>\n"
			+ " <layer name=\"items\" width=\"2\" height=\"2\">\n  <data>\n0,7,\n8,0\n</data>\n </layer>\n</map>\n");
		// The folder is deleted in finally, so it goes even when an assertion fails.
		Environment.SetEnvironmentVariable("RESOURCES_PATH", folder);
		try
		{
			// GetRange(1, 7) skips the load's line. GetMapTip takes layer, x, y: for example, 0 2
			// 1 is ground row 1 "4,5,6" at index 2, which is 6, and 1 0 1 is items row 1 "8,0" at
			// index 0, which is 8.
			Assert.Equal(new[] { "return 6", "return 2", "return 7", "return 8", "return 3", "return 2", "return 2" },
				Play("load TMELoader; tap Loader level1; tap GetMapTip 0 2 1; tap GetMapTip 0 1 0; tap GetMapTip 1 1 0; tap GetMapTip 1 0 1; tap GetWidth 0; tap GetHeight 0; tap GetWidth 1").GetRange(1, 7));
			// The ground value in the middle of the second row, 5.
			Assert.Equal(5, Object.FindObjectOfType<TMELoader>().GetMapList(0)[1, 1]);
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void DebugToolsClearAndResetSavedFlags()
	{
		PlayerPrefs.SetInt("HINT_SHOWED_STAGE_5_2", 1);
		PlayerPrefs.SetInt("HINT_SHOWED_STAGE_6_1", 1);
		// AllClear sets CLEARED_SCENE_0 through CLEARED_SCENE_23 but not 24. hintClear removes the
		// stage 5 hint flag and leaves the stage 6 one.
		Play("load DebugTest; tap AllClear; tap hintClear");
		Assert.Equal(1, PlayerPrefs.GetInt("CLEARED_SCENE_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("CLEARED_SCENE_23"));
		Assert.False(PlayerPrefs.HasKey("CLEARED_SCENE_24"));
		Assert.False(PlayerPrefs.HasKey("HINT_SHOWED_STAGE_5_2"));
		Assert.True(PlayerPrefs.HasKey("HINT_SHOWED_STAGE_6_1"));

		// ClearPrefs removes both the cleared flags and the remaining hint flag.
		Play("tap ClearPrefs");
		Assert.False(PlayerPrefs.HasKey("CLEARED_SCENE_0"));
		Assert.False(PlayerPrefs.HasKey("HINT_SHOWED_STAGE_6_1"));
	}

	[Fact]
	public void DebugPanelOpensWithTheBufferedLinesAndCloses()
	{
		Play("load GuiDebug");
		// Log only buffers its text, so nothing is printed until the panel opens.
		Assert.Empty(Play("tap Log first; tap Log second"));
		// The returned lines show newlines escaped as \n, and the text grows by one logged line at
		// a time.
		Assert.Equal(new[] { "show debugPanel", "debugText text first\\n", "debugText text first\\nsecond\\n" }, Play("tap onPushDebug"));
		Assert.Equal(new[] { "hide debugPanel" }, Play("tap onPushDebug"));
		// Reopening shows the same buffered text, now with real newlines.
		Play("tap onPushDebug");
		Assert.Equal("first\nsecond\n", GameObject.Find("debugText").GetComponent<Text>().text);
	}

	[Fact]
	public void DraggedObjectFollowsThePointerAndGoesBack()
	{
		Play("load DragObject");
		Vector2 start = GameObject.Find("DragObject").GetComponent<RectTransform>().anchoredPosition;

		List<string> lines = Play("drag DragObject 300 400");
		// The object follows the drag to 300, 400 and then returns to the position it had after
		// load.
		Assert.Equal(new[] { "log OnBegin", "log OnDragme", "DragObject moved 300 400", "log OnEnd:", "log DragObject", "DragObject moved " + start.x + " " + start.y }, lines);
	}

	[Fact]
	public void DeleteObjectHidesIt()
	{
		Play("load ScreenObjectManager");
		Assert.Equal(new[] { "hide ScreenObjectManager" }, Play("tap deleteObject"));
	}

	[Fact]
	public void DrinkShowsThreePicturesASecondApartThenGameOver16()
	{
		Play("load DrinkManager");
		Assert.Equal(new[] { "drinkPanel alpha 0" }, Play("tap HidePanel"));
		Assert.Equal(new[] { "show gameOverlap", "drinkPanel alpha 1" }, Play("tap OnGetDrink"));
		// Nothing happens for 0.96 seconds. The second picture comes by 0.98 seconds, the third
		// one second later, and game over 16 one second after that.
		Assert.Empty(Play("wait 0.96"));
		Assert.Equal(new[] { "drinkPanel sprite imageDrink2" }, Play("wait 0.02"));
		Assert.Equal(new[] { "drinkPanel sprite imageDrink3" }, Play("wait 1"));
		Assert.Equal(new[] { "sound s_GO_d", "drinkPanel alpha 0", "show gameOverPanel", "gameOverImage sprite GameOver/16" }, Play("wait 1"));
	}

	[Fact]
	public void AnimationShowsEachFrameAfterItsIntervalThenFinishes()
	{
		Play("load SpriteAnimation");
		SpriteAnimation animation = GameObject.Find("SpriteAnimation").GetComponent<SpriteAnimation>();
		// These intervals replace the scene's own, and each frame's sprite line comes once its
		// interval has passed.
		animation.intervals = new[] { 0.1f, 0.2f, 0.3f };
		bool finished = false;
		animation.onFinished += () => finished = true;
		animation.StartCoroutine(animation.StartAnimation());

		Assert.Equal(new[] { "SpriteAnimation sprite clip[0]" }, Play("wait 0.1"));
		Assert.Equal(new[] { "SpriteAnimation sprite clip[1]" }, Play("wait 0.2"));
		Assert.False(finished);
		Assert.Equal(new[] { "SpriteAnimation sprite clip[2]" }, Play("wait 0.3"));
		// onFinished fires in the same wait that shows the last frame.
		Assert.True(finished);
	}

	[Fact]
	public void LoopingAnimationStartsOverAndNeverFinishes()
	{
		Play("load SpriteAnimation");
		SpriteAnimation animation = GameObject.Find("SpriteAnimation").GetComponent<SpriteAnimation>();
		animation.intervals = new[] { 0.1f, 0.1f, 0.1f };
		animation.isLoop = true;
		bool finished = false;
		animation.onFinished += () => finished = true;
		animation.StartCoroutine(animation.StartAnimation());

		// After clip[2], the loop goes back to clip[0], and onFinished is never raised.
		Assert.Equal(new[] { "SpriteAnimation sprite clip[0]", "SpriteAnimation sprite clip[1]", "SpriteAnimation sprite clip[2]", "SpriteAnimation sprite clip[0]", "SpriteAnimation sprite clip[1]" }, Play("wait 0.4"));
		Assert.False(finished);
	}

	/// <summary>destroyOnFinished is read in Awake, so it is set as a scene sets it, before the scene wakes.</summary>
	[Fact]
	public void AnimationDestroysItsObjectWhenFinishedIfSet()
	{
		Engine.BeginScene();
		GameObject go = new GameObject("smoke");
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		animation.clip = new[] { Resources.Load<Sprite>("smoke1") };
		animation.intervals = new[] { 0.1f };
		animation.destroyOnFinished = true;
		// animTargetImage is private, so reflection gives it an Image on the same object.
		typeof(SpriteAnimation).GetField("animTargetImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(animation, go.AddComponent<Image>());
		Engine.EndScene();

		animation.StartCoroutine(animation.StartAnimation());
		Play("wait 0.1");
		// Unity's == treats a destroyed object as null, so this checks that the object was
		// destroyed.
		Assert.True(go == null);
	}
}
